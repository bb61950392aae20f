/*
 * Keeps a single debug object alive across scene loads and updates an FPS readout every half
 * second.
 */
using UnityEngine;

using UnityEngine.UI;

public class DebugController : MonoBehaviour {
    public Text textDebug;


    void Awake()
    {
        DontDestroyOnLoad(gameObject);

        GameObject[] listDebug = GameObject.FindGameObjectsWithTag("Debug");

        // Keeps the first object returned with the Debug tag and destroys the rest, so a scene
        // reload does not stack copies.
        for(int i = 1;i < listDebug.Length; i++)
        {
            Destroy(listDebug[i]);
        }
    }

    // Use this for initialization
    void Start () {
        InvokeRepeating("ShowFPS", 0.5f, 0.5f);
    }
	
    void ShowFPS()
    {
        // A smoothed frame time of 0.016 seconds displays as 62.5.
        textDebug.text = "FPS:"+(1.0f / Time.smoothDeltaTime).ToString();
    }
}
