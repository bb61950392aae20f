/*
 * A trigger that trails below the hero. Update keeps myParent at most distance below the hero. A
 * Character-layer object entering the trigger calls Modules.SetGameOver(false) and stops the
 * camera following.
 */
using UnityEngine;

public class CheckFail : MonoBehaviour {
    public GameObject myParent;

    public float distance = 10;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("Character"))
        {
            return;
        }

        Modules.SetGameOver(false);

        Modules.gameManager.containCamera.GetComponent<CameraFollower>().LockFollower();
    }

    public void ResetPoint()
    {
        myParent.transform.position = Vector3.zero;
    }

    public void Update()
    {
        if(Modules.myHeroNow == null)
        {
            return;
        }

        // The parent only ever moves up. With the hero at y 25, the parent at 10 and distance 10,
        // the gap of 15 exceeds 10, so the parent moves to 15.
        if(Modules.myHeroNow.transform.position.y - myParent.transform.position.y > distance)
        {
            myParent.transform.position = new Vector3(myParent.transform.position.x, Modules.myHeroNow.transform.position.y - distance, myParent.transform.position.z); 
        }
    }
}
