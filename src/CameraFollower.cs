/*
 * Moves the camera smoothly after Modules.myHeroNow, keeping offset from it, using SmoothDamp in
 * LateUpdate. SetEffectStartLevel locks controls and plays an intro animation. LateUpdate waits
 * until the animator reaches "ContainCameraIdle", then follows using smoothDown. Once the camera
 * is within 0.5 units of its target, it restores smoothFollow, unlocks controls, starts play audio
 * and shows the first-time guide once. SetPointLoad and LockFollower stop following, and
 * UnlockFollower resumes it.
 */
using UnityEngine;

public class CameraFollower : MonoBehaviour {
    public Vector3 offset;

    [HideInInspector]
    public Vector3 originPoint;

    public float smoothFollow = 0.3f;
    public float smoothDown = 0.5f;

    private float smoothTime;

    private Vector3 velocity = Vector3.zero;

    private bool followHero;

    private bool checkIdle;

    private bool checkFinishEffect;

    private Animator myAni;

    public Vector3 pointMenu = new Vector3(0, 35, -45f);

    private float addSmooth;

	void Awake() {
        // SetPointLoad later returns the camera to this starting position.
        originPoint = transform.position;

        myAni = GetComponent<Animator>();

        smoothTime = smoothFollow;
    }

    public void SetMenuCam()
    {
        transform.position = pointMenu;
        myAni.Play("ContainCameraIdle");
    }

    public void SetMoreSmoothTime(float smooth)
    {
        // Keeps smoothTime + addSmooth from going below zero. With smoothTime 0.3 and smooth -0.5,
        // the value is clamped to -0.3, giving a total of 0. The clamp uses whichever smoothTime
        // is in effect at the moment of the call.
        if(smooth < -smoothTime)
        {
            smooth = -smoothTime;
        }

        addSmooth = smooth;
    }

    public void SetPointLoad()
    {
        followHero = false;
        checkIdle = false;
        transform.position = originPoint;
        myAni.Play("ContainCameraIdle");
    }
	void LateUpdate () {

        // SetEffectStartLevel sets this flag, and the animator state is polled every frame until
        // the intro reaches idle.
        if (checkIdle)
        {
            if (myAni.GetCurrentAnimatorStateInfo(0).IsName("ContainCameraIdle"))
            {
                smoothTime = smoothDown;

                checkIdle = false;
                followHero = true;

                checkFinishEffect = true;
            }
        }

        if (Modules.myHeroNow == null || !followHero)
        {
            return;
        }

        Vector3 positionHeroNow = new Vector3(Modules.myHeroNow.transform.position.x + offset.x
                                            , Modules.myHeroNow.transform.position.y + offset.y, Modules.myHeroNow.transform.position.z + offset.z);

        // velocity is kept in a field because SmoothDamp needs the same velocity carried between
        // frames.
        transform.position = Vector3.SmoothDamp(transform.position, positionHeroNow,ref velocity, smoothTime + addSmooth);

        // checkFinishEffect is set only at the end of the intro, so this block runs once per level
        // start.
        if(checkFinishEffect && Vector3.Distance(transform.position,positionHeroNow) <= 0.5f)
        {
            checkFinishEffect = false;
            Modules.lockControll = false;
            smoothTime = smoothFollow;

            Modules.gameManager.PlayAudioPlay();
            if (Modules.showGuide)
            {
                Modules.gameManager.guideFirstTime.SetActive(true);
                Modules.showGuide = false;
            }
        }
	}

    public void SetEffectStartLevel()
    {
        Modules.lockControll = true;
        followHero = false;
        myAni.Play("ContainCameraToIdle", 0, 0);

        checkIdle = true;
    }

    public void LockFollower()
    {
        followHero = false;
    }

    public void UnlockFollower()
    {
        followHero = true;
    }
}
