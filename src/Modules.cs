/*
 * Holds game-wide state as static fields shared by every script, along with the helpers that act
 * on it. The helpers end a run, change and display coins, toggle nearby colliders, and save or
 * load coins, levels and unlocked heroes through PlayerPrefs. Callers must assign gameManager and
 * myHeroNow before SetGameOver or UpdatePlayerCoin runs, since both use them without null checks.
 * LoadSave restores coins, levels and heroes in one call and also sets the frame-rate target to
 * 60.
 */
using MelraTo.ThirdPersonSystem;
using MoreMountains.NiceVibrations;
using UnityEngine;
using UnityEngine.UI;

public class Modules : MonoBehaviour
{
    public static bool useSwipe = true;
    public static UnityInputManager inputManager;
    public static GameManager gameManager;
    public static GameObject climbingLedgeReference;
    public static System.Collections.Generic.List<GameObject> listCharacters = new System.Collections.Generic.List<GameObject>();
    public static int idHeroSelect = 0;
    /// <summary>
    /// Unlocked hero ids; the list starts with hero 0 and LoadCharacter replaces it wholesale.
    /// </summary>
    public static System.Collections.Generic.List<int> listHeroUnlock = new System.Collections.Generic.List<int> { 0 };
    public static GameObject myHeroNow;
    public static int indexScene = 0;
    public static bool lockControll = true;
    public static bool gameOver = false;
    public static int playerCoin = 0;
    public static float distanBonus = 10f;
    public static int coinDistanBonus = 10;
    public static int coinFinishBonus = 50;
    public static int maxFloor = 30;
    public static int levelSelected = 1;
    public static int levelUnlocked = 1;

    public static int typeHold = 0;
    public static Vector3 pointBeforeHero;
    public static Collider[] hitColliders;

    /// <summary>
    /// SetGameOver calls SDKManager.Instance.Native(1) once every timeShowInterAd game overs,
    /// counted in countShowInterAd.
    /// </summary>
    public static int timeShowInterAd = 2;
    public static int countShowInterAd = 0;
    public static AdsInterface adsInter;

    public static int typeWatchVideo = 0;

    public static bool showGuide = false;

    /// <summary>
    /// Enables or disables every collider in hitColliders except those on the Ground or Character
    /// layers; a null array does nothing and null entries are skipped.
    /// </summary>
    public static void SetCollider(bool setValue)
    {
        if (hitColliders == null)
            return;

        for (int i = 0; i < hitColliders.Length; i++)
        {
            if (hitColliders[i] != null && hitColliders[i].gameObject.layer != LayerMask.NameToLayer("Ground")
                && hitColliders[i].gameObject.layer != LayerMask.NameToLayer("Character"))
            {
                hitColliders[i].enabled = setValue;
            }
        }
    }

    public static void SetGameOver(bool isKinematic)
    {
        // The gameOver guard makes repeat calls do nothing, so the sound, panel, haptic and ad
        // counter fire only once until gameOver is cleared.
        if (gameOver)
            return;

        gameManager.PlayAudioLose();

        var rb = myHeroNow.GetComponent<Rigidbody>();
		rb.isKinematic = isKinematic;
        if (inputManager != null)
        {
            inputManager.Move = Vector2.zero;
        }
        lockControll = true;
        gameOver = true;
        gameManager.ShowBoxGameOver();
        MMVibrationManager.Haptic(HapticTypes.Failure);

        // With timeShowInterAd at 2, the first game over leaves the count at 1; the second reaches
        // 2, makes the call and resets the count to 0.
        countShowInterAd++;
        if (countShowInterAd >= timeShowInterAd)
        {
			SDKManager.Instance.Native(1);
            countShowInterAd = 0;
        }

        print("game over");
    }

    public static void UpdatePlayerCoin(int bonusCoin, bool showEffect, bool isAdd=true)
    {
        // Only a positive amount changes and saves the balance; zero or a negative amount leaves
        // it untouched, though the effect still shows its text.
        if (bonusCoin > 0)
        {
            if (isAdd)
            {
                playerCoin += bonusCoin;
            }
            else
            {
                playerCoin -= bonusCoin;
            }

            SaveCoin();
        }

        if (showEffect)
        {
            string txt = "+" + bonusCoin.ToString();
            if (!isAdd)
            {
                txt = "-" + bonusCoin.ToString();
            }

            gameManager.effectBonus.transform.GetChild(0).GetComponent<Text>().text = txt;
            gameManager.effectBonus.SetActive(true);
            gameManager.effectBonus.GetComponent<Animator>().Play("CoinsBonusPlay", 0, 0);

            gameManager.PlayAudioBonus();
        }

        // Every object tagged PlayerCoin must carry a Text component; each one is refreshed with
        // the balance even when nothing changed.
        GameObject[] objPlayerCoin = GameObject.FindGameObjectsWithTag("PlayerCoin");
        foreach (GameObject obj in objPlayerCoin)
        {
            obj.GetComponent<Text>().text = playerCoin.ToString();
        }
    }

    public static void LoadSave()
    {
        Application.targetFrameRate = 60;

        LoadCoin();
        LoadLevel();
        LoadCharacter();
    }

    public static void SaveCoin()
    {
        PlayerPrefs.SetInt("PlayerCoin", playerCoin);
        PlayerPrefs.Save();
    }

    public static void LoadCoin()
    {
        // The current value is the default, so a missing key keeps whatever playerCoin already
        // holds.
        playerCoin = PlayerPrefs.GetInt("PlayerCoin", playerCoin);
    }

    public static void SaveLevel()
    {
        PlayerPrefs.SetInt("LevelSelected", levelSelected);
        PlayerPrefs.SetInt("LevelUnlocked", levelUnlocked);
        PlayerPrefs.Save();
    }

    public static void LoadLevel()
    {
        levelSelected = PlayerPrefs.GetInt("LevelSelected", levelSelected);
        levelUnlocked = PlayerPrefs.GetInt("LevelUnlocked", levelUnlocked);
    }


    // General data //
    public static void SaveCharacter()
    {
        PlayerPrefs.SetInt("IdCharacter", idHeroSelect);

        // Ids are joined with semicolons, so the list 0, 2, 5 is stored as the string 0;2;5, which
        // LoadCharacter splits back.
        string strArr = string.Empty;
        for (int i = 0; i < listHeroUnlock.Count; i++)
        {
            strArr += listHeroUnlock[i];
            if (i < listHeroUnlock.Count - 1)
                strArr += ";";
        }

        PlayerPrefs.SetString("ListCharacter", strArr);
        PlayerPrefs.Save();
    }

    public static void LoadCharacter()
    {
        idHeroSelect = PlayerPrefs.GetInt("IdCharacter", idHeroSelect);

        // With no saved list, the default string 0 yields a list holding only hero 0.
        string str = PlayerPrefs.GetString("ListCharacter", "0");
        string[] strSplit = str.Split(new char[] { ';' });

        listHeroUnlock = new System.Collections.Generic.List<int>();
        for (int i = 0; i < strSplit.Length; i++)
        {
            listHeroUnlock.Add(int.Parse(strSplit[i]));
        }
    }
}
