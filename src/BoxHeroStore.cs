/*
 * Drives the hero store panel: CallStart fills the hero list from Modules.listCharacters by
 * cloning its first child, then highlights the current hero and previews it. Each ButtonHero
 * receives this panel as objSend. UpdateSelected swaps the preview model and puts the cost button
 * into one of three modes kept in typeButtonCost. ButBuy reads that mode together with idSelectNow
 * and costSelectNow, so UpdateSelected must run before it.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxHeroStore : MonoBehaviour
{
    public GameObject listHeros;
    public GameObject containShow;
    public GameObject buttonCost;

    public Color borderNormal;
    public Color borderSelected;

    GameObject modelShowing;
    /// <summary>
    /// Cost button mode: 0 when the previewed hero is already the selected one, 1 when it is
    /// unlocked but not selected, and 2 when it is locked and its price is shown.
    /// </summary>
    int typeButtonCost;

    int idSelectNow;
    int costSelectNow;

    public void CallStart()
    {
        // Starts at 1 so child 0 survives as the template for every hero button; the children
        // removed here are those made by an earlier call.
        for (int i = 1; i < listHeros.transform.childCount; i++)
        {
            Destroy(listHeros.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            int idHero = Modules.listCharacters[i].GetComponent<Characters>().id;

            GameObject obj = listHeros.transform.GetChild(0).gameObject;
            // The first hero reuses the template itself, so with three characters the list ends
            // with child 0 plus two clones.
            if (i > 0)
            {
                obj = Instantiate(listHeros.transform.GetChild(0).gameObject, listHeros.transform);
            }
            obj.GetComponent<ButtonHero>().idHero = idHero;
            obj.GetComponent<ButtonHero>().objSend = transform.gameObject;
            // Child 0 of a button holds the icon image; child 1 holds the border that
            // UpdateBorderSelect tints.
            obj.transform.GetChild(0).GetComponent<Image>().sprite = Modules.listCharacters[i].GetComponent<Characters>().icon;
        }

        UpdateBorderSelect();

        UpdateSelected(Modules.idHeroSelect);
    }

    public void UpdateBorderSelect()
    {
        for (int i = 0; i < listHeros.transform.childCount; i++)
        {
            ButtonHero hero = listHeros.transform.GetChild(i).GetComponent<ButtonHero>();
            if (hero.idHero == Modules.idHeroSelect)
            {
                hero.transform.GetChild(1).GetComponent<Image>().color = borderSelected;
            }
            else
            {
                hero.transform.GetChild(1).GetComponent<Image>().color = borderNormal;
            }
        }
    }

    public void UpdateSelected(int idSelected)
    {
        idSelectNow = idSelected;


        // Only one preview model exists at a time, so the previous one is destroyed before the
        // match is searched.
        if (modelShowing != null)
        {
            Destroy(modelShowing);
        }

        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            // If no character has this id, nothing is previewed, and typeButtonCost and
            // costSelectNow keep their earlier values.
            if (Modules.listCharacters[i].GetComponent<Characters>().id == idSelectNow)
            {
                costSelectNow = Modules.listCharacters[i].GetComponent<Characters>().cost;

                modelShowing = Instantiate(Modules.listCharacters[i].GetComponent<Characters>().model, containShow.transform);

                // The selected-hero check comes first, so a hero that is both selected and
                // unlocked gets mode 0.
                if (idSelectNow == Modules.idHeroSelect)
                {
                    typeButtonCost = 0;
                    buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                    buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
                    buttonCost.transform.GetChild(1).gameObject.SetActive(false);
                }
                else if (Modules.listHeroUnlock.Contains(idSelectNow))
                {
                    typeButtonCost = 1;
                    buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                    buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "解锁";
                    buttonCost.transform.GetChild(1).gameObject.SetActive(false);
                }
                else
                {
                    typeButtonCost = 2;
                    // Locked heroes show the second child of the cost button with the price text
                    // and hide the first.
                    buttonCost.transform.GetChild(1).gameObject.SetActive(true);
                    buttonCost.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = Modules.listCharacters[i].GetComponent<Characters>().cost.ToString();
                    buttonCost.transform.GetChild(0).gameObject.SetActive(false);
                }
                break;
            }
        }
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }

    public void ButBuy()
    {
        // Mode 0 matches neither branch, so pressing the button on the current hero does nothing.
        if (typeButtonCost == 1)
        {
            typeButtonCost = 0;
            buttonCost.transform.GetChild(0).gameObject.SetActive(true);
            buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
            buttonCost.transform.GetChild(1).gameObject.SetActive(false);

            // The new selection is saved and the borders are retinted afterwards, because
            // UpdateBorderSelect reads Modules.idHeroSelect.
            Modules.idHeroSelect = idSelectNow;

            Modules.SaveCharacter();

            UpdateBorderSelect();
        }
        else if (typeButtonCost == 2)
        {
            // With 80 coins and a cost of 100 the coin store opens instead; with 150 coins the
            // purchase goes ahead.
            if (Modules.playerCoin < costSelectNow)
            {
                Modules.gameManager.ButCoinStore();
            }
            else
            {
                // The cost is passed to Modules.UpdatePlayerCoin before the hero is added to the
                // unlocked list, selected and saved.
                Modules.UpdatePlayerCoin(costSelectNow, true, false);

                Modules.listHeroUnlock.Add(idSelectNow);

                typeButtonCost = 0;
                buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
                buttonCost.transform.GetChild(1).gameObject.SetActive(false);

                Modules.idHeroSelect = idSelectNow;

                Modules.SaveCharacter();

                UpdateBorderSelect();

                Modules.gameManager.PlayAudioUnlock();

                Modules.gameManager.PlayUnlockParticle();
            }
        }
    }
}
