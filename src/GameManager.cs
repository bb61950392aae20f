using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ListStyleBuilding
{
    public Material matBuiding;
    public Material matGlass;

    public ListStyleBuilding(Material matBuidingInput, Material matGlassInput)
    {
        this.matBuiding = matBuidingInput;
        this.matGlass = matGlassInput;
    }
}

[System.Serializable]
public class ListMaterials
{
    public List<ListStyleBuilding> mat;

    public ListMaterials(List<ListStyleBuilding> matInput)
    {
        this.mat = matInput;
    }
}

[System.Serializable]
public class ListFloors
{
    public List<GameObject> floors;
    public Transform terrain;
    public AudioClip background;

    public ListFloors(List<GameObject> floorsInput, Transform terrainInput, AudioClip backgroundInput)
    {
        this.floors = floorsInput;
        this.terrain = terrainInput;
        this.background = backgroundInput;
    }
}

public class GameManager : MonoBehaviour
{
    public Vector3 pointHeroStart = new Vector3(0, 1, -4.8f);
    public List<GameObject> listCharacters; // List of all character
    public List<ListFloors> listFloors; // List of floors, roof and terrain according to the style we have chosen
    public List<ListMaterials> listMat; // List of materials of the buildings
    public GameObject roof; // Pentohouse/Roof
    public GameObject floor; // Floor where the Player starts
    public GameObject checkFail; // A reference to the object that detects when the player dies on the platform - Death Zone
    public GameObject containFloor; // The building is built here
    public GameObject containCamera; // A reference to the camera system
    public GameObject boxLoading; // Loading window
    public GameObject boxGameOver; // Game over box
    public GameObject boxGameWin; // Game win box
    public GameObject boxHeroStore; // Window for buying a character
    public GameObject boxCoinStore; // Coin shop window
    public GameObject boxLevelList; // Window for selecting levels
    public GameObject boxExitGame; // Window to exit the game, the home screen
    public GameObject boxQuitGame; // Window to quit the game, on home screen
    public SwipeController mySwiper; // Reference to the swipe system

    public Text textLevel; // Text for current level
    public Text textMeter; // Text for current height

    // Audio refence
    public AudioSource audioSounds;
    public AudioSource audioReward;
    public AudioSource audioMenu;
    public AudioSource audioPlay;
    public AudioSource audioRoof;
    public AudioSource audioEffect;
    public AudioSource audioChestOpen;
    public AudioSource audioClearLevel;
    public AudioSource audioSpinGear;
    public AudioSource audioBreakObstacle;
    public AudioSource audioHighScore;

    // Audio clip
    public AudioClip audioJump;
    public AudioClip audioClimb;
    public AudioClip audioWin;
    public AudioClip audioLose;
    public AudioClip audioBonus;
    public AudioClip audioUnlock;
    public AudioClip audioPopUp;
    public AudioClip audioPopupOver;
    public AudioClip audioOpenChest;
    public AudioClip audioLevelClear;
    public AudioClip audioSpining;
    public AudioClip audioJumpArrow;
    public AudioClip audioFirstStepRoof;
    public AudioClip audioObstacleBreak;
    public AudioClip audioScoreHigh;

    public List<AudioClip> listAudioEffect;

    public GameObject effectBonus; // Received bonus effect
    public GameObject guideFirstTime; // Guide when first opened the game

    [HideInInspector]
    public bool firstStep = true; // The player makes the first jump, first step after the game has been opened, hide the guide
    private int spaceLoading = 5;
    private float offsetCamera; // Camera height offset, depending on the details for each building
    private int oldIndexFloor = -1; // store last floor - to avoid putting the same floor
    private bool startCreateBuilding; // Is creating a building
    private int countRunCreate; // Count and manage floor instantiation in building
    private int totalTimeCreate; // Number of floors to be instantiated, thus finalizing the building
    private int totalOldFloor; // How many floors were already instantiated
    private Image processCreate; // Loading progress
    private Transform terrainNow; // Environment object
    private int indexStyle; // Index to style to build
    private int indexMat; // Building material index
    private float checkBonus; // The height at which we last won a bonus
    private float offsetYCam = -5f;
    private float offsetZCam = -20f;

