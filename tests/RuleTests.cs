/*
 * Checks game rules end to end by scripting input through Play with strings such as "tap", "swipe
 * left", "touch X", "leave X" and "wait N", then reading the singleton managers and scene objects
 * to see the outcome. A second class tests the shared library on its own. It covers an ad
 * waterfall driven by a fake step that logs into a shared list, the model manager's default
 * modules, and the behaviour tree composite nodes. Those nodes are fed Leaf children built from a
 * list of statuses, whose update counts show which children were visited.
 */
using System.Collections.Generic;
using Common.BehaviourTrees;
using Common.Managers;
using Common.Waterfall;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, driven through the game.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void TheRecordRisesOnlyWhenARunPassesIt()
    {
        StartRun();
        Play("tap", "tap");
        // The first run ends after two taps, so the record the second run must pass is 2.
        DieAndOpenMenu();
        // Two taps, a backward swipe and a tap leave this run level with the old record, not above
        // it, so the flag stays false and Record stays 2.
        Play("click Play", "wait 2", "tap", "tap", "swipe down", "tap");
        Assert.False(ScoreManager.instance.HasNewRecord);
        Assert.Equal(2, ScoreManager.instance.Record);

        // One more tap takes the run to 3, past the old record, which both raises Record and sets
        // the flag.
        Play("tap");
        Assert.True(ScoreManager.instance.HasNewRecord);
        Assert.Equal(3, ScoreManager.instance.Record);
        // Moving back twice and forward once in the same run leaves the record at 3.
        Play("swipe down", "swipe down", "tap");
        Assert.Equal(3, ScoreManager.instance.Record);
    }

    [Fact]
    public void SwipesAreReadAsTheirDirections()
    {
        StartRun();
        Play("swipe right");
        Assert.Equal("Right", GameManager.instance.MovingDirection);
        // The expected x is a fixed value plus the 5-unit sideways step.
        Near(182.5634f + 5, PlayerParent.localPosition.x);
        Play("swipe up");
        Assert.Equal("Forward", GameManager.instance.MovingDirection);
        Play("swipe down");
        Assert.Equal("Backward", GameManager.instance.MovingDirection);
        Play("swipe left");
        Assert.Equal("Left", GameManager.instance.MovingDirection);
    }

    [Theory]
    [InlineData(84.1f, 92.6f)]
    [InlineData(81.6f, 86.6f)]
    [InlineData(72.6f, 80.6f)]
    public void StepsSnapToTheNearestLane(float z, float landed)
    {
        StartRun();
        // Both the transform and newPos get the case's z before the tap; from 81.6 the tap lands
        // at 86.6, while from 84.1 it lands at 92.6.
        var position = new Vector3(PlayerParent.localPosition.x, PlayerParent.localPosition.y, z);
        PlayerParent.localPosition = position;
        GameManager.instance.newPos = position;
        Play("tap");
        Near(landed, PlayerParent.localPosition.z);
    }

    [Fact]
    public void BlockersStopOnlyTheirOwnDirection()
    {
        StartRun();
        float x = PlayerParent.localPosition.x;
        // While TreeLeft is touched, a right swipe leaves x unchanged, yet a left swipe still
        // moves 5 units.
        Play("touch TreeLeft", "swipe right");
        Near(x, PlayerParent.localPosition.x);
        Play("swipe left");
        Near(x - 5, PlayerParent.localPosition.x);
        // After leaving TreeLeft, the right swipe returns x to its start; touching TreeRight then
        // cancels a left swipe the same way.
        Play("leave TreeLeft", "swipe right", "touch TreeRight", "swipe left");
        Near(x, PlayerParent.localPosition.x);
        // Touching TreeBack does not stop the backward swipe from landing at z 80.6.
        Play("leave TreeRight", "touch TreeBack", "swipe down");
        Near(80.6f, PlayerParent.localPosition.z);
        // Touching Train Traffic Lights cancels a forward tap until they are left; the next tap
        // then reaches 86.6, and flag stays false throughout.
        Play("touch Train Traffic Lights", "tap");
        Near(80.6f, PlayerParent.localPosition.z);
        Play("leave Train Traffic Lights", "tap");
        Near(86.6f, PlayerParent.localPosition.z);
        Assert.False(GameManager.instance.Player.GetComponent<Player>().flag);
    }

    [Fact]
    public void WaterIsSafeOnlyWhileABoatIsBoarded()
    {
        StartRun();
        // Boarding after three taps sets FixedBoat, leaves the main camera with no parent and tags
        // Water so it does not collide with the player.
        Play("tap", "tap", "tap", "touch FixedBoat");
        Assert.True(GameManager.instance.FixedBoat);
        Assert.Null(Camera.main.transform.parent);
        Assert.Equal("DontCollideWithPlayer", Find("Water").tag);
        // The Water tag still holds 0.4 seconds after leaving the boat.
        Play("tap", "leave FixedBoat", "wait 0.4");
        Assert.Equal("DontCollideWithPlayer", Find("Water").tag);
        // 0.6 seconds after leaving, touching Water sets the player's flag and shows the splash.
        Play("wait 0.2", "touch Water");
        Assert.True(GameManager.instance.Player.GetComponent<Player>().flag);
        Assert.True(GameManager.instance.WaterSplash.activeSelf);
    }

    [Fact]
    public void WaterCubesTagOnEveryEntryAndClearWhatTheyTagged()
    {
        StartRun();
        // The tag lands on the cube's parent, not on the cube itself.
        var water = Find("WaterCube").transform.parent;
        // 2.6 seconds after leaving, the parent is untagged again, and a second touch tags it once
        // more.
        Play("touch WaterCube", "leave WaterCube", "wait 2.6");
        Assert.Equal("Untagged", water.tag);
        Play("touch WaterCube");
        Assert.Equal("DontCollideWithPlayer", water.tag);

        // For WaterCube1 the tagged object is the third child of its parent; it is untagged 2.2
        // seconds after leaving.
        var third = Find("WaterCube1").transform.parent.GetChild(2);
        Play("touch WaterCube1");
        Assert.Equal("DontCollideWithPlayer", third.tag);
        Play("leave WaterCube1", "wait 2.2");
        Assert.Equal("Untagged", third.tag);
    }

    [Fact]
    public void TheChosenCharacterIsRestoredAndAnUnknownOneFallsBackToTheFirst()
    {
        StartRun();
        DieAndOpenMenu();
        // Swiping right shows StreetMan; swiping back left and watching the ad picks the character
        // shown there, which the restart below shows is Punk.
        Play("click Characters", "swipe right");
        Assert.Equal("StreetMan", Get<Text>("Name").text);
        Play("swipe left", "click Watch ad", "click Play");

        // After Restart, both the spawned clone and the Characters screen show Punk, so the choice
        // outlives the restart.
        Restart();
        Play("wait 1");
        Assert.Equal("Punk(Clone)", CharacterStart.instance.Char.name);
        Play("click Play", "click Characters");
        Assert.Equal("Punk", Get<Text>("Name").text);

        // An unknown saved name makes startup spawn StreetMan and write StreetMan back to
        // CurrentCharacter.
        PlayerPrefs.SetString("CurrentCharacter", "Nobody");
        PlayerPrefs.Save();
        Restart();
        Play("wait 1");
        Assert.Equal("StreetMan(Clone)", CharacterStart.instance.Char.name);
        Assert.Equal("StreetMan", PlayerPrefs.GetString("CurrentCharacter", ""));
    }
}

