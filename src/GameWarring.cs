/*
 * Shows this object for two seconds on its first wake only; every later wake hides it at once,
 * through a shared static flag.
 */
using UnityEngine;

public class GameWarring : MonoBehaviour
{
    private static bool isFristShow = true;

    void Awake()
    {
        if (isFristShow)
            Invoke("Hide", 2f);
        else
            gameObject.SetActive(false);
    }

    void Hide()
    {
        isFristShow = false;
        gameObject.SetActive(false);
    }
}