    // Camera Look At Roof
    public Animator aniScene;
    public List<ParticleSystem> particleUnlock;
    public GameObject levelTextContain;

    bool moveArrow;
    Vector3 targetMove;
    public GameObject effectArrow;
    public GameObject effectObstacle;
    Vector3 velocity = Vector3.zero;
    float smoothTime = 0.75f;
    float rotated;

    private void Awake()
    {
        Modules.LoadSave(); // Load the save settings. Vibration, sound, followed by User ID and other details.
        Modules.gameManager = this; // Initializing the script globally for easy access
        Modules.listCharacters = listCharacters; // This list will be used in other scripts.
    }

    // Start is called before the first frame update
    void Start()
    {
        Modules.UpdatePlayerCoin(0, false, true); // Call to display the coin amount
        offsetCamera = containCamera.GetComponent<CameraFollower>().originPoint.y; // Calculate the height offset
        containCamera.GetComponent<CameraFollower>().SetMenuCam();
        PlayAudioMenu();
        RandomTerrain(); // Random choose a style
    }

    // Update is called once per frame
    void Update()
    {
        RunUpdateMakeBuilding(); // Run the instantiate
        UpdateMeter(); // Update height display
        CheckBonusDistance(); // Checking or getting bonus points
        HandleMoveItem();
    }

    private void UpdateMeter()
    {
        textMeter.text = (containCamera.transform.position.y - offsetCamera).ToString("F1");
    }

