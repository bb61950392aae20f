using UnityEngine;

public class CheckBuyRemoveAd : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	    if(PlayerPrefs.GetInt("RemoveAd",0) != 0)
        {
            gameObject.SetActive(false);
        }
	}
}