public class CommonLibraryTests
{
    /// <summary>
    /// Fake step that logs each call into a list shared by all steps, so the order across steps can
    /// be asserted; when built with fails set, it reports failure before returning.
    /// </summary>
    class Step : IAdWaterfallStep
    {
        readonly string name;
        readonly bool fails;
        readonly List<string> calls;

        public Step(string name, bool fails, List<string> calls)
        {
            this.name = name;
            this.fails = fails;
            this.calls = calls;
        }

        void Show(string what, OnShowAdFailed onShowAdFailed)
        {
            calls.Add(name + " " + what);
            if (fails)
                onShowAdFailed();
        }

        public void ShowInterstitialAd(string adTag, OnShowAdFailed onShowAdFailed) { Show("interstitial " + adTag, onShowAdFailed); }
        public void ShowBanner(string adTag, OnShowAdFailed onShowAdFailed) { Show("banner " + adTag, onShowAdFailed); }
        public void HideBanner() { calls.Add(name + " hide"); }

        /// <summary>
        /// The completion callback runs with true only on a step that does not fail, after the call
        /// is logged.
        /// </summary>
        public void ShowRewardedAd(string adTag, OnShowRewardedAdCompleted onShowRewardedAdCompleted, OnShowAdFailed onShowAdFailed)
        {
            Show("rewarded " + adTag, onShowAdFailed);
            if (!fails)
                onShowRewardedAdCompleted(true);
        }
    }

