/*
 * Each arrow item survives spawning with a 15% chance, and only from level 10 on. Touching it
 * shows an effect, removes it and moves the arrow item unless controls are locked.
 */
using UnityEngine;

public class CollArrowUp : MonoBehaviour {
    private int percentShow = 15;

    void Start()
    {
        if (Modules.levelSelected < 10)
        {
            percentShow = 0;
        }

        // Random.Range with int arguments excludes the upper bound, giving 0 to 99; values 15 to
        // 99 destroy the item, so 15 of 100 survive. With percentShow 0, every item is destroyed.
        int value = Random.Range(0, 100);

        if (value >= percentShow)
        {
            Destroy(transform.gameObject);
        }
    }
     

    void OnTriggerEnter(Collider other)
    {
        Modules.gameManager.ShowEffectArrow(transform.position);

        Destroy(transform.gameObject);

        // The effect and the destruction happen even while controls are locked; only the move is
        // skipped.
        if (Modules.lockControll)
        {
            return;
        }

        Modules.gameManager.MoveArrowItem();
    }
}
