/*
 * Any trigger contact breaks the obstacle with a sound and an effect. If controls are unlocked, it
 * also sends the hero falling: it records nearby colliders, calls Modules.SetCollider(false),
 * plays the falling animation, freezes physics, adds MoveDown, locks controls and fires a failure
 * haptic.
 */
using UnityEngine;

using MelraTo.ThirdPersonSystem;

using MoreMountains.NiceVibrations;

public class CollObstacle : MonoBehaviour {
    public float rangeCheck = 10;

    void OnTriggerEnter(Collider other)
    {
        Modules.gameManager.PlayAudioBreakObstacle();
        Modules.gameManager.ShowEffectObstacle(transform.position);
        Destroy(transform.gameObject);

        // The sound, effect and destruction above run regardless; the fall sequence is skipped
        // while controls are already locked.
        if (Modules.lockControll)
        {
            return;
        }

        // The sphere is centred on the obstacle and captures colliders within rangeCheck before
        // SetCollider is called.
        Modules.hitColliders = Physics.OverlapSphere(transform.position, rangeCheck);

        Modules.SetCollider(false);

        AnimatorManager animator = Modules.myHeroNow.GetComponent<AnimatorManager>();
        animator.SetAnimatorState("Air.Falling");

        Rigidbody rb = Modules.myHeroNow.GetComponent<Rigidbody>();
        rb.isKinematic = true;

        Modules.myHeroNow.AddComponent<MoveDown>();

        Modules.lockControll = true;

        MMVibrationManager.Haptic(HapticTypes.Failure, false);

        print("coll obstacle");
    }
}