    [Fact]
    public void EachAdMovesOnToTheNextStepOnlyWhenOneFails()
    {
        var calls = new List<string>();
        // A always fails and B always succeeds, so each show stops at B and C is never asked;
        // HideBanner has no failure path and reaches all three steps.
        AdWaterfall.get.SetSteps(new Step("A", true, calls), new Step("B", false, calls), new Step("C", false, calls));
        bool watched = false;
        AdWaterfall.get.ShowInterstitialAd("i");
        AdWaterfall.get.ShowRewardedAd("r", w => watched = w);
        AdWaterfall.get.ShowBanner("b");
        AdWaterfall.get.HideBanner();
        Assert.Equal(new[] { "A interstitial i", "B interstitial i", "A rewarded r", "B rewarded r", "A banner b", "B banner b", "A hide", "B hide", "C hide" }, calls);
        // watched is set by B's completion callback.
        Assert.True(watched);

        calls.Clear();
        // With a single failing step, the banner request ends after A without error.
        AdWaterfall.get.SetSteps(new Step("A", true, calls));
        AdWaterfall.get.ShowBanner("b");
        Assert.Equal(new[] { "A banner b" }, calls);
    }

    [Fact]
    public void TheModelTurnsOnOnlyWhatItNames()
    {
        // Manager.Get returns the same instance on each call for this type.
        var model = Manager.Get<ModelManager>();
        Assert.Same(model, Manager.Get<ModelManager>());
        // By default the common ad context, the global banner and see other games are on, but the
        // rewarded context is off.
        Assert.True(model.adRequirements.HasToShowAdForContext("common"));
        Assert.False(model.adRequirements.HasToShowAdForContext("rewarded"));
        Assert.True(model.globalBanner.HasToShowGlobalBanner());
        Assert.True(model.sog.IsSOGEnabled());
        Assert.Equal("https://example.com/other-games", model.sog.GetSOGURL());

        // Adding to enabledContexts after construction does not enable that context, and setting
        // enabled alone does not turn see other games on.
        var requirements = new SimpleAdRequirementsModule(new List<string> { "common" });
        requirements.enabledContexts.Add("other");
        Assert.False(requirements.HasToShowAdForContext("other"));
        Assert.False(new SeeOtherGamesModule { enabled = true }.IsSOGEnabled());
    }

    [Fact]
    public void SequenceStopsAtTheFirstChildThatDoesNotSucceed()
    {
        var skipped = new Leaf(Status.SUCCESS);
        // The second child's failure ends the pass, so the third child is never updated.
        var sequence = new SequenceNode(new Leaf(Status.SUCCESS), new Leaf(Status.FAILURE), skipped);
        sequence.Update();
        Assert.Equal(Status.FAILURE, sequence.status);
        Assert.Equal(0, skipped.Updates);
        // An empty sequence succeeds, while an empty selector fails.
        var empty = new SequenceNode();
        empty.Update();
        Assert.Equal(Status.SUCCESS, empty.status);
    }

    [Fact]
    public void SelectorStopsAtTheFirstChildThatDoesNotFail()
    {
        var skipped = new Leaf(Status.FAILURE);
        // The second child's success ends the pass before the third child.
        var selector = new SelectorNode(new Leaf(Status.FAILURE), new Leaf(Status.SUCCESS), skipped);
        selector.Update();
        Assert.Equal(Status.SUCCESS, selector.status);
        Assert.Equal(0, skipped.Updates);
        var empty = new SelectorNode();
        empty.Update();
        Assert.Equal(Status.FAILURE, empty.status);
    }

    [Fact]
    public void ParallelSucceedsOnlyWhileEveryChildRuns()
    {
        // first reports RUNNING on both updates; second reports RUNNING, then SUCCESS.
        var first = new Leaf(Status.RUNNING);
        var second = new Leaf(Status.RUNNING, Status.SUCCESS);
        var parallel = new ParallelNode(first, second);
        // With both children running the node succeeds; once second stops running it fails, though
        // first is still updated on both passes.
        parallel.Update();
        Assert.Equal(Status.SUCCESS, parallel.status);
        parallel.Update();
        Assert.Equal(Status.FAILURE, parallel.status);
        Assert.Equal(2, first.Updates);
    }

    [Fact]
    public void LoopMovesOnWhenAChildStopsRunningAndNeverFinishes()
    {
        // Trace: on update 1 first runs; on update 2 first succeeds and the loop moves on; on
        // update 3 second fails and the loop wraps back; on update 4 first runs again. That gives
        // 3 first updates and 1 second update, with the loop still RUNNING.
        var first = new Leaf(Status.RUNNING, Status.SUCCESS);
        var second = new Leaf(Status.FAILURE);
        var loop = new LoopNode(first);
        loop.Add(second);
        for (int i = 0; i < 4; i++)
            loop.Update();
        Assert.Equal(3, first.Updates);
        Assert.Equal(1, second.Updates);
        Assert.Equal(Status.RUNNING, loop.status);
    }
}