    private void RunUpdateMakeBuilding()
    {
        if (startCreateBuilding == true)
        {// Building has started to be created, this is activated from the StartRemakeBuiding method.
            if (countRunCreate % spaceLoading == 0)
            { // Counter divides by 5. We do this so that the player does not see the instantiations of the floors, but rather a screen flickering.
                if (countRunCreate < totalTimeCreate)
                { // Create til the final - until we create X floors
                    int max = Modules.levelSelected;
                    if (max > Modules.maxFloor)
                    { // Check to not get errors when max floors is bigger than number of floors - bigger level than max floor
                        max = Modules.maxFloor;
                    }
                    if (countRunCreate < totalOldFloor * spaceLoading)
                    { // The floors are destroyed in the instant of time 0 of the world.
                        Floors f = containFloor.transform.GetChild(containFloor.transform.childCount - 1).GetComponent<Floors>(); // We start taking out the floors one by one at the bottom - we presume it's a floor
                        FirstFloor ff = containFloor.transform.GetChild(containFloor.transform.childCount - 1).GetComponent<FirstFloor>(); // If it's the first floor
                        float tempHeight = 0;
                        if (f != null)
                        {
                            tempHeight = f.height;
                        }
                        else if (ff != null)
                        {
                            tempHeight = pointHeroStart.y;
                        }
                        // The camera is lowered to match the Hero's position on the ground floor, at the beginning of the level - the first floor is eliminated, the first floor has 1 unit height.
                        containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y - tempHeight, containCamera.transform.position.z);
                        // Destroy last floor level
                        Destroy(containFloor.transform.GetChild(containFloor.transform.childCount - 1).gameObject);
                    }
                    else if (countRunCreate == totalOldFloor * spaceLoading)
                    { // The first floor is created where the hero will be placed
                        GameObject go = Instantiate(floor, containFloor.transform); // Create the first floor
                        go.transform.localScale = new Vector3(go.transform.localScale.x, pointHeroStart.y, go.transform.localScale.z); // Increase the height to 1 unit - the level starts at 0
                        go.transform.localPosition = new Vector3(0, 0, 0); // Set the position to 0 on the Y axis
                        foreach (Renderer item in go.GetComponent<FirstFloor>().matBuilding)
                        { // Fill the materials - The above mentioned structure is explained below in the materials section.
                            item.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }
                        // The camera shows where the player will be - at the beginning of the level - the first floor is eliminated, the first floor has 1 unit height.
                        containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y + pointHeroStart.y, containCamera.transform.position.z);
                    }
                    else if (countRunCreate < (totalOldFloor + max + 1) * spaceLoading)
                    { // The maximum established levels of the building are created - the number of their floors
                        float height = GetHeightBuilding(); // Get current building height
                        int tempIndex = oldIndexFloor;
                        while (true)
                        { // Selection of random floors to be used to form the building.
                            tempIndex = Random.Range(0, listFloors[indexStyle].floors.Count);
                            if (tempIndex != oldIndexFloor || listFloors[indexStyle].floors.Count == 1) // A style of one floor repeats it
                            {
                                break;
                            }
                        }
                        oldIndexFloor = tempIndex; // Save the index to struct a random order - But not to put the same floor two times in a row.
                        GameObject go = Instantiate(listFloors[indexStyle].floors[tempIndex], containFloor.transform); // Create floor
                        go.transform.localPosition = new Vector3(0, height, 0); // Set the height
                        Floors ff = go.GetComponent<Floors>();
                        if (ff != null)
                        { // The camera height also rises depending on the floor created.
                            containCamera.transform.position = new Vector3(containCamera.transform.position.x, containCamera.transform.position.y + ff.height, containCamera.transform.position.z);
                        }
                        // Setting materials
                        foreach (Renderer item in go.GetComponent<Floors>().matBuilding)
                        {
                            item.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }
                        // Setting materials
                        foreach (Renderer item in go.GetComponent<Floors>().matGlass)
                        {
                            item.material = listMat[indexStyle].mat[indexMat].matGlass;
                        }
                    }
                    else
                    { // Create the roof
                        float newHeight = GetHeightBuilding();
                        GameObject go = Instantiate(roof, containFloor.transform); // Instantiate the roof
                        go.transform.localPosition = new Vector3(0, newHeight, 0); // Set the position to the one where the stage ended
                        foreach (Renderer item in go.GetComponent<Floors>().matBuilding)
                        {
                            item.material = listMat[indexStyle].mat[indexMat].matBuiding;
                        }
                        // Create player and open the game for him to play when the level begins
                        CreateHero();
                    }
                }
                else
                { // Load level finish process
                    Modules.gameOver = false; // We did not finish the level playing from start - creation and loading, we start playing when the camera moves from the roof toward the player
                    startCreateBuilding = false; // Finish create building
                    boxLoading.GetComponent<Animator>().Play("BoxHide"); // Hide the loading box with an animation
                    CameraFollower c = containCamera.GetComponent<CameraFollower>(); // Get camera script
                    containCamera.transform.position = new Vector3(c.originPoint.x, GetHeightBuilding() + c.offset.y, c.originPoint.z); // Camera looks to the roof
                    c.SetEffectStartLevel(); // Start camera animation, zoom - all building
                }
            }
            countRunCreate++; // Add number for update instantiate floors and other details
            processCreate.fillAmount = (float)countRunCreate / totalTimeCreate; // Update show loading
        }
    }

    private float GetHeightBuilding()
    {
        float height = pointHeroStart.y; // Get start height - for the first level is 1, because we created floor for the player to be - Hero start point
        if (containFloor.transform.childCount > 0)
        {// Check to have childs in container
            Transform t = containFloor.transform.GetChild(containFloor.transform.childCount - 1);
            Floors f = t.GetComponent<Floors>(); // Get floor script
            float temp = pointHeroStart.y; // Height for the player, this is 1
            if (f != null)
            { // Get height from script, according to the tallest floor I created
                temp = t.GetComponent<Floors>().height;
            }
            height = t.transform.localPosition.y + temp;
        }
        return height;
    }

    // Load and start new level
    public void StartNewLevel()
    {
        ActiveAudioRoof(false);
        PlayAudioMenu();
        Modules.gameOver = true;
        boxLoading.SetActive(true);
        processCreate = boxLoading.GetComponent<BoxLoadLevel>().myProcess;
        processCreate.fillAmount = 0;
        // Call to update number level and hide text
        SetShowHideLevelText(true);
        textLevel.text = "关卡: " + Modules.levelSelected.ToString();

        Invoke("StartRemakeBuiding", 1f);
    }

    private void StartRemakeBuiding()
    {
        oldIndexFloor = -1;
        float dist = GetHeightBuilding() + 8;

        // View first level menu
        containCamera.GetComponent<CameraFollower>().SetPointLoad();
        containCamera.transform.position = new Vector3(containCamera.transform.position.x, dist + offsetYCam, containCamera.transform.position.z + offsetZCam);
        startCreateBuilding = true;

        RandomTerrain(); // Change terrain finame
        indexMat = Random.Range(0, listMat[indexStyle].mat.Count); // Random material

        // Calculate number for create building finame
        countRunCreate = 0;
        totalOldFloor = containFloor.transform.childCount;

        int max = Modules.levelSelected;
        if (max > Modules.maxFloor)
        { // Check to not get errors when max floors is bigger than number of floors - bigger level than max floor
            max = Modules.maxFloor;
        }

        totalTimeCreate = (totalOldFloor + max + 2) * spaceLoading;

        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow); // Destroy actual hero, if it's not null
        }
    }

    private void RandomTerrain()
    {
        indexStyle = Random.Range(0, listFloors.Count); // Calculate the max for buildings style
        audioPlay.GetComponent<AudioSource>().clip = listFloors[indexStyle].background; // Change background
        if (terrainNow != null)
        { // Terrain object environment around the building, it's just an object, a decal
            terrainNow.gameObject.SetActive(false);
        }
        terrainNow = listFloors[indexStyle].terrain;
        terrainNow.gameObject.SetActive(true);
    }

    public void CreateHero()
    {
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            { // Check selected hero
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow); // Remove current hero - Just to be sure
                }
                Modules.myHeroNow = Instantiate(Modules.listCharacters[i], pointHeroStart, Quaternion.identity); // Instantiate Hero
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate; // It has to be on interpolation - it better moves on platformsg - jitter fix
                checkBonus = pointHeroStart.y; // Bonus manage
                break;
            }
        }
        Modules.inputManager = FindObjectOfType<MelraTo.ThirdPersonSystem.UnityInputManager>(); // Get actual input, used by hero
        firstStep = true; // First step, used for hide guide when he makes the jump
        checkFail.GetComponent<CheckFail>().ResetPoint(); // Set point when this start - used to check when Hero is falling to spawn him again
    }

    // Reborn the hero after some moment - game over - this don't reset all level
    public void RebornHero()
    {
        if (boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide"); // Reset current box
        }
        checkFail.GetComponent<CheckFail>().ResetPoint(); // Set point when this start - used to check when Hero is falling to spawn him again
        Modules.SetCollider(true);
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            if (Modules.listCharacters[i].GetComponent<Characters>().id == Modules.idHeroSelect)
            { // Check selected hero
                if (Modules.myHeroNow != null)
                {
                    Destroy(Modules.myHeroNow); // Remove current hero - Just to be sure
                }
                Modules.myHeroNow = Instantiate(Modules.listCharacters[i], Modules.pointBeforeHero, Quaternion.identity); // Instantiate Hero
                Modules.myHeroNow.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate; // It has to be on interpolation - it better moves on platformsg - jitter fix
                break;
            }
        }
        Modules.inputManager = FindObjectOfType<MelraTo.ThirdPersonSystem.UnityInputManager>(); // Get actual input, used by hero

        Modules.gameOver = false;
        Modules.lockControll = false;
        containCamera.GetComponent<CameraFollower>().UnlockFollower(); // Lets the camera folow again - reset it - dismiss view all building
    }

    // Check if User is climbing building
    private void CheckBonusDistance()
    {
        if (Modules.myHeroNow == null)
        {
            return;
        }
        if (Modules.myHeroNow.transform.position.y - checkBonus >= Modules.distanBonus)
        { // Get bonus if is climbing
            checkBonus = Modules.myHeroNow.transform.position.y; // Update new check bonus
            Modules.UpdatePlayerCoin(Modules.coinDistanBonus, true, true); // Give coins
        }
    }

    // GameOver window
    public void ShowBoxGameOver()
    {
        boxGameOver.SetActive(true); // Show box gameover
    }

    // Game win window
    public void ShowBoxGameWin()
    {
        boxGameWin.SetActive(true); // Show box win
    }

    // Call when user click restart level
    public void ButResetClick()
    {
        if (boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide"); // Reset current box
        }

        if (boxGameWin.activeSelf)
        {
            boxGameWin.GetComponent<Animator>().Play("BoxHide"); // Reset current box
        }

        // Show native ad
        SDKManager.Instance.Native(1);

        StartNewLevel(); // Start/Restart level
    }

    // Call when user click next level
    public void ButNextLevel()
    {
        Modules.levelSelected++; // Add next level
        ButResetClick(); // Reset level with new param
    }

    // Call when user click quit game from game level or home
    public void ButQuitClick()
    {
        if (Modules.indexScene == 1)
        {
            boxExitGame.SetActive(true); // Show exit dialog on level
        }
        else if (Modules.indexScene == 0)
        {
            boxQuitGame.SetActive(true); // Quit game dialog on home menu
        }
    }

    // Call when user click home from gameover
    public void ButHomeOverClick()
    {
        Modules.indexScene = 0;
        SetMenuScene();
        ActiveAudioRoof(false); // Stop noise by roof
        foreach (Transform child in containFloor.transform)
        { // Remove floors from container
            Destroy(child.gameObject);
        }

        if (Modules.myHeroNow != null)
        {
            Destroy(Modules.myHeroNow); // Remove current hero
        }

        if (boxGameOver.activeSelf)
        {
            boxGameOver.GetComponent<Animator>().Play("BoxHide"); // Reset current box
        }

        if (boxGameWin.activeSelf)
        {
            boxGameWin.GetComponent<Animator>().Play("BoxHide"); // Reset current box
        }
    }

    // Exit window
    public void ButYesExitClick()
    {
        ButNoExitCLick();
        ButHomeOverClick();
        SDKManager.Instance.Native(1);
    }

    // Exit window
    public void ButNoExitCLick()
    {
        boxExitGame.GetComponent<Animator>().Play("BoxHide"); // Hide exit window
    }

    // Quit window
    public void ButYesQuitClick()
    {
        Application.Quit(); // Quit the game
    }

    // Quit window
    public void ButNoQuitCLick()
    {
        boxQuitGame.GetComponent<Animator>().Play("BoxHide"); // Hide exit window
    }

    public void PlayAudioClimb()
    {
        audioSounds.clip = audioClimb; 
        audioSounds.Play(); // Play sound climb
    }

    public void PlayAudioJump()
    {
        audioSounds.clip = audioJump;
        audioSounds.Play(); // Play sound jump
        Modules.myHeroNow.transform.parent = null; // Remove the hero from the parent - this was only useful when hanging on a platform
        Modules.pointBeforeHero = new Vector3(Modules.myHeroNow.transform.position.x, Modules.myHeroNow.transform.position.y + 1f, Modules.myHeroNow.transform.position.z);
        if (firstStep)
        {
            firstStep = false;
            guideFirstTime.SetActive(false); // Hide the guide after the first jump
        }
    }

    public void PlayAudioJumpArrow()
    {
        audioSounds.clip = audioJumpArrow;
        audioSounds.Play(); // Play sound jump arrow
    }

    public void PlayAudioWin()
    {
        audioSounds.clip = audioWin;
        audioSounds.Play();
    }

    public void PlayAudioLose()
    {
        audioSounds.clip = audioLose;
        audioSounds.Play();
    }

    public void PlayAudioBonus()
    {
        audioReward.clip = audioBonus;
        audioReward.Play();
    }

    public void PlayAudioUnlock()
    {
        audioSounds.clip = audioUnlock;
        audioSounds.Play();
    }

    public void PlayAudioFirstStep()
    {
        audioSounds.clip = audioFirstStepRoof;
        audioSounds.Play();
    }

    public void PlayAudioBreakObstacle()
    {
        audioBreakObstacle.clip = audioObstacleBreak;
        audioBreakObstacle.Play();
    }

    public void PlayAudioClearLevel()
    {
        audioClearLevel.clip = audioLevelClear;
        audioClearLevel.Play();
    }

    public void PlayAudioOpenChest()
    {
        audioChestOpen.clip = audioOpenChest;
        audioChestOpen.Play();
    }

    public void PlayAudioSpinGear()
    {
        audioSpinGear.clip = audioSpining;
        audioSpinGear.Play();
    }

    public void PlayAudioHighScore()
    {
        audioHighScore.clip = audioScoreHigh;
        audioHighScore.Play();
    }

    public void PlayAudioPopUp()
    {
        if (boxGameOver.activeSelf)
        {
            audioSounds.clip = audioPopupOver;
        }
        else
        {
            audioSounds.clip = audioPopUp;
        }
        audioSounds.Play();
    }

    public void PlayAudioEffect()
    {
        audioEffect.clip = listAudioEffect[Random.Range(0, listAudioEffect.Count)];
        audioEffect.Play();
    }

    // Change current character
    public void ChangeCharacter()
    {
        Modules.idHeroSelect++; // Raise up next ID
        if (Modules.idHeroSelect >= Modules.listCharacters.Count)
        {
            Modules.idHeroSelect = 0; // Check to don't sleect hero that don't exist
        }
    }

    // Call when user click store for avatar
    public void ButHeroStore()
    {
        boxHeroStore.SetActive(true); // Show Store box
        boxHeroStore.GetComponent<BoxHeroStore>().CallStart(); // Call UpdateData to show heroes
    }

    // Show coin store
    public void ButCoinStore()
    {
        boxCoinStore.SetActive(true); // Show Store box
        boxCoinStore.GetComponent<BoxCoinStore>().CallStart(); // Call start
    }

    // Load list level and start play
    public void ButPlayClick()
    {
        boxLevelList.SetActive(true); // Show level list
        boxLevelList.GetComponent<BoxLevelList>().CallStart(); // Call start
    }

    public void SetPlayScene()
    {
        aniScene.Play("PanelPlayPlay"); // Play animation building view with zoom on top of building
    }

    public void PlayAudioPlay()
    {
        if (audioMenu.gameObject.activeSelf)
        {
            audioMenu.gameObject.SetActive(false); // Hide menu audio play
        }

        if (!audioPlay.gameObject.activeSelf)
        {
            audioPlay.gameObject.SetActive(true); // Show play audio play
        }
    }

    public void SetMenuScene()
    {
        aniScene.Play("PanelPlayMenu");
        PlayAudioMenu();
        containCamera.GetComponent<CameraFollower>().SetMenuCam(); // Call camera view building - small view not building uptop
    }

    public void PlayAudioMenu()
    {
        if (!audioMenu.gameObject.activeSelf)
        {
            audioMenu.gameObject.SetActive(true); // Show menu audio play
        }

        if (audioPlay.gameObject.activeSelf)
        {
            audioPlay.gameObject.SetActive(false); // Hide play audio play
        }
    }

    public void ActiveAudioRoof(bool play)
    { // Audio on the roof in a level - noise from the wind, etc. - On roof it is active
        audioRoof.gameObject.SetActive(play);
    }

    public void PlayUnlockParticle()
    {
        foreach (ParticleSystem p in particleUnlock)
        { // Play particle when level is unlocked
            p.Play();
        }
    }

    public void SetShowHideLevelText(bool show)
    { // Show level text on roof
        levelTextContain.SetActive(show);
    }

    public void ShowEffectArrow(Vector3 point)
    {
        GameObject go = Instantiate(effectArrow, point, Quaternion.identity);
        Destroy(go, 3);
    }

    public void ShowEffectObstacle(Vector3 point)
    {
        GameObject go = Instantiate(effectObstacle, point, Quaternion.identity);
        Destroy(go, 3);
    }

    public void MoveArrowItem()
    {
        Modules.myHeroNow.transform.parent = null;
        Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = false;
        Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = true;
        if (Modules.typeHold == 0)
        {
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().SetLeaveObject();
        }
        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().enabled = false;

        if (Modules.typeHold == 1)
        {
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().SetLeaveObject();
        }
        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().enabled = false;

        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.JumpAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.FallAbility>().enabled = false;
        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.Locomotion>().enabled = false;
        Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ThirdPersonSystem>().enabled = false;

        Modules.lockControll = true;

        moveArrow = true;
        targetMove = new Vector3(Modules.myHeroNow.transform.position.x, GetHeightBuilding(), Modules.myHeroNow.transform.position.z);
        containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(-0.3f);

        Modules.inputManager.Move = new Vector2(0, 0);
        PlayAudioJumpArrow();
        rotated = 0;
    }

    private void HandleMoveItem()
    {
        if (moveArrow == false)
        {
            return;
        }

        Modules.myHeroNow.transform.position = Vector3.SmoothDamp(Modules.myHeroNow.transform.position, targetMove, ref velocity, smoothTime);
        if (rotated < 360)
        {
            rotated += Time.deltaTime * 500;

            Modules.myHeroNow.transform.eulerAngles = new Vector3(0, rotated, 0);
        }

        if (Vector3.Distance(Modules.myHeroNow.transform.position, targetMove) <= 0.5f)
        {
            moveArrow = false;
            Modules.myHeroNow.GetComponent<Rigidbody>().useGravity = true;
            Modules.myHeroNow.GetComponent<Rigidbody>().isKinematic = false;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbLadderAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.JumpAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.FallAbility>().enabled = true;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.Locomotion>().enabled = true;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ThirdPersonSystem>().enabled = true;

            Modules.lockControll = false;
            Modules.myHeroNow.GetComponent<MelraTo.ThirdPersonSystem.ClimbingSystem.ClimbingAbility>().SetLeaveObject();
            Modules.inputManager.Move = new Vector2(0, 1);
            Modules.inputManager.jumpButton.SetButtonState(true, false, true);
            containCamera.GetComponent<CameraFollower>().SetMoreSmoothTime(0);
            Modules.myHeroNow.transform.eulerAngles = Vector3.zero;
        }
    }

    // Show ads to watch
    public void ButWatchAdReborn()
    {
        Modules.typeWatchVideo = 0; // Reborn
        // Show ad to watch
        SDKManager.Instance.Video(() =>
        {
            if (Modules.typeWatchVideo == 0)
            {
                Modules.gameManager.RebornHero();
            }
        });
    }

    public void ButWatchAdCoins()
    {
        Modules.typeWatchVideo = 1; // Win coins
        // Show ad to watch
        SDKManager.Instance.Video(() =>
        {
            if (Modules.typeWatchVideo == 1)
            {
                Modules.UpdatePlayerCoin(200, true, true); // Get coins
            }
        });
    }

    public void ButWatchAdCoins2()
    {
        Modules.typeWatchVideo = 1; // Win coins
        // Show ad to watch
        SDKManager.Instance.Video(() =>
        {
            if (Modules.typeWatchVideo == 1)
            {
                Modules.UpdatePlayerCoin(3000, true, true); // Get coins
            }
        });
    }
}
