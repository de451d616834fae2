/*
 * Builds the Menu (index 0) and Game (index 1) object trees in code for the engine to load. Each
 * builder creates objects, adds components, sets the fields those components read and hooks
 * buttons to their targets. Both builders run inside Engine.Build, so no Awake runs until every
 * field here is set, and components whose Awake reads these fields rely on that. Small helpers
 * make objects, labels, collider boxes and buttons: Wire adds persistent listeners that a clone
 * keeps, and Tap adds a run-time listener that a clone loses.
 */
using System.Collections.Generic;
using LANRIDOR;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Menu and Game scenes as their scene files hold them: the objects, the fields the game's
/// code reads and the inspector's button wiring. Art is blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 0 is the scene Host loads first, so the Menu opens at start.
        Engine.RegisterScene(0, "Menu", BuildMenu);
        Engine.RegisterScene(1, "Game", BuildGame);
    }

    public static void BuildMenu()
    {
        // A null parent makes a root object, which the next LoadScene destroys unless it is kept
        // with DontDestroyOnLoad.
        GameObject cameraObject = Make("MainCamera", null);
        Transform canvas = Make("Canvas", null).transform;
        MenuManager menu = Add<MenuManager>("MenuManager", null);
        // This is the value MenuManager reads as LevelMax; the grid itself is built with only the
        // one template button below.
        menu.LevelMax = 12;
        menu.cameraMain = cameraObject.AddComponent<Camera>();
        menu.cameraAudioListener = cameraObject.AddComponent<AudioListener>();
        GameObject main = menu.popupMainMenu = Make("popupMainMenu", canvas);
        // The levels and options popups start inactive, so their objects get no Awake until
        // something activates them.
        GameObject levels = menu.popupLevels = Make("popupLevels", canvas, false);
        GameObject options = menu.popupOptions = Make("popupOptions", canvas, false);

        Transform mm = main.transform;
        menu.PlayGameMM = Wire("PlayGameMM", mm, menu, m => m.btnStart());
        // PlayGameMM gets a second persistent call on the same menu, so one click runs btnStart
        // and LoadLevelButtons.
        menu.PlayGameMM.onClick.AddPersistentListener(menu, m => m.LoadLevelButtons());
        menu.RateGameMM = Wire("RateGameMM", mm, menu, m => m.OpenGameURL("https://example.com/rate"));
        menu.MoreAppsMM = Wire("MoreAppsMM", mm, menu, m => m.OpenGameURL("https://example.com/more-apps"));
        menu.CrossPromoMM = Wire("CrossPromoMM", mm, menu, m => m.OpenGameURL("https://example.com/cross-promo"));
        menu.YoutubeMM = Wire("YoutubeMM", mm, menu, m => m.OpenGameURL("https://example.com/videos"));
        menu.MissionsModeMM = Wire("MissionsModeMM", mm, menu, m => m.MissionsMode());
        menu.FreePlayModeMM = Wire("FreePlayModeMM", mm, menu, m => m.FreeMode());
        menu.MultiplayerModeMM = Wire("MultiplayerModeMM", mm, menu, m => m.MultiplayerMode());
        // Options opens by activating its popup directly, with no MenuManager call.
        Wire("OptionsMM", mm, options, g => g.SetActive(true));
        Wire("QuitMM", mm, menu, m => m.btnQuit());

        GameObject panel = menu.panelLevels = Make("panelLevels", levels.transform);
        // (960, 540) is the centre of the 1920 × 1080 screen that the engine reports.
        panel.transform.localPosition = new Vector3(960f, 540f, 0f);
        menu.panelLevel = panel.AddComponent<GridLayoutGroup>();
        menu.panelLevelSwipe = panel.AddComponent<SwipePanelLevel>();
        // A single button, btnLevel1, is the template the menu keeps in levelButton. LevelButton's
        // Awake adds its click listener in code, so each copy calls btnLevel with its own
        // levelNumber.
        GameObject template = menu.levelButton = Make("btnLevel1", panel.transform);
        template.AddComponent<Button>();
        LevelButton level = template.AddComponent<LevelButton>();
        level.levelNumber = 1;
        level.textLevelNumber = Label("textLevelNumber", template.transform, "1");
        level.lockImage = Add<Image>("lockImage", template.transform).gameObject;
        // Three star objects match SetStars counts from 0 to 3.
        level.stars = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            level.stars[i] = Add<Image>("star" + (i + 1), template.transform).gameObject;
        }
        // Back runs two persistent calls: the levels popup hides, then the main menu shows.
        Wire("LevelsBackMM", levels.transform, levels, g => g.SetActive(false)).onClick.AddPersistentListener(main, g => g.SetActive(true));

        menu.controlTypeImage = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // A fresh n on each pass is needed because the lambdas would otherwise all share i
            // and, after the loop, each would call SetControlType(3).
            int n = i;
            menu.controlTypeImage[i] = Wire("ControlType" + i, options.transform, menu, m => m.SetControlType(n)).gameObject.AddComponent<Image>();
        }
        menu.soundEnabled = new Sprite { name = "SoundOn" };
        menu.soundDisabled = new Sprite { name = "SoundOff" };
        menu.imageSoundButton = Wire("SoundButton", options.transform, menu, m => m.btnSoundOnOff()).gameObject.AddComponent<Image>();
        // The sound button starts on the SoundOn sprite, and the slider starts at 1.
        menu.imageSoundButton.sprite = menu.soundEnabled;
        menu.soundSlider = Add<Slider>("SoundSlider", options.transform);
        menu.soundSlider.value = 1f;
        Wire("OptionsBackMM", options.transform, options, g => g.SetActive(false));

        // Both loading texts start hidden.
        menu.textLoading = Label("textLoading", canvas, "Loading...", false).gameObject;
        menu.textLoadingLevel = Label("textLoadingLevel", canvas, "Loading level...", false).gameObject;
        menu.textScores = Label("textScores", canvas);
        menu.textCrystals = Label("textCrystals", canvas);
        BalancerButton balancer = Add<BalancerButton>("BalancerButton", canvas);
        // BalancerButton's button is wired to its own UpdateBalancer as a persistent call.
        balancer.gameObject.AddComponent<Button>().onClick.AddPersistentListener(balancer, b => b.UpdateBalancer());
        Add<SimpleSwipe>("SimpleSwipe", null);
    }

    public static void BuildGame()
    {
        // Ground and Wall sit on layer 8; Water sits on layer 4 and carries WaterKillPlayer.
        Box("Ground", new Vector3(0f, -0.5f, 0f), new Vector3(100f, 1f, 100f), 8);
        Box("Wall", new Vector3(0f, 5f, 6f), new Vector3(10f, 10f, 1f), 8);
        Box("Water", new Vector3(30f, -0.5f, 0f), new Vector3(10f, 2f, 10f), 4).AddComponent<WaterKillPlayer>();

        GameObject body = Make("Player", null);
        body.AddComponent<Rigidbody>();
        body.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
        Player player = body.AddComponent<Player>();
        player.size = 1f;
        player.side = Animal.Side.Ally;
        WallMoveAbility wallMove = body.AddComponent<WallMoveAbility>();
        // 1 << 8 = 256 is a mask holding only layer 8, so both raycast masks see Ground and Wall
        // but not Water on layer 4.
        wallMove.raycastMask = wallMove.raycastLandingMask = 1 << 8;
        body.AddComponent<Health>();
        body.AddComponent<Endurance>();
        NameAbility nameAbility = body.AddComponent<NameAbility>();
        CustomizeAbillity customize = body.AddComponent<CustomizeAbillity>();
        RiseAbillity rise = body.AddComponent<RiseAbillity>();
        // Entry i costs 100·i for skins and 150·i for rises, giving 0, 100, 200 and 0, 150, 300.
        // Only entry 0 starts bought, and each item is a child of the player. CustomAbillity's
        // Awake reads these arrays and PlayerPrefs, which works because Awake waits until the
        // build is over.
        customize.customizable = new Customizable[3];
        rise.riseizable = new Riseizable[3];
        for (int i = 0; i < 3; i++)
        {
            customize.customizable[i] = new Customizable { price = 100 * i, bought = i == 0, item = Make("Skin" + i, body.transform) };
            rise.riseizable[i] = new Riseizable { price = 150 * i, bought = i == 0, item = Make("Rise" + i, body.transform) };
        }

        Transform canvas = Make("Canvas", null).transform;
        wallMove.buttonFall = Wire("FallOffButton", canvas, wallMove, w => w.FallOff()).gameObject;
        // The fall-off button starts hidden.
        wallMove.buttonFall.SetActive(false);
        InputField field = Add<InputField>("NameField", canvas);
        // One Text serves as both the field's text component and NameAbility's input.
        field.textComponent = nameAbility.input = field.gameObject.AddComponent<Text>();
        field.onValueChanged.AddPersistentListener(nameAbility, a => a.OnChange());
        nameAbility.confirmation = Wire("ConfirmNameButton", canvas, nameAbility, a => a.NameFieldUpdate());
        // The wrong-input window starts hidden, and its close button hides it again.
        nameAbility.wrongInputWindow = Make("WrongInputWindow", canvas, false);
        nameAbility.wrongInputMessage = Label("wrongInputMessage", nameAbility.wrongInputWindow.transform);
        Wire("CloseWrongInputButton", nameAbility.wrongInputWindow.transform, nameAbility.wrongInputWindow, g => g.SetActive(false));

        GhostAlly ghost = Add<GhostAlly>("GhostAlly", null);
        // The ghost starts at (8, 0, −8), away from the player, which stays at the origin.
        ghost.transform.position = new Vector3(8f, 0f, -8f);
        ghost.size = 1f;
        ghost.mustLookOnTarget = true;
        // At speed 3 and the default refreshTime of 0.1, each move step covers 0.3 ×
        // moveDirection.
        ghost.gameObject.AddComponent<MoveAbility>().speed = 3f;
        ghost.gameObject.AddComponent<PathFindAbility>();
        ghost.gameObject.AddComponent<AllyAbility>();
        ghost.gameObject.AddComponent<Health>();

        GameManager manager = Add<GameManager>("GameManager", null);
        // The lose panel starts hidden; GameManager.DieCauseOfWater shows it.
        manager.losePanel = Make("LosePanel", canvas, false);
        Label("LoseText", manager.losePanel.transform, "You drowned");

        GamePointsManager points = Add<GamePointsManager>("GamePointsManager", null);
        // Six spawn points sit at local x = 8i − 20, that is −20, −12, −4, 4, 12 and 20, all at z
        // −20.
        points.bossSpawns = new Transform[6];
        for (int i = 0; i < 6; i++)
        {
            points.bossSpawns[i] = Make("BossSpawn" + i, points.transform).transform;
            points.bossSpawns[i].localPosition = new Vector3(8f * i - 20f, 0f, -20f);
        }
        GamePrefabs prefabs = Add<GamePrefabs>("GamePrefabs", null);
        // Boss templates are prefabs: they stay outside the scene and get no Awake or Update until
        // they are instantiated. Boss i gets 100·(i+1) health, so 100 and 200, and the Enemie
        // side, so Health counts its kill for the mission.
        prefabs.bosses = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject boss = prefabs.bosses[i] = Engine.Prefab("Boss" + i);
            Animal animal = boss.AddComponent<Animal>();
            animal.side = Animal.Side.Enemie;
            animal.size = 1f;
            boss.AddComponent<Health>().maxValue = 100f * (i + 1);
            boss.AddComponent<BoxCollider>().center = new Vector3(0f, 0.5f, 0f);
            boss.AddComponent<Rigidbody>();
        }
        Transform coinPoints = Make("CoinPoints", null).transform;
        for (int i = 0; i < 3; i++)
        {
            // Coin points sit at x = 4, 8 and 12, with y 0.5 and z −4, under CoinPoints.
            Make("CoinPoint" + i, coinPoints).transform.localPosition = new Vector3(4f * i + 4f, 0.5f, -4f);
        }
        // Coins use one coin prefab, the tag Coin and these points.
        GamePrefabs.GameItem coins = new GamePrefabs.GameItem { name = "Coins", tag = "Coin", items = new[] { Engine.Prefab("Coin") }, pointsContainer = coinPoints };
        prefabs.items = new[] { coins };

        MissionManager missions = Add<MissionManager>("MissionManager", null);
        missions.missionName = Label("MissionName", canvas);
        missions.pauseMissionName = Label("PauseMissionName", canvas);
        missions.anountKilledText = Label("KilledText", canvas);
        missions.arrow = Make("MissionArrow", null);
        missions.availableTasks = new[] { TaskType.None, TaskType.Kill };
        missions.allMission = new Mission[3];
        for (int i = 0; i < 3; i++)
        {
            Mission mission = missions.allMission[i] = Add<Mission>("Mission" + i, missions.transform);
            // Only the first mission has generate set. Each mission gets its own list of two kill
            // tasks, needing 1 and then 2.
            mission.generate = i == 0;
            mission.tasks = new List<Task> { new Task(TaskType.Kill, 1), new Task(TaskType.Kill, 2) };
        }

        SkinsShop skins = Add<SkinsShop>("SkinsShop", canvas);
        string[] coats = { "Grey", "Black", "White" };
        skins.skins = new SkinsShop.Skin[3];
        for (int i = 0; i < 3; i++)
        {
            skins.skins[i] = new SkinsShop.Skin { sprite = new RenderTexture { name = "Skin" + i }, name = coats[i] + " wolf", description = coats[i] + " coat" };
        }
        // The skin card is the template, placed under a SkinCards holder inside the shop.
        SkinShopItem card = skins.templateSkin = Add<SkinShopItem>("SkinCard", Make("SkinCards", skins.transform).transform);
        // Labels returns the price, state, name and description texts in that order, matching the
        // four fields below.
        Text[] texts = Labels(card.transform, "Skin");
        card.priceText = texts[0];
        card.stateText = texts[1];
        card.skinName = texts[2];
        card.descriptionText = texts[3];
        card.skinImage = Add<RawImage>("SkinImage", card.transform);
        card.selectedOutline = card.gameObject.AddComponent<Outline>();
        card.shop = skins;
        // The card holds the same Customizable object as the player's first skin entry, not a
        // copy.
        card.customizable = customize.customizable[0];
        card.gameObject.AddComponent<Button>().onClick.AddPersistentListener(card, c => c.Select());
        skins.pushSelectedSkinImages = new[] { Add<RawImage>("SkinPreviewImage0", canvas), Add<RawImage>("SkinPreviewImage1", canvas) };

        RiseShop riseShop = Add<RiseShop>("RiseShop", canvas);
        string[] ranks = { "Cub", "Hunter", "Leader" };
        riseShop.skinsRise = new RiseShop.Rise[3];
        riseShop.skinsItems = new RiseShopItem[3];
        for (int i = 0; i < 3; i++)
        {
            riseShop.skinsRise[i] = new RiseShop.Rise { sprite = new Sprite { name = "Rise" + i }, name = ranks[i], description = "Rise " + (i + 1) };
            // One rise card is built for each rise rather than cloned, and the first also serves
            // as templateSkin.
            RiseShopItem item = riseShop.skinsItems[i] = Add<RiseShopItem>("RiseCard" + i, riseShop.transform);
            texts = Labels(item.transform, "RiseCard" + i);
            item.priceText = texts[0];
            item.stateText = texts[1];
            item.skinName = texts[2];
            item.descriptionText = texts[3];
            item.skinImage = Add<Image>("RiseCard" + i + "Image", item.transform);
            item.selectedOutline = item.gameObject.AddComponent<Outline>();
            item.shop = riseShop;
        }
        riseShop.templateSkin = riseShop.skinsItems[0];
        riseShop.ButtonWithText = Wire("BuyRiseButton", riseShop.transform, riseShop, s => s.BuyRise()).gameObject;
        riseShop.ButtonWithText.AddComponent<Text>();
        riseShop.ResetButton = Wire("ResetRiseButton", riseShop.transform, riseShop, s => s.ResetSide()).gameObject;
        // The reset button and reset panel both start hidden.
        riseShop.ResetButton.SetActive(false);
        riseShop.ResetPanel = Make("ResetRisePanel", riseShop.transform, false);
        Label("ResetRiseText", riseShop.ResetPanel.transform, "Every rise is yours. Start over?");

        UpgradableAbility upgrade = Add<UpgradableAbility>("HealthUpgrade", canvas);
        upgrade.abilityTypeName = "Health";
        upgrade.bar = Add<Bar>("HealthBar", upgrade.transform);
        upgrade.priceText = Label("HealthPrice", upgrade.transform, "100");
        // There are three upgrade prices, and the price label starts at the first, 100.
        upgrade.levelsPrices = new[] { 100, 200, 400 };
        // Tap listeners look up AdsControl.Instance on each click, not while the scene is built.
        upgrade.buyButton = Tap("UpgradeButton", upgrade.transform, () => AdsControl.Instance.CountUpgrades());
        Tap("PauseButton", canvas, () => AdsControl.Instance.CountPauses());
        Tap("MapButton", canvas, () => AdsControl.Instance.CountMaps());
        Wire("RestartButton", canvas, missions, m => m.Restart());
        Wire("ResetMissionButton", canvas, missions, m => m.Reset());
        Add<SpinSkinModel>("SkinPreviewModel", null);
        Add<SimpleSwipe>("SimpleSwipe", null);
        // The camera is added last, with its audio listener on the same object.
        Add<Camera>("MainCamera", null).gameObject.AddComponent<AudioListener>();
    }

    private static GameObject Make(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Passing false keeps local values, so a new child sits at its parent's origin. The
        // SetActive that follows cannot run Awake while a scene is being built.
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    private static Text Label(string name, Transform parent, string text = "", bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// A shop card's price, state, name and description texts.
    /// </summary>
    private static Text[] Labels(Transform card, string prefix)
    {
        return new[] { Label(prefix + "Price", card), Label(prefix + "State", card), Label(prefix + "Name", card), Label(prefix + "Description", card) };
    }

    private static GameObject Box(string name, Vector3 position, Vector3 size, int layer)
    {
        // The box is a root, so its position is in world space. The size goes to the collider, and
        // the object's scale stays 1.
        GameObject go = Make(name, null);
        go.transform.position = position;
        go.layer = layer;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    /// <summary>
    /// A button wired in the inspector: a persistent call, which a clone keeps.
    /// </summary>
    private static Button Wire<T>(string name, Transform parent, T target, System.Action<T> call) where T : Object
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddPersistentListener(target, call);
        return button;
    }

    /// <summary>
    /// A button whose target is made at run time (AdsControl.Instance).
    /// </summary>
    private static GameObject Tap(string name, Transform parent, UnityAction call)
    {
        Button button = Add<Button>(name, parent);
        button.onClick.AddListener(call);
        return button.gameObject;
    }
}
