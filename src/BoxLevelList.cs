/*
 * Shows the unlocked levels as pages of level buttons. The first child of listLevel serves as a
 * template and is cloned for the other buttons on a page. CallStart works out the page count from
 * Modules.levelUnlocked and opens the last page. The next and back handlers wrap around at either
 * end and rebuild the buttons. Each button gets its level number and this object as its target, so
 * a click comes back here as a PlayGame message.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLevelList : MonoBehaviour {
    public GameObject listLevel;

    public Text textPage;

    public int levelPerPage = 9;

    private int indexPage = 1;

    private int totalPage = 1;

    public void CallStart()
    {
        // The float multiply avoids integer division: 20 unlocked at 9 per page gives 2.22, which
        // rounds up to 3 pages instead of truncating to 2.
        totalPage = Mathf.CeilToInt(Modules.levelUnlocked * 1.0f / levelPerPage);
        // Opening on the last page puts the highest unlocked level in view.
        indexPage = totalPage;

        textPage.text = indexPage.ToString();

        UpdateLevelInPage();
    }

    private void UpdateLevelInPage()
    {
        int levelEachPage = levelPerPage;

        if(indexPage == totalPage)
        {
            // The last page holds only the remainder: 20 % 9 = 2 buttons, for levels 19 and 20.
            levelEachPage = Modules.levelUnlocked % levelPerPage;
        }

        // A remainder of 0, such as 18 % 9, means the last page is full rather than empty.
        if(levelEachPage == 0)
        {
            levelEachPage = levelPerPage;
        }

        //first will delete
        for (int i = 1; i < listLevel.transform.childCount;i++)
        {
            // Child 0 is never destroyed, so the template that the loop below reads stays valid
            // even though Destroy only takes effect at the end of the frame.
            Destroy(listLevel.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < levelEachPage; i++)
        {
            GameObject objLevel = listLevel.transform.GetChild(0).gameObject;

            if (i > 0)
            {
                objLevel = Instantiate(listLevel.transform.GetChild(0).gameObject, listLevel.transform);
            }

            // On page 3 with 9 per page, i = 0 gives level 19.
            int valueLevel = (indexPage - 1) * levelPerPage + i + 1;

            objLevel.GetComponent<ButtonLevel>().level = valueLevel;

            objLevel.GetComponent<ButtonLevel>().objSend = this.gameObject;

            // The button's child at index 1 carries the number label.
            objLevel.transform.GetChild(1).GetComponent<Text>().text = valueLevel.ToString();
        }
    }

    public void ButNextPage()
    {
        indexPage++;
        // Going past the last page wraps around to page 1.
        if(indexPage > totalPage)
        {
            indexPage = 1;
        }

        textPage.text = indexPage.ToString();

        UpdateLevelInPage();
    }

    public void ButBackPage()
    {
        indexPage--;
        if (indexPage < 1)
        {
            // Going before page 1 wraps around to the last page.
            indexPage = totalPage;
        }

        textPage.text = indexPage.ToString();

        UpdateLevelInPage();
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }

    /// <summary>
    /// ButtonLevel calls this through SendMessage with the level of the clicked button.
    /// </summary>
    public void PlayGame(int level)
    {
        ButClose();

        Modules.levelSelected = level;

        Modules.gameManager.ButResetClick();

        Modules.gameManager.SetPlayScene();
        Modules.indexScene = 1;
    }
}
