// Builds what the game's Unity scene and prefabs hold (shared/SCENE.md), in its plainest working form:
// art is a blank placeholder, a named Material, AudioClip or Sprite.
using System.Collections.Generic;
using System.Reflection;
using MelraTo.ThirdPersonSystem;
using MelraTo.ThirdPersonSystem.ClimbingSystem;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Parenting goes through the parent setter, which keeps the new object's world position at the
    /// origin; every parent used here also sits at the origin, so localPosition starts at zero.
    /// With active false, the object and everything under it are inactive in hierarchy, so
    /// GameObject.Find misses them and no frame runs their scripts.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    static Animator Anim(GameObject go, params string[] states)
    {
        var animator = go.AddComponent<Animator>();
        foreach (string state in states)
            animator.AddState(state);
        return animator;
    }

    /// <summary>
    /// The material is a placeholder named after the object, so a floor's Building child gets a
    /// material called Building.
    /// </summary>
    static Renderer Look(GameObject go)
    {
        var renderer = go.AddComponent<Renderer>();
        renderer.material = Mat(go.name);
        return renderer;
    }

    /// <summary>
    /// These placeholders carry only a name, and Program.Show prints clip names, so these names are
    /// what a run reports.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };
    static Material Mat(string name) => new Material { name = name };

    /// <summary>
    /// Program.Start runs this after Driver.Reset and before Driver.Load, so nothing is awoken
    /// while it runs: AddComponent skips Awake until Load, and every field assigned after an
    /// AddComponent is already set when Awake first sees it.
    /// </summary>
    public static void Build()
    {
        // Driver.Reset empties Layers, so they are set again on every build; 14 and 15 must stay
        // equal to the numbers given to ground.layer and hero.layer below.
        Driver.Layers["Ground"] = 14;
        Driver.Layers["Character"] = 15;

        // Prefabs: under an inactive root, outside the scene
        Transform prefabs = Obj("Prefabs", null, false).transform;
        // The prefabs below hang under the inactive Prefabs root, so Load awakens none of them;
        // only their Instantiate copies come alive, because each copy goes under another parent
        // and keeps its own active flag.
        var heroes = new List<GameObject>();
        // There are three heroes with ids 0 to 2 and a cost of i * 1000, so Hero0 costs 0, Hero1
        // 1000 and Hero2 2000.
        for (int i = 0; i < 3; i++)
        {
            GameObject hero = Obj("Hero" + i, prefabs);
            hero.layer = 15;
            hero.tag = "Player";
            var character = hero.AddComponent<Characters>();
            character.id = i;
            character.icon = new Sprite { name = "Icon" + i };
            // The model is a separate prefab, not a child of the hero. Clone remaps only
            // references inside the copied hierarchy, so a copy of the hero still points at this
            // same Model object.
            character.model = Obj("Model" + i, prefabs);
            character.cost = i * 1000;
            hero.AddComponent<Rigidbody>();
            hero.AddComponent<Collider>();
            Anim(hero, "Idle", "Jump(0.5 -> Idle, PlayAudioJump@0)", "Climb(0.5 -> Idle, PlayAudioClimb@0)", "Air.Falling", "Air.Hard Landing");
            hero.AddComponent<AnimatorManager>();
            hero.AddComponent<UnityInputManager>();
            hero.AddComponent<ThirdPersonSystem>();
            hero.AddComponent<Locomotion>();
            hero.AddComponent<JumpAbility>();
            hero.AddComponent<FallAbility>();
            hero.AddComponent<ClimbingAbility>();
            hero.AddComponent<ClimbLadderAbility>();
            heroes.Add(hero);
        }

        GameObject firstFloor = Obj("FirstFloor", prefabs);
        firstFloor.AddComponent<FirstFloor>().matBuilding = new List<Renderer> { Look(firstFloor) };

        var floors = new List<GameObject>();
        // Three floor prefabs are built here. Each holds its ledge container, its building and
        // glass renderers, its obstacle and its arrow as children, so Instantiate copies all of
        // them along with the floor.
        for (int i = 1; i <= 3; i++)
        {
            GameObject floor = Obj("Floor" + i, prefabs);
            var floorScript = floor.AddComponent<Floors>();
            floorScript.id = i;
            floorScript.containLedge = Obj("Ledges", floor.transform);
            floorScript.matBuilding = new List<Renderer> { Look(Obj("Building", floor.transform)) };
            floorScript.matGlass = new List<Renderer> { Look(Obj("Glass", floor.transform)) };

            GameObject obstacle = Obj("Obstacle", floor.transform);
            obstacle.transform.localPosition = new Vector3(0, 4, -5);
            var obstacles = obstacle.AddComponent<Obstacles>();
            // i - 1 follows the enum order, so Floor1 gets move, Floor2 rotate and Floor3 scale;
            // the rotating one gets direct (0, 1, 0) and the others (1, 0, 0).
            obstacles.typeObstacle = (TypeObstacle)(i - 1);
            obstacles.direct = i == 2 ? new Vector3(0, 1, 0) : new Vector3(1, 0, 0);
            obstacle.AddComponent<CollObstacle>();
            obstacle.AddComponent<Collider>();
            // Only the rotating obstacle gets the Gear clip, with a CheckAudioInCam that holds its
            // source and renderer.
            if (obstacles.typeObstacle == TypeObstacle.rotate)
            {
                var check = obstacle.AddComponent<CheckAudioInCam>();
                check.myAudio = obstacle.AddComponent<AudioSource>();
                check.myAudio.clip = Clip("Gear");
                check.myRenderer = Look(obstacle);
            }

            GameObject arrow = Obj("ArrowUp", floor.transform);
            arrow.transform.localPosition = new Vector3(0, 2, -5);
            arrow.AddComponent<CollArrowUp>();
            arrow.AddComponent<Collider>();
            floors.Add(floor);
        }

        GameObject roof = Obj("Roof", prefabs);
        roof.AddComponent<Floors>().matBuilding = new List<Renderer> { Look(roof) };
        roof.AddComponent<Collider>();
        GameObject chest = Obj("Chest", roof.transform);
        chest.transform.localPosition = new Vector3(0, 1, 2);
        Anim(chest, "Closed", "ChestOpen(1, PlayAudioOpenChest@0.5)");
        chest.AddComponent<PlayAudio>();
        roof.AddComponent<CollRoof>().myChest = chest;
        // Chest and Final share local position (0, 1, 2), and CollRoof on the roof and CollFinal
        // on Final both hold this one chest.
        GameObject final = Obj("Final", roof.transform);
        final.transform.localPosition = new Vector3(0, 1, 2);
        final.AddComponent<CollFinal>().myChest = chest;
        final.AddComponent<Collider>();

        // Scene
        GameManager gm = Add<GameManager>("GameManager");
        // heroes keeps the Hero0 to Hero2 order, so an index into listCharacters matches
        // Characters.id.
        gm.listCharacters = heroes;
        gm.roof = roof;
        gm.floor = firstFloor;
        gm.effectArrow = Obj("EffectArrow", prefabs);
        gm.effectObstacle = Obj("EffectObstacle", prefabs);
        gm.listFloors = new List<ListFloors>();
        gm.listMat = new List<ListMaterials>();
        // There are two styles. Each ListFloors reuses the same three floor prefabs with its own
        // inactive terrain root and music clip, and each ListMaterials holds two building and
        // glass pairs; for style 1 these are Building1a with Glass1a and Building1b with Glass1b.
        for (int s = 1; s <= 2; s++)
        {
            gm.listFloors.Add(new ListFloors(floors, Obj("Terrain" + s, null, false).transform, Clip("Music" + s)));
            gm.listMat.Add(new ListMaterials(new List<ListStyleBuilding> {
                new ListStyleBuilding(Mat("Building" + s + "a"), Mat("Glass" + s + "a")),
                new ListStyleBuilding(Mat("Building" + s + "b"), Mat("Glass" + s + "b")) }));
        }

        // Program.Show prints containFloor's children as the tower, and the camera's position and
        // Animator state.
        gm.containFloor = Obj("ContainFloor");
        gm.containCamera = Obj("ContainCamera");
        gm.containCamera.transform.position = new Vector3(0, 10, -15);
        gm.containCamera.AddComponent<CameraFollower>().offset = new Vector3(0, 4, -10);
        Anim(gm.containCamera, "ContainCameraIdle", "ContainCameraToIdle(1.5 -> ContainCameraIdle)", "ContainCameraToHigh(1)");

        gm.checkFail = Obj("DeathZone");
        gm.checkFail.AddComponent<CheckFail>().myParent = gm.checkFail;
        gm.checkFail.AddComponent<Collider>();
        GameObject ground = Obj("Ground");
        // Layer 14 is the number registered as Ground above.
        ground.layer = 14;
        ground.AddComponent<CollGround>();
        ground.AddComponent<Collider>();
        Add<RotateSkyBox>("SkyBox").myMatSky = Mat("Sky");
        gm.aniScene = Anim(Obj("SceneAnimator"), "PanelPlayMenu", "PanelPlayPlay");

        // One object a source, named after its field; the clips after theirs
        foreach (FieldInfo f in typeof(GameManager).GetFields())
        {
            // A field named audioMenu gives the object AudioMenu. A clip's name drops the first
            // five letters of the capitalised field name, so a field audioX gives a clip X;
            // Program.Show finds music by these object names.
            string name = char.ToUpper(f.Name[0]) + f.Name.Substring(1);
            if (f.FieldType == typeof(AudioSource))
            {
                var source = Add<AudioSource>(name);
                // Only AudioMenu, AudioPlay and AudioRoof play on awake, and AudioRoof gets the
                // Wind clip while every other source gets MenuMusic. AudioPlay and AudioRoof start
                // inactive, so AudioMenu is the only active source set to play on awake.
                source.playOnAwake = name == "AudioMenu" || name == "AudioPlay" || name == "AudioRoof";
                source.clip = Clip(name == "AudioRoof" ? "Wind" : "MenuMusic");
                source.gameObject.SetActive(name != "AudioPlay" && name != "AudioRoof");
                f.SetValue(gm, source);
            }
            else if (f.FieldType == typeof(AudioClip))
                f.SetValue(gm, Clip(name.Substring("Audio".Length)));
        }
        gm.listAudioEffect = new List<AudioClip> { Clip("Effect1"), Clip("Effect2") };
        gm.particleUnlock = new List<ParticleSystem> { Add<ParticleSystem>("ParticleUnlock") };

        // Program.Show lists the active direct children of Canvas as the screen, so the names
        // given below are what it prints.
        Transform canvas = Obj("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        canvas.gameObject.AddComponent<CanvasHelper>();
        Add<Text>("PlayerCoin", canvas).gameObject.tag = "PlayerCoin";
        gm.textMeter = Add<Text>("TextMeter", canvas);
        gm.levelTextContain = Obj("LevelText", canvas);
        gm.textLevel = Add<Text>("TextLevel", gm.levelTextContain.transform);
        gm.guideFirstTime = Obj("GuideFirstTime", canvas, false);
        gm.mySwiper = Add<SwipeController>("Swiper", canvas);
        gm.effectBonus = Obj("EffectBonus", canvas, false);
        Add<Text>("Text", gm.effectBonus.transform);
        Anim(gm.effectBonus, "CoinsBonusPlay(1, DisableAuto@1)");
        gm.effectBonus.AddComponent<DisableMe>();

        // Every popup box starts inactive under the canvas, with DisableMe, PlayAudio and the same
        // three animator states.
        GameObject Box(string name)
        {
            GameObject box = Obj(name, canvas, false);
            box.AddComponent<DisableMe>();
            box.AddComponent<PlayAudio>();
            Anim(box, "BoxShow(0.3 -> BoxIdle, PlayAudioPopup@0)", "BoxIdle", "BoxHide(0.3, DisableAuto@0.3)");
            return box;
        }
        gm.boxLoading = Box("BoxLoading");
        // Program.Show prints this Process image's fillAmount as the loading value.
        gm.boxLoading.AddComponent<BoxLoadLevel>().myProcess = Add<Image>("Process", gm.boxLoading.transform);
        gm.boxGameOver = Box("BoxGameOver");
        Add<CheckBuyRemoveAd>("AdReborn", gm.boxGameOver.transform);
        gm.boxGameWin = Box("BoxGameWin");
        gm.boxExitGame = Box("BoxExitGame");
        gm.boxQuitGame = Box("BoxQuitGame");
        gm.boxCoinStore = Box("BoxCoinStore");
        gm.boxCoinStore.AddComponent<BoxCoinStore>();

        gm.boxLevelList = Box("BoxLevelList");
        var levelList = gm.boxLevelList.AddComponent<BoxLevelList>();
        // The level list holds one ButtonLevel with children named Image and Text.
        levelList.listLevel = Obj("ListLevel", gm.boxLevelList.transform);
        GameObject levelButton = Obj("ButtonLevel", levelList.listLevel.transform);
        levelButton.AddComponent<ButtonLevel>();
        Add<Image>("Image", levelButton.transform);
        Add<Text>("Text", levelButton.transform);
        levelList.textPage = Add<Text>("TextPage", gm.boxLevelList.transform);

        gm.boxHeroStore = Box("BoxHeroStore");
        var store = gm.boxHeroStore.AddComponent<BoxHeroStore>();
        store.listHeros = Obj("ListHeros", gm.boxHeroStore.transform);
        GameObject heroButton = Obj("ButtonHero", store.listHeros.transform);
        heroButton.AddComponent<ButtonHero>();
        Add<Image>("Icon", heroButton.transform);
        Add<Image>("Border", heroButton.transform);
        store.containShow = Obj("ContainShow", gm.boxHeroStore.transform);
        store.buttonCost = Obj("ButtonCost", gm.boxHeroStore.transform);
        // Select and Price each hold a child named Text, so Program.Find needs the full path, such
        // as ButtonCost/Select/Text.
        Add<Text>("Text", Obj("Select", store.buttonCost.transform).transform);
        Add<Text>("Text", Obj("Price", store.buttonCost.transform).transform);
        store.borderNormal = Color.white;
        store.borderSelected = Color.yellow;

        var timeBonus = Add<TimeBonus>("TimeBonus", canvas);
        timeBonus.cooldown = Add<Text>("Cooldown", timeBonus.transform);
        timeBonus.leftDay = Add<Text>("LeftDay", timeBonus.transform);
        Add<GameWarring>("GameWarring", canvas);
        var debug = Add<DebugController>("DebugController", canvas);
        debug.gameObject.tag = "Debug";
        debug.textDebug = Add<Text>("TextDebug", debug.transform);
    }
}
