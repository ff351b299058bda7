// The host's part of the two scenes: the GameObjects that src/'s scripts use, with their fields set as
// the engine's scene loader would. Art is blank placeholders; prefabs sit under the inactive
// "Prefabs" root, out of play.
using System.Reflection;
using Common.Behaviours;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Host registers Loading and Game as the builders of scenes "Loading" and "2"; the object names
/// given here are the ones Host's click, touch and gesture commands look up, so renaming one breaks
/// those commands.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The loading scene: LoadScene loads scene "2" and fills the progress bar meanwhile.
    /// </summary>
    public static void Loading()
    {
        var camera = Make("Main Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        var loader = Make("LoadScene", null).AddComponent<LoadScene>();
        // Set reaches the field by reflection, so it may be private on LoadScene.
        Set(loader, "progressBar", Make("ProgressBar", null).AddComponent<Slider>());
        var screen = Make("LoadingScreen", null);
        // The renderer starts on the landscape sprite; DeviceOrientForMainScreen is handed both
        // sprites and the wheel made under the screen.
        screen.AddComponent<SpriteRenderer>().sprite = Asset<Sprite>("LoadingLandscape");
        var orient = screen.AddComponent<DeviceOrientForMainScreen>();
        orient.LoadingWheel = Make("LoadingWheel", screen);
        orient.LandScapeSprite = Asset<Sprite>("LoadingLandscape");
        orient.PortraitSprite = Asset<Sprite>("LoadingPortrait");
    }

    /// <summary>
    /// Scene "2", the game.
    /// </summary>
    public static void Game()
    {
        // Made first so the templates below can be parented to it as they are built.
        var prefabs = Make("Prefabs", null);
        prefabs.SetActive(false);

        var camera = Make("Main Camera", null, new Vector3(214.6f, -200f, 16.18f));
        camera.tag = "MainCamera";
        // The Camera components are kept in locals because CameraMovement and DeviceOrient take
        // them in arrays.
        var mainCamera = camera.AddComponent<Camera>();
        var guiCamera = Make("GUICamera", null).AddComponent<Camera>();
        var characterCamera = Make("CharacterCamera", null).AddComponent<Camera>();

        // The player: PlayerParent > PlayerComponent > Player > PlayerMother > PlayerSphere > model.
        var playerParent = Make("PlayerParent", null, new Vector3(182.5634f, -256.2253f, 80.89f));
        // Make sets localPosition after parenting, so each position is relative to its parent and
        // moving PlayerParent moves the whole chain.
        var playerComponent = Make("PlayerComponent", playerParent, new Vector3(-0.1310329f, 3.868204f, -23.72272f));
        var playerObject = Make("Player", playerComponent, new Vector3(-0.1428415f, -6.65f, -0.9902474f));
        // Host's touch and leave commands find this object through its Player component, not the
        // tag, and need this BoxCollider for any contact.
        playerObject.tag = "Player";
        playerObject.AddComponent<Animator>();
        playerObject.AddComponent<BoxCollider>();
        var player = playerObject.AddComponent<Player>();
        var playerMother = Make("PlayerMother", playerObject);
        var playerSphere = Make("PlayerSphere", playerMother);
        var shadow = Make("Shadow", playerComponent);
        // WaterSplash and GasLeak start inactive, and the same two objects go to Player,
        // FirstTouch and GameManager, so a change made through one is seen by the others.
        var waterSplash = Inactive(Make("WaterSplash", playerComponent));
        var gasLeak = Inactive(Make("GasLeak", playerComponent));
        player.WaterSplash = waterSplash;
        player.Shadow = shadow;
        player.GasLeak = gasLeak;
        player.PlayerMother = playerMother;

        // The eagle starts inactive with the rocket one unit below it; GameManager is handed the
        // rocket itself further down.
        var eagle = Inactive(Make("Eagle", null, new Vector3(182.3f, -229f, 110f)));
        var rocket = Make("Rocket", eagle, new Vector3(0, -1, 0));
        rocket.AddComponent<Missile>();
        var groundExplosion = Inactive(Make("GroundExplosion", null));
        var greyScreen = Make("GreyScreen", null);
        greyScreen.AddComponent<Animator>();
        // GUITexture and GUIText positions are screen fractions from 0 to 1, so (0.5, 0.8) is
        // centred four fifths up and the score at (0.05, 0.95) sits near the top left.
        var logo = Make("CrossyBelrenix", null, new Vector3(0.5f, 0.8f, 0));
        logo.AddComponent<GUITexture>();
        var topScore = Make("TopScore", null, new Vector3(0.5f, 0.9f, 0));
        topScore.AddComponent<GUITexture>();
        var score = Make("Score", null, new Vector3(0.05f, 0.95f, 0));
        var scoreText = score.AddComponent<GUIText>();
        // Non-empty from the start, so Host's PrintTexts lists the score before any step;
        // ScoreManager.ShowScore rewrites it through GameManager's CurrentScore, set below.
        scoreText.text = "0";
        scoreText.fontSize = 20;
        score.AddComponent<GUITextReSizing>();
        var straight = Make("ObjectsToMoveStraightOnlyWidPlayer", null, new Vector3(182.5634f, -256.2253f, 187.4809f));
        // The edge trees that follow the player, one on each side of the play area.
        Blocker(Make("TreeLeft", straight, new Vector3(-25, 0, 0)));
        Blocker(Make("TreeRight", straight, new Vector3(25, 0, 0)));

        // Added after the player and explosion exist, since its fields point at them; BothCameras
        // holds the main and GUI cameras only.
        var cameraMovement = camera.AddComponent<CameraMovement>();
        cameraMovement.Player = playerObject;
        cameraMovement.BothCameras = new[] { mainCamera, guiCamera };
        cameraMovement.GroundExplosion = groundExplosion;

        // Host's tap and swipe send their mouse messages to the object named Touch only while it
        // is active, so gestures do nothing until it is switched on.
        var touch = Inactive(Make("Touch", null));
        touch.AddComponent<GUITexture>();
        var firstTouch = touch.AddComponent<FirstTouch>();
        firstTouch.Hand = Make("Hand", touch);
        firstTouch.CrossyPalash = logo;
        firstTouch.TopScore = topScore;
        firstTouch.GasLeak = gasLeak;
        firstTouch.Splash = waterSplash;
        firstTouch.Sphere = playerSphere;
        touch.AddComponent<TouchArea>();

        // One object carries the audio source and the three managers; ScoreManager and
        // PrizeAndCoinManager set their static instance in Awake.
        var managers = Make("Managers", null);
        managers.AddComponent<AudioSource>();
        var sounds = managers.AddComponent<SoundManager>();
        // Each clip is a fresh object from Asset with only its name set.
        sounds.MissileSound = Asset<AudioClip>("missile");
        sounds.FlirtSound = Asset<AudioClip>("flirt");
        sounds.WaterSplashSound = Asset<AudioClip>("water_splash");
        sounds.SqueezeSound = Asset<AudioClip>("squeeze");
        sounds.CoinSound = Asset<AudioClip>("coin");
        sounds.WaterLogSound = Asset<AudioClip>("water_log");
        managers.AddComponent<ScoreManager>();
        managers.AddComponent<PrizeAndCoinManager>();

        // The world strips.
        var coinAnimation = Inactive(Make("CoinCollectionAnim", null, new Vector3(0.5f, 0.5f, 0)));
        coinAnimation.AddComponent<GUITexture>();
        // Each strip template is inactive itself as well as sitting under the inactive Prefabs
        // root.
        var grass = Inactive(Make("Grass", prefabs));
        foreach (var name in new[] { "TreeFront", "TreeBack", "TreeLeft", "TreeRight" })
            Blocker(Make(name, grass));
        // Blocker returns its object, so the coin is tagged, given a collider and extended with
        // CoinCollector in one chain.
        var coin = Blocker(Make("Coin", grass, new Vector3(5, 0, 0)));
        var coinCollector = coin.AddComponent<CoinCollector>();
        coinCollector.CoinMesh = Make("CoinMesh", coin);
        coinCollector.CoinCollectionAnim = coinAnimation;
        var decor = Make("Decor", grass);
        // Bush and Rock are both children of Decor and the two entries of its Environments array.
        decor.AddComponent<my.Environment>().Environments = new[] { Make("Bush", decor, new Vector3(0, -100, 0)), Make("Rock", decor, new Vector3(0, -100, 0)) };

        var road = Inactive(Make("Road", prefabs));
        var car = Make("Car", road, new Vector3(-20, 0, 0));
        Make("SideCollider", car).AddComponent<BoxCollider>();
        // GetChild counts children in the order they were made, so index 0 is SideCollider and 1
        // MidCollider; adding a child to the car before them would tag the wrong objects.
        car.transform.GetChild(0).tag = "SideCollider";
        Make("MidCollider", car).AddComponent<BoxCollider>();
        car.transform.GetChild(1).tag = "MidCollider";
        var front = Make("Front", car);
        front.AddComponent<BoxCollider>();
        front.AddComponent<CarCollisionFrontDetection>();
        var body = Make("Body", car);
        body.AddComponent<Renderer>();
        body.AddComponent<ApplyMaterialsToRenderer>().materials = new[] { Asset<Material>("CarPaint") };

        var rail = Inactive(Make("Rail", prefabs));
        var train = Make("Train", rail, new Vector3(-60, 0, 0));
        train.AddComponent<BoxCollider>();
        Make("train_tank", train).AddComponent<AudioSource>();
        Blocker(Make("Train Traffic Lights", rail, new Vector3(3, 0, 0)));

        var river = Inactive(Make("River", prefabs));
        // Water sits one level down, under Waters36, and every boat below is its child.
        var water = Make("Water", Make("Waters36", river));
        water.AddComponent<BoxCollider>();
        // Boat gives each one a trigger collider and the given script at its x offset;
        // InitialBoatOppo reuses WaterBoatOppo, so two objects carry that type.
        Boat<WaterBoat>("Boat", water, -2);
        Boat<WaterBoatOppo>("BoatOppo", water, 10);
        Boat<WaterBoatFixed>("FixedBoat", water, 0);
        Boat<WaterBoatInitial>("InitialBoat", water, -30);
        Boat<WaterCube>("WaterCube", water, 20);
        Boat<WaterCube1>("WaterCube1", water, -20);
        Boat<WaterBoatOppo>("InitialBoatOppo", water, 30);

        var environment = Make("MainEnvironment", null).AddComponent<MainEnvironment>();
        // FixEnvironments pairs with FixPosition by index: grass, road, rail and river at z -234,
        // -228, -222 and -216, six apart.
        environment.FixEnvironments = new[] { grass, road, rail, river };
        // Each strip's own collider, which the ObjectPooling trigger meets as the world loops.
        foreach (var strip in environment.FixEnvironments)
            strip.AddComponent<BoxCollider>().isTrigger = true;
        environment.FixPosition = new[] { new Vector3(0, 0, -234), new Vector3(0, 0, -228), new Vector3(0, 0, -222), new Vector3(0, 0, -216) };
        // road appears twice in the first part and river twice in the third, each time the same
        // object.
        Set(environment, "parts", new[] { Part(grass, road, road), Part(rail, grass), Part(river, river) });
        Set(environment, "restParts", new[] { Part(grass), Part(grass, grass) });
        var pooling = Make("ObjectPooling", null);
        // With both colliders triggers, Host's contact command sends trigger messages, not
        // collision ones, between this and a strip.
        pooling.AddComponent<BoxCollider>().isTrigger = true;
        pooling.AddComponent<ObjectPooling>();

        // GameManager takes the player chain, touch object and effects wired above, so it is built
        // after them.
        var gameManager = Make("GameManager", null).AddComponent<GameManager>();
        gameManager.Player = playerObject;
        gameManager.PlayerParent = playerParent;
        gameManager.PlayerComponent = playerComponent;
        gameManager.PlayerMother = playerMother;
        gameManager.TouchGUI = touch;
        gameManager.CurrentScore = scoreText;
        gameManager.Eagle = eagle;
        gameManager.Shadow = shadow;
        gameManager.ObjectsToMoveStraightOnlyWidPlayer = straight;
        gameManager.GroundExplosion = groundExplosion;
        // Env's first random strip lies four lanes ahead of the player, whose lane the fixed grass holds.
        gameManager.PositionToInstantiate = new Vector3(182.5634f, -262f, 289.89f);
        gameManager.Scale = Vector3.one;
        gameManager.GreyScreen = greyScreen;
        gameManager.GasLeak = gasLeak;
        gameManager.CrossyBelrenix = logo;
        gameManager.Rocket = rocket;
        gameManager.WaterSplash = waterSplash;
        gameManager.GUICamera = guiCamera;

        // Characters: blank models that the select screen and CharacterStart copy.
        var characterStart = Make("CharacterStart", null).AddComponent<CharacterStart>();
        characterStart.StreetMan = Model("StreetMan", prefabs);
        characterStart.Punk = Model("Punk", prefabs);
        characterStart.Roady = Model("Roady", prefabs);
        characterStart.PlayerSphere = playerSphere;
        characterStart.Char = Model("StreetMan", playerSphere);
        characterStart.Scale = Vector3.one;

        // The menu: title, then menu panel or tutorial; GameManager opens the menu canvas after a death.
        var titleCanvas = Make("TitleCanvas", null).AddComponent<Canvas>();
        var menuCanvas = Make("MenuCanvas", null).AddComponent<Canvas>();
        menuCanvas.gameObject.SetActive(false);
        gameManager.GUIWindow = menuCanvas.gameObject;
        var menuPanel = Make("MenuPanel", menuCanvas.gameObject);
        var tutorial = Inactive(Make("Tutorial", menuCanvas.gameObject));
        Label(Make("TutorialText", tutorial), "Tap to step forward, swipe to turn or step back");
        var gameScoreCanvas = Make("GameScoreCanvas", null).AddComponent<Canvas>();
        var menu = Make("MenuCanvasController", null).AddComponent<MenuCanvasController>();
        var audio = Make("AudioController", null).AddComponent<AudioController>();
        var select = Make("CharacterSelect", null).AddComponent<CharacterSellectController>();
        // Three buttons are labelled Play; only the names TitlePlay, MenuPlay and TutorialPlay
        // tell them apart for Host's click.
        Button(titleCanvas.gameObject, "TitlePlay", "Play", menu.PlayButton);
        // Both sound buttons are named Sound and have empty labels, so Host's click reaches them
        // only by that shared name and keeps whichever it finds last.
        var sound = Button(titleCanvas.gameObject, "Sound", "");
        // Listeners run in the order given: StartGame, then ShutdownTrains.
        Button(menuPanel, "MenuPlay", "Play", menu.StartGame, audio.ShutdownTrains);
        Button(tutorial, "TutorialPlay", "Play", menu.StartGame, audio.ShutdownTrains);
        Button(menuPanel, "Characters", "Characters", select.EnableSellect);
        var otherGames = Button(menuPanel, "OtherGames", "More games", menu.SOG);
        // Set needs each name exactly as MenuCanvasController declares it; a name GetField cannot
        // find makes Set throw.
        Set(menu, "Touch", touch);
        Set(menu, "GameScoreCanvas", gameScoreCanvas);
        Set(menu, "recordText", Label(Make("Record", menuPanel), ""));
        Set(menu, "scoreText", Label(Make("BestScore", menuPanel), ""));
        Set(menu, "characterCamera", characterCamera);
        Set(menu, "menuCanvas", menuCanvas);
        Set(menu, "titleCanvas", titleCanvas);
        Set(menu, "menuPanel", menuPanel);
        Set(menu, "SOGButton", otherGames.gameObject);
        Set(menu, "TutorialCanvas", tutorial);

        Set(audio, "muteSprite", Asset<Sprite>("SoundOn"));
        Set(audio, "workingSprite", Asset<Sprite>("SoundOff"));
        var menuSound = Button(menuPanel, "Sound", "");
        // Parallel arrays: index 0 is the title's sound button and 1 the menu's, for button, image
        // and label alike.
        Set(audio, "audioButtons", new[] { sound, menuSound });
        Set(audio, "audioButtonsImage", new[] { sound.GetComponent<Image>(), menuSound.GetComponent<Image>() });
        // The Text found is the child label that Button made; true lets the search include
        // inactive children.
        Set(audio, "audioButtonsText", new[] { sound.GetComponentsInChildren<Text>(true)[0], menuSound.GetComponentsInChildren<Text>(true)[0] });

        var selectCanvas = Inactive(Make("SelectCanvas", null));
        selectCanvas.AddComponent<Canvas>();
        var stage = Inactive(Make("SelectStage", null));
        var selectButton = Button(selectCanvas, "Select", "");
        // The names keep the script's own spellings, as Set matches them letter for letter.
        Set(select, "sellectCanvas", selectCanvas);
        Set(select, "sellectGameObject", stage);
        Set(select, "currentCharacterGameObject", Make("MenuCharacter", null));
        Set(select, "buttonCharacterGameObject", Make("ButtonCharacter", null));
        // Character wraps the templates under Prefabs and takes their object names.
        Set(select, "characters", new[] { Character(characterStart.StreetMan), Character(characterStart.Punk), Character(characterStart.Roady) });
        Set(select, "nameText", Label(Make("Name", selectCanvas), ""));
        Set(select, "unlockedText", Label(Make("Unlocked", selectCanvas), ""));
        Set(select, "charactersParent", Make("CharactersRow", stage).transform);
        Set(select, "selsectButton", selectButton);
        Set(select, "selsectButtonImage", selectButton.GetComponent<Image>());
        Set(select, "selsectButtonText", selectButton.GetComponentsInChildren<Text>(true)[0]);
        Set(select, "playSprite", Asset<Sprite>("Play"));
        Set(select, "watchAdSprite", Asset<Sprite>("WatchAd"));
        Set(select, "characterCamera", characterCamera);

        // The older character screen, whose GUI button unlocks Roady for coins.
        var characterScreen = Make("CharacterScreen", null);
        var characterTouch = Make("CharacterTouch", characterScreen);
        // A separate Character object around the same Roady template that the select screen lists
        // third.
        characterTouch.AddComponent<TouchForCharacterSelectionScreen>().character = Character(characterStart.Roady);
        var buyButton = Make("BuyButton", characterScreen, new Vector3(0.5f, 0.2f, 0));
        buyButton.AddComponent<GUITexture>();
        var buy = buyButton.AddComponent<PlayButtonCharacterSelect>();
        buy.WaitingTime = 0.1f;
        // An empty array rather than null; the screen to disable is the character screen itself.
        buy.ObjectsToEnable = new GameObject[0];
        buy.ObjectsToDisable = new[] { characterScreen };
        // A single coin of the TotalCoins that PrizeAndCoinManager raises by one per
        // CoinBoxCollected.
        buy.CoinNeeded = 1;
        buy.TouchCharacterGUI = characterTouch;
        buy.PlayButtonTexture = buyButton;
        buy.flag = false;

        var gui = Make("GUIManager", null).AddComponent<GUIManager>();
        // Top, middle and bottom GUI in that order, all starting inactive.
        gui.TopMidBottomGUI = new[] { Inactive(Make("TopGUI", null)), Inactive(Make("MidGUI", null)), Inactive(Make("BottomGUI", null)) };
        gui.PhotoFrame = Inactive(Make("PhotoFrame", null));

        var orient = Make("DeviceOrient", null).AddComponent<DeviceOrient>();
        // topScore is listed both here and in ObjToFixZ.
        orient.AllGuiTextures = new[] { logo, topScore, buyButton };
        orient.Cameras = new[] { mainCamera, guiCamera, characterCamera };
        orient.AllGuiTexts = new[] { scoreText };
        orient.CharacterScreen = characterScreen;
        orient.ObjToFixZ = new[] { topScore };

        // Effects that clean themselves up.
        Make("Smoke", null).AddComponent<DestroyAfter>().delay = 2f;
        var debris = Make("Debris", null).AddComponent<DestroyObjectAfterCertainTime>();
        debris.WaitingTime = 3f;
        debris.ObjectsToDestroy = new[] { Make("Piece1", debris.gameObject), Make("Piece2", debris.gameObject) };
        // Two separate objects share the name FallingCoin, each with its own CoinSelfDestruct.
        Make("FallingCoin", null).AddComponent<CoinSelfDestruct>();
        Make("FallingCoin", null).AddComponent<CoinSelfDestruct>();
        var ground = Make("Ground", null);
        ground.AddComponent<Renderer>();
        ground.AddComponent<ApplyMaterialsToRenderer>().materials = new[] { Asset<Material>("Grass") };
    }

    /// <summary>
    /// Parents first, then sets localPosition, so the position is relative to the parent, or the
    /// world for roots; left out, the object lands on the parent's origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent, Vector3 position = default(Vector3))
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.transform.localPosition = position;
        return go;
    }

    /// <summary>
    /// Returns its argument so it can wrap a Make call inline.
    /// </summary>
    static GameObject Inactive(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Tag and box collider in one call, returning the object for chaining.
    /// </summary>
    static GameObject Blocker(GameObject go)
    {
        go.tag = "DontCollideWithPlayer";
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// The type argument picks the boat script; the collider is always a trigger.
    /// </summary>
    static void Boat<T>(string name, GameObject water, float x) where T : Component
    {
        var boat = Make(name, water, new Vector3(x, 0, 0));
        boat.AddComponent<BoxCollider>().isTrigger = true;
        boat.AddComponent<T>();
    }

    /// <summary>
    /// A template with one Body child carrying a Renderer.
    /// </summary>
    static GameObject Model(string name, GameObject parent)
    {
        var model = Make(name, parent);
        Make("Body", model).AddComponent<Renderer>();
        return model;
    }

    /// <summary>
    /// params lets a part list its strips inline, repeats included.
    /// </summary>
    static EnvironmentPart Part(params GameObject[] parts)
    {
        return new EnvironmentPart { Parts = parts };
    }

    static Character Character(GameObject model)
    {
        return new Character { character = model, Name = model.name };
    }

    /// <summary>
    /// Object here is UnityEngine.Object, as System is not imported; the new asset has nothing set
    /// but its name.
    /// </summary>
    static T Asset<T>(string name) where T : Object, new()
    {
        return new T { name = name };
    }

    static Text Label(GameObject go, string text)
    {
        var label = go.AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Adds Image, Button and a child label named name + "Label"; listeners are added in argument
    /// order, and with none the button does nothing when clicked.
    /// </summary>
    static Button Button(GameObject parent, string name, string label, params UnityAction[] onClick)
    {
        var go = Make(name, parent);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        Label(Make(name + "Label", go), label);
        foreach (var call in onClick)
            button.onClick.AddListener(call);
        return button;
    }

    /// <summary>
    /// Reaches public and private instance fields; GetField gives null for a wrong name, so
    /// SetValue then throws, and a value of the wrong type throws too.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }
}
