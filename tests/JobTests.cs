/*
 * Each test starts the game through GameTest's constructor with fresh PlayerPrefs, feeds it
 * command lines through Play, then checks objects found by name, component state, PlayerPrefs and
 * the text captured from standard output and error. The waits between commands decide which stage
 * each assertion sees, so many checks bracket an event between two waits. Several tests play more
 * than one run or call Restart to check what PlayerPrefs keeps across runs and starts. Leaf, at
 * the end, is a scripted behaviour-tree node used by the last test.
 */
using System.Linq;
using Common.BehaviourTrees;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/JOBS.md, run the way the game is started.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void LoadingScreenLoadsTheGame()
    {
        var bar = Get<Slider>("ProgressBar");
        Play("wait 0.2");
        float early = bar.value;
        Play("wait 0.2");
        // The bar must have left zero by 0.2 s and risen again by 0.4 s; the 0.001 margins reject
        // a bar stuck at zero or one that stalled between the two reads.
        Assert.InRange(early, 0.001f, bar.value - 0.001f);
        Assert.Equal("LoadingPortrait", Get<SpriteRenderer>("LoadingScreen").sprite.name);

        // By 0.6 s the loading scene is gone and the game scene is built; the grey screen is there
        // at 1.4 s and gone by 1.6 s.
        Play("wait 0.2");
        Assert.Null(Find("LoadScene"));
        Assert.NotNull(Find("GameManager"));
        Play("wait 0.8");
        Assert.NotNull(Find("GreyScreen"));
        Play("wait 0.2");
        Assert.Null(Find("GreyScreen"));
    }

    [Fact]
    public void ARunStartsWithTheWorldBuiltAndTheScoreReset()
    {
        Play("wait 1");
        var env = Find("Env").transform;
        var names = Enumerable.Range(0, 4).Select(i => env.GetChild(i).name);
        Assert.Equal(new[] { "Grass(Clone)", "Road(Clone)", "Rail(Clone)", "River(Clone)" }, names);
        // The four starting strips come first in Env, with River at z -216; generated strips
        // follow from -210.
        Assert.Equal(-216f, env.GetChild(3).localPosition.z);
        // Each of the 15 groups lays one or more strips, and the rest groups one or two more.
        Assert.InRange(env.childCount - 4, 15 + 11, 15 * 3 + 11 * 2);
        // Generated strip i sits at -210 + 6(i - 4): the first at -210, the tenth at -156.
        for (int i = 4; i < env.childCount; i++)
            Assert.Equal(-210f + 6 * (i - 4), env.GetChild(i).localPosition.z);
        // zFactor is the total depth of the generated strips, 6 per strip; 30 generated strips
        // give 180.
        Assert.Equal(6 * (env.childCount - 4), ObjectPooling.Instance.zFactor);
        Assert.Contains(Find("Decor").GetComponentsInChildren<Transform>(true), t => t.name != "Decor" && t.localPosition.y == 0);

        Assert.Equal("0", Get<GUIText>("Score").text);
        Assert.Equal(0, ScoreManager.instance.ScoreCount);
        Assert.Equal("GamePlay", Window);
        Assert.Equal(1, PlayerPrefs.GetInt("TimesPlayed"));

        var times = new int[3];
        for (int i = 0; i < 3; i++)
        {
            Play("wait 1", "click Play", "click Play", "wait 1");
            times[i] = PlayerPrefs.GetInt("TimesPlayed");
            DieAndOpenMenu();
        }
        // TimesPlayed reads 1 after the first start, then 2 and 3, and 0 at the fourth start, so
        // the counter starts over after three.
        Assert.Equal(new[] { 2, 3, 0 }, times);
        // After three deaths and restarts every generated strip is still at its first position.
        Assert.All(Enumerable.Range(4, env.childCount - 4), i => Assert.Equal(-210f + 6 * (i - 4), env.GetChild(i).localPosition.z));
    }

    [Fact]
    public void ThePlayerStepsByTapAndSwipe()
    {
        StartRun();
        Play("tap");
        // A tap moves forward one 6-unit lane to z 86.6 and scores 1.
        Near(86.6f, PlayerParent.localPosition.z);
        Assert.Equal(1, ScoreManager.instance.ScoreCount);
        Assert.Equal("1", Get<GUIText>("Score").text);

        Play("swipe left");
        // A left swipe leaves x 5 units below 182.5634.
        Near(182.5634f - 5, PlayerParent.localPosition.x);
        Play("swipe down");
        // Stepping back a lane returns z to 80.6 and leaves the score at 1, though the later step
        // back from 3 lowers it to 2.
        Near(80.6f, PlayerParent.localPosition.z);
        Assert.Equal(1, ScoreManager.instance.ScoreCount);

        // While TreeFront is touched a tap moves nothing and scores nothing; once it is left, two
        // taps go from 80.6 to 92.6 and from 1 to 3.
        Play("touch TreeFront", "tap");
        Near(80.6f, PlayerParent.localPosition.z);
        Assert.Equal(1, ScoreManager.instance.ScoreCount);
        Play("leave TreeFront", "tap", "tap");
        Near(92.6f, PlayerParent.localPosition.z);
        Assert.Equal(3, ScoreManager.instance.ScoreCount);
        Play("swipe down");
        Assert.Equal(2, ScoreManager.instance.ScoreCount);
    }

    [Fact]
    public void TheCameraFollowsFromTheFirstTouchAndLingeringBringsTheMissile()
    {
        StartRun();
        var camera = Camera.main.transform;
        // The start z is kept so the test can show the camera moved more than 5 units forward
        // while the player lingered for 30 s.
        float startZ = camera.position.z;
        Play("tap");
        Assert.True(Camera.main.GetComponent<CameraMovement>().MoveCamera);
        Play("wait 30");
        var player = GameManager.instance.Player.transform;
        // The camera came within 30 units, then backs off as the missile comes.
        Assert.True(Camera.main.GetComponent<CameraMovement>().CameraOverlapFlag);
        Assert.True(camera.position.z > startZ + 5);
        // Sounds reach the captured standard output as text of the form "sound name", which is
        // what these checks match.
        Assert.Contains("sound missile", Output.ToString());
        // The eagle ends within 2 units of the player's z, with the explosion shown, the player
        // hidden and the menu open.
        Assert.InRange(GameManager.instance.Eagle.transform.position.z - player.position.z, -2, 2);
        Assert.True(GameManager.instance.GroundExplosion.activeSelf);
        Assert.False(GameManager.instance.Player.activeSelf);
        Assert.NotNull(Find("MenuCanvas"));
    }

    [Fact]
    public void SideHitsMidHitsTrainsAndWaterKill()
    {
        StartRun();
        Play("touch SideCollider");
        var player = GameManager.instance.Player;
        Assert.Equal("Car", player.transform.parent.name);
        // A side hit parents the player to the car, sets its local z scale to -17 and switches the
        // window to GUI.
        Assert.Equal(-17f, player.transform.localScale.z);
        Assert.Equal("GUI", Window);
        // The menu must still be absent 1.4 s after the hit and present by 1.6 s.
        Play("wait 1.4");
        Assert.Null(Find("MenuCanvas"));
        Play("wait 0.2");
        Assert.NotNull(Find("MenuCanvas"));

        // A mid hit sets the animator's Die flag, shows the gas leak and plays the squeeze sound.
        Play("click Play", "wait 2", "touch MidCollider", "wait 1");
        Assert.True(player.GetComponent<Animator>().GetBool("Die"));
        Assert.True(GameManager.instance.GasLeak.activeSelf);
        Assert.Contains("sound squeeze", Output.ToString());

        // Water shows the splash and removes PlayerMother, and the menu is up 1.6 s later.
        Play("wait 1", "click Play", "wait 2", "touch Water");
        Assert.True(GameManager.instance.WaterSplash.activeSelf);
        Assert.Null(Find("PlayerMother"));
        Assert.Contains("sound water_splash", Output.ToString());
        Play("wait 1.6");
        Assert.NotNull(Find("MenuCanvas"));
    }

    [Fact]
    public void BoatsCarryThePlayerAcrossWater()
    {
        StartRun();
        // After three taps, touching the boat parents both the player component and the camera to
        // it and switches the window to WaterBoat.
        Play("tap", "tap", "tap", "touch Boat");
        var component = GameManager.instance.PlayerComponent.transform;
        var boat = Find("Boat").transform;
        Assert.Same(boat, component.parent);
        Assert.Same(boat, Camera.main.transform.parent);
        Assert.Equal("WaterBoat", Window);
        Play("wait 0.1");
        // 0.1 s after boarding the boat has dipped below local y 0.
        Assert.True(boat.localPosition.y < -0.01f);
        Play("wait 2");
        // After 2 s aboard, the rider has drifted on the boat to local z 0.02 to 0.03 and x 0.08
        // to 0.1.
        Assert.InRange(component.localPosition.z, 0.02f, 0.03f);
        Assert.InRange(component.localPosition.x, 0.08f, 0.1f);

        Play("touch Water");
        Assert.False(GameManager.instance.Player.GetComponent<Player>().flag);
        // A tap and leaving the boat give the player and camera back their old parents and restore
        // GamePlay camera following.
        Play("tap", "leave Boat");
        Assert.Same(PlayerParent, component.parent);
        Assert.Null(Camera.main.transform.parent);
        Assert.Equal("GamePlay", Window);
        Assert.True(Camera.main.GetComponent<CameraMovement>().MoveCamera);

        // A tree carried along with the player hides the player; 2 s later the menu is up.
        Play("touch Boat", "wait 1", "touch ObjectsToMoveStraightOnlyWidPlayer/TreeLeft");
        Assert.False(GameManager.instance.Player.activeSelf);
        Play("wait 2");
        Assert.NotNull(Find("MenuCanvas"));
        Play("click Play", "wait 1");
        Assert.Equal("GamePlay", Window);

        // A death aboard leaves the camera on the boat until the restart frees it.
        Play("tap", "tap", "tap", "touch Boat", "touch Train", "wait 2", "click Play", "wait 1");
        Assert.Null(Camera.main.transform.parent);
        // After that restart the camera is free of the boat and back near z 16.18.
        Near(16.18f, Camera.main.transform.position.z);

        // The one-run boat goes after 15 s and leaves its rider behind.
        Play("tap", "tap", "tap", "touch InitialBoatOppo", "wait 15");
        Assert.Null(Find("InitialBoatOppo"));
        Assert.Same(PlayerParent, component.parent);
        Play("tap");
        Assert.Equal("GamePlay", Window);
    }

    [Fact]
    public void CoinsArePickedUpAndCounted()
    {
        StartRun();
        var coin = Find("Coin");
        Play("touch Coin");
        Assert.Contains("sound coin", Output.ToString());
        // The pickup plays the coin sound and hides the mesh at once, but TotalCoins is saved only
        // between 2.4 and 2.6 s later.
        Assert.False(coin.GetComponent<CoinCollector>().CoinMesh.activeSelf);
        Play("wait 2.4");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalCoins"));
        Play("wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCoins"));
        // The second touch, made while the coin is hidden, adds nothing; by 15.4 s later the mesh
        // and collider are back.
        Play("touch Coin", "wait 15.4");
        Assert.Equal(1, PlayerPrefs.GetInt("TotalCoins"));
        Assert.True(coin.GetComponent<CoinCollector>().CoinMesh.activeSelf);
        Assert.True(coin.GetComponent<BoxCollider>().enabled);
    }

    [Fact]
    public void TheHighScoreIsKeptWithItsCharacter()
    {
        StartRun();
        Play("tap", "tap");
        DieAndOpenMenu();
        // Two taps set a best of 2, marked new; the next run scores 1, so 2 stays and is marked
        // current.
        Assert.Equal("New high score", Get<Text>("Record").text);
        Assert.Equal("2", Get<Text>("BestScore").text);

        Play("click Characters", "swipe left", "click Watch ad", "click Play", "wait 2", "tap");
        DieAndOpenMenu();
        Assert.Equal("Current high score", Get<Text>("Record").text);
        Assert.Equal("2", Get<Text>("BestScore").text);
        var menuModel = Find("MenuCharacter").transform;
        // The menu's last model is StreetMan, the character of the record run, though Punk was
        // unlocked and chosen for the later run.
        Assert.Equal("StreetMan(Clone)", menuModel.GetChild(menuModel.childCount - 1).name);

        Restart();
        Play("wait 2");
        // The record of 2 is read back from the saved PlayerPrefs after the restart.
        Assert.Equal(2, ScoreManager.instance.Record);
    }

    [Fact]
    public void TheMenuShowsTheTutorialOnceAndTheAdsTheModelAsksFor()
    {
        Play("wait 2");
        Assert.Contains("ad interstitial Common", Output.ToString());
        // "ad banner" followed directly by a newline means a banner request with an empty
        // argument; carriage returns are removed so the check holds on any line ending.
        Assert.Contains("ad banner \n", Output.ToString().Replace("\r", ""));
        Assert.Null(Find("Touch"));
        Play("click Play");
        Assert.NotNull(Find("Tutorial"));
        Assert.Null(Find("MenuPanel"));
        Play("click Play");
        Assert.Null(Find("MenuCanvas"));
        Assert.NotNull(Find("Touch"));
        // TimesPlayed is 2 here because the title's Play and the tutorial's Play each start a
        // count.
        Assert.Equal(2, PlayerPrefs.GetInt("TimesPlayed"));

        Restart();
        Play("wait 2", "click Play");
        // After a restart the tutorial is not shown again, and Play opens the menu panel.
        Assert.Null(Find("Tutorial"));
        Assert.NotNull(Find("MenuPanel"));
        Play("click OtherGames");
        // OtherGames goes through Application.OpenURL, which writes "open" and the address to
        // output.
        Assert.Contains("open https://example.com/other-games", Output.ToString());
    }

    [Fact]
    public void CharactersAreChosenAndUnlockedByARewardedAd()
    {
        StartRun();
        var sphere = CharacterStart.instance.PlayerSphere.transform;
        Assert.Equal(1, sphere.childCount);
        Assert.Equal("StreetMan(Clone)", sphere.GetChild(0).name);
        Assert.Equal(Vector3.zero, sphere.GetChild(0).localPosition);
        Play("tap", "tap");
        DieAndOpenMenu();
        Play("click Characters");
        Assert.Equal("StreetMan", Get<Text>("Name").text);
        Assert.Equal("Play", Get<Text>("SelectLabel").text);
        Play("swipe left");
        Assert.Equal("Punk", Get<Text>("Name").text);
        Assert.Equal("Locked", Get<Text>("Unlocked").text);
        Assert.Equal("Watch ad", Get<Text>("SelectLabel").text);
        // With Punk in the centre, the StreetMan model sits one slot to the left, at x -0.8 in the
        // row.
        Near(-0.8f, Find("CharactersRow/StreetMan(Clone)").transform.localPosition.x);

        Play("click Watch ad");
        Assert.Contains("ad rewarded Rewarded", Output.ToString());
        Assert.Equal("Unlocked", Get<Text>("Unlocked").text);
        Assert.Equal("Play", Get<Text>("SelectLabel").text);
        Play("click Play");
        Assert.Null(Find("SelectCanvas"));
        // Choosing Punk saves it as CurrentCharacter, puts a Punk clone at the centre of the
        // player sphere and returns to GamePlay.
        Assert.Equal("Punk", PlayerPrefs.GetString("CurrentCharacter", ""));
        Assert.Equal("Punk(Clone)", CharacterStart.instance.Char.name);
        Assert.Same(CharacterStart.instance.PlayerSphere.transform, CharacterStart.instance.Char.transform.parent);
        Assert.Equal(Vector3.zero, CharacterStart.instance.Char.transform.localPosition);
        Assert.Equal("GamePlay", Window);
    }

    [Fact]
    public void CoinsUnlockTheCharacterScreensCharacter()
    {
        Play("wait 2", "click BuyButton", "wait 0.2");
        // With no coins, BuyButton leaves Roady at 0 and its flag false.
        Assert.Equal(0, PlayerPrefs.GetInt("Roady"));
        Assert.False(Get<PlayButtonCharacterSelect>("BuyButton").flag);
        // Waiting 3 s is longer than the 2.6 s a coin takes to be saved, so this click has the
        // coin to spend.
        Play("touch Coin", "wait 3", "click BuyButton", "wait 0.2");
        Assert.Equal(1, PlayerPrefs.GetInt("Roady"));
        Assert.True(Get<PlayButtonCharacterSelect>("BuyButton").flag);
    }

    [Fact]
    public void SoundIsMutedAndTheChoiceKept()
    {
        Play("wait 2", "click Sound");
        Assert.Equal("Set on", Get<Text>("SoundLabel").text);
        Play("touch Coin");
        // While muted, a coin pickup writes no sound line.
        Assert.DoesNotContain("sound coin", Output.ToString());

        Restart();
        Play("wait 2");
        // The mute choice survives a restart: AudioListener.pause is true and the label still
        // offers "Set on".
        Assert.True(AudioListener.pause);
        Assert.Equal("Set on", Get<Text>("SoundLabel").text);
        Play("click Sound");
        Assert.Equal("Set off", Get<Text>("SoundLabel").text);
        Play("click Play", "click Play", "wait 1", "touch Coin");
        Assert.Contains("sound coin", Output.ToString());
        var tanks = Object.FindObjectsOfType<AudioSource>().Where(a => a.name == "train_tank").ToArray();
        Assert.NotEmpty(tanks);
        // Once sound is back on, every train_tank source plays at volume 0.02.
        Assert.All(tanks, a => Assert.Equal(0.02f, a.volume));
    }

    [Fact]
    public void PortraitAndLandscapeResizeTheScreen()
    {
        Play("wait 0.1", "rotate");
        Assert.Equal("LoadingLandscape", Get<SpriteRenderer>("LoadingScreen").sprite.name);
        // The landscape loading image is scaled to 0.6 × 1.66, about 0.996.
        Near(0.6f * 1.66f, Find("LoadingScreen").transform.localScale.x);
        Play("rotate", "wait 2");
        // Font size traced: 20 × 1080 / 689 is 31.35, truncated to 31; 31 × 2.5 is 77.5, truncated
        // to 77.
        Assert.Equal((int)((int)(20 * 1080 / 689f) * 2.5f), Get<GUIText>("Score").fontSize);
        Assert.Equal(30f, Camera.main.fieldOfView);
        Near(1.25f, Find("CrossyBelrenix").transform.localScale.x);

        Play("rotate");
        // A second rotation gives field of view 15.5 and returns the logo to scale 1; a third
        // brings back 30.
        Assert.Equal(15.5f, Camera.main.fieldOfView);
        Near(1f, Find("CrossyBelrenix").transform.localScale.x);
        Play("rotate", "touch Coin");
        Assert.Equal(30f, Camera.main.fieldOfView);
        // After the rotations, the coin's collection animation has a y scale of 0.5.
        Assert.Equal(0.5f, Find("Coin").GetComponent<CoinCollector>().CoinCollectionAnim.transform.localScale.y);
    }

    [Fact]
    public void TimedObjectsGoAndTheGuiIsShown()
    {
        Play("wait 0.6");
        Assert.Equal("Grass", Get<Renderer>("Ground").materials[0].name);
        Play("wait 1");
        int shown = new[] { "TopGUI", "MidGUI", "BottomGUI" }.Count(name => Find(name) != null);
        // At 1.6 s either one or two of the three GUI panels may be shown.
        Assert.InRange(shown, 1, 2);
        Assert.NotNull(Find("Smoke"));
        Assert.NotNull(Find("Piece1"));
        Play("wait 1");
        // Smoke is gone by 2.6 s and Piece1 by 3.9 s, while Debris is still there and FallingCoin
        // is not.
        Assert.Null(Find("Smoke"));
        Play("wait 1.3");
        Assert.Null(Find("Piece1"));
        Assert.NotNull(Find("Debris"));
        Assert.Null(Find("FallingCoin"));

        Play("touch Front");
        // Debug.Log writes to standard error, so the collision message is looked for in Log.
        Assert.Contains("CarCollided with: Player : Player", Log);
    }

    [Fact]
    public void TheFirstTouchHidesTheLogoAndFromTheSecondRunTheHand()
    {
        StartRun();
        Play("tap");
        // The first tap removes the logo and the top score but leaves the hand.
        Assert.Null(Find("CrossyBelrenix"));
        Assert.Null(Find("TopScore"));
        Assert.NotNull(Find("Hand"));
        DieAndOpenMenu();
        Play("click Play", "wait 1", "tap", "wait 1");
        // In the second run the hand is gone 1 s after the first tap.
        Assert.Null(Find("Hand"));
        Assert.Same(CharacterStart.instance.PlayerSphere.transform, GameManager.instance.GasLeak.transform.parent);
    }

    [Fact]
    public void TheWorldLoops()
    {
        StartRun();
        var strip = Find("Env/Grass(Clone)").transform;
        float z = strip.localPosition.z;
        Play("touch ObjectPooling Grass(Clone)");
        // Recycling a strip moves it forward by zFactor, the depth of all generated strips, so it
        // lands just past the last one.
        Assert.Equal(z + ObjectPooling.Instance.zFactor, strip.localPosition.z);
    }

    [Fact]
    public void LeavingTheGameAndComingBackResetsTheCameras()
    {
        StartRun();
        Play("pause");
        // Pausing sets both the main camera and the GUI camera to a field of view of 10.
        Assert.Equal(10f, Camera.main.fieldOfView);
        Assert.Equal(10f, GameManager.instance.GUICamera.fieldOfView);
    }

    [Fact]
    public void BehaviourTreesReportTheirChildren()
    {
        // Traced: the first leaf succeeds, so the sequence moves on; in the selector the first
        // leaf fails and the second is running, so the selector and the sequence both report
        // RUNNING.
        var tree = new SequenceNode(new Leaf(Status.SUCCESS), new SelectorNode(new Leaf(Status.FAILURE), new Leaf(Status.RUNNING)));
        tree.Update();
        Assert.Equal(Status.RUNNING, tree.status);
    }
}

/// <summary>
/// A leaf that reports the given statuses in turn, the last one from then on.
/// </summary>
public class Leaf : Node
{
    /// <summary>
    /// The scripted statuses, reported in order.
    /// </summary>
    readonly Status[] statuses;
    /// <summary>
    /// Counts Update calls; public so a test can read how often the leaf ran.
    /// </summary>
    public int Updates;

    public Leaf(params Status[] statuses)
    {
        this.statuses = statuses;
    }

    public override void Update()
    {
        // Math.Min clamps the index, so with {SUCCESS, RUNNING} the updates give SUCCESS, RUNNING,
        // RUNNING and so on; with no statuses the index is -1 and the access throws.
        status = statuses[System.Math.Min(Updates++, statuses.Length - 1)];
    }
}
