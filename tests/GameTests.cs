/*
 * Plays the whole game through Host: each fact starts a fresh game, types button names and "wait"
 * commands through Run, and then reads the trimmed printed screen, GameController_CS.Instance's
 * properties, PlayerPrefs or the Debug log stream. Run fails a fact whenever Host.Run returns
 * non-null, which the facts treat as a command that could not be carried out, as the NotNull
 * checks on covered buttons show. Host, the controller instance, PlayerPrefs and the engine loop
 * are all static, so the assembly attribute turns off parallel runs and keeps facts from
 * disturbing each other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, played through the scenes the host builds, as a player types them.
/// </summary>
public class GameTests
{
    static GameController_CS Game { get { return GameController_CS.Instance; } }

    /// <summary>
    /// DeleteAll clears the preferences only in memory; Host.Start then boots with none, and the
    /// file keeps its old contents until Save is called.
    /// </summary>
    static void NewGame()
    {
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands) Assert.Null(Host.Run(command));
    }

    // The debug panel's clips need wire: a spool is bought before each thousand.
    static void AddClips(int thousands)
    {
        Run("Settings", "Add Money");
        for (int i = 0; i < thousands; i++) Run("Business", "Buy Wire", "Settings", "Add Clips");
    }

    static string[] Screen()
    {
        // Trimming lets Assert.Contains match a whole printed line whatever its indent.
        return Host.Screen().Split('\n').Select(line => line.Trim()).ToArray();
    }

    static List<string> Logs(Action play)
    {
        var logs = new List<string>();
        Action<string, string, LogType> log = (message, stack, type) => logs.Add(message);
        Application.logMessageReceived += log;
        play();
        // Removing the handler keeps later log messages out of this list.
        Application.logMessageReceived -= log;
        return logs;
    }

    static List<string> Logs(params string[] commands)
    {
        return Logs(() => Run(commands));
    }

    [Fact]
    public void StartOpensTab1WithWelcomeAndNewGame()
    {
        NewGame();
        string[] screen = Screen();
        Assert.Equal("Welcome to Universal PaperClips", screen[0]);
        Assert.Contains("[Business] (Tab_Selected)", screen);
        Assert.Contains("[Make Paperclip]", screen);
        // Each boxed value must have the property's own type, because a boxed 1000L does not equal
        // a boxed 1000: float, long, float, then ints.
        Assert.Equal(new object[] { 0.25f, 1000L, 20f, 2, 1, 1, 3000 },
            new object[] { Game.PaperClipPrice, Game.Wire, Game.WirePrice, Game.Trust, Game.Processors, Game.Memory, Game.TrustThreshold });
    }

    [Fact]
    public void MakeUsesWireAtMostTenASecondAndNoneWithoutWire()
    {
        NewGame();
        // All eleven clicks fall in the same game second, so the eleventh makes nothing: 10 clips
        // and 1000 - 10 = 990 wire.
        for (int i = 0; i < 11; i++) Run("Make Paperclip");
        Assert.Equal(10, Game.PaperClips);
        Assert.Equal(990, Game.Wire);
        Assert.Contains("Unsold clips: 10", Screen());
        // Add Clips spends the 990 wire left, giving 10 + 990 = 1000 clips and 0 wire; a second
        // later Make Paperclip has no wire and changes nothing.
        Run("Settings", "Add Clips", "Business", "wait 1", "Make Paperclip");
        Assert.Equal(1000, Game.PaperClips);
        Assert.Equal(0, Game.Wire);
    }

    [Fact]
    public void ClipsSellEverySecondAsDemandAllows()
    {
        NewGame();
        for (int i = 0; i < 5; i++) Run("Make Paperclip");
        // After one second, 3 of the 5 clips have sold at $0.25, so funds are 0.75 and 2 clips
        // remain; the next second sells those, for 1.25 in all.
        Run("wait 1");
        Assert.Equal(0.75, Game.Funds, 5);
        Assert.Equal(2, Game.UnsoldPaperClips);
        Run("wait 1");
        Assert.Equal(0, Game.UnsoldPaperClips);
        Assert.Equal(1.25, Game.Funds, 5);
    }

    [Fact]
    public void PriceStepsByACentNeverBelowOneAndDemandFollows()
    {
        NewGame();
        // 32.00% at $0.25 and 30.77% at $0.26 both equal 8 divided by the price in cents.
        Assert.Contains("Public demand: 32.00%", Screen());
        Run("Raise");
        Assert.Equal(0.26f, Game.PaperClipPrice);
        Assert.Contains("Public demand: 30.77%", Screen());
        // Thirty one-cent steps down from $0.26 would pass zero, so the price stops at $0.01.
        for (int i = 0; i < 30; i++) Run("Lower");
        Assert.Equal(0.01f, Game.PaperClipPrice);
        Assert.Contains("Price per clip: $0.01", Screen());
    }

    [Fact]
    public void WireIsBoughtDriftsBackAndWireBuyerRefills()
    {
        NewGame();
        // Each spool adds 1000 wire and costs a dollar more than the one before: the buys at 20
        // and 21 leave the third at $22, and after 30 seconds the price is back to $20.
        Run("Settings", "Add Money", "Business", "Buy Wire", "Buy Wire");
        Assert.Equal(3000, Game.Wire);
        Assert.Contains("Wire spool cost: $22.00", Screen());
        Assert.Equal(10000 - 20 - 21, Game.Funds, 5);
        Run("wait 30");
        Assert.Equal(20f, Game.WirePrice);

        // With the WireBuyer effect applied directly, three Add Clips use up all 3000 wire, and
        // the next Make Paperclip gets a fresh spool, leaving 999 wire and 3001 clips.
        Game.ApplyProjectEffect(new ProjectObjects { EffectType = EffectEventType.WireBuyer });
        Run("Settings", "Add Clips", "Add Clips", "Add Clips", "Business", "Make Paperclip");
        Assert.Equal(1000 - 1, Game.Wire);
        Assert.Equal(3001, Game.PaperClips);
    }

    [Fact]
    public void MarketingRaisesLevelDoublesPriceAndDemand()
    {
        NewGame();
        // One marketing buy costs $100 (funds 9900), puts the next at $200 and lifts demand by a
        // tenth, from 32.00% to 35.20%.
        Run("Settings", "Add Money", "Business", "Marketing");
        string[] screen = Screen();
        Assert.Contains("Marketing level: 2", screen);
        Assert.Contains("Marketing cost: $200.00", screen);
        Assert.Contains("Public demand: 35.20%", screen);
        Assert.Equal(9900, Game.Funds, 5);
    }

    [Fact]
    public void AutoClippersMakeClipsAndCostTenPercentMoreEach()
    {
        NewGame();
        // Clippers cost $5, $5.50 and $6.05, each 10% above the last; 16.55 is their exact sum,
        // and three clippers make 3 clips in the next second.
        Game.SetFunds(16.55);
        Run("AutoClippers", "AutoClippers");
        Assert.Contains("Autoclipper cost: $6.05", Screen());
        // The funds left are exactly the price shown, and pay it.
        Run("AutoClippers");
        Assert.Equal(0, Game.Funds);
        Run("wait 1");
        Assert.Equal(3, Game.PaperClips);
        Assert.Contains("Clips per second: 3", Screen());
    }

    [Fact]
    public void ProjectsShowPayApplyAnnounceAndAlert()
    {
        NewGame();
        Assert.DoesNotContain("[Sales Ledger]", Screen());
        AddClips(2);
        Assert.Contains("[Projects] (Button_News)", Screen());
        Run("Projects");
        Assert.Contains("[Sales Ledger]", Screen());
        Assert.Contains("500 ops", Screen());

        // Unaffordable: nothing is paid, nothing applied, the box stays.
        Run("Settings", "Add Money", "Projects", "Sales Ledger");
        // Add Money gives funds but not the 500 ops shown, so the click leaves AverageEnabled at
        // 0.
        Assert.Equal(0, Game.AverageEnabled);
        Assert.Contains("[Sales Ledger]", Screen());

        Run("Settings", "Add Ops", "Projects", "Sales Ledger");
        // Add Ops fills operations to 1000 and the project takes 500 of them.
        Assert.Equal(500, Game.Operations);
        Assert.Equal(1, Game.AverageEnabled);
        Assert.DoesNotContain("[Sales Ledger]", Screen());
        Assert.Contains(Screen(), line => line.StartsWith("Sales Ledger") && line.Contains("complete"));
        Run("Business", "wait 1");
        Assert.Contains(Screen(), line => line.StartsWith(Game.FieldsJsonManager.GetString("RevenuePerSecond")));

        // A restart keeps completed and shown projects as they were.
        Host.Start();
        Run("Projects");
        Assert.DoesNotContain("[Sales Ledger]", Screen());
        Assert.Contains("[Sharper Cutters]", Screen());
        Assert.Equal(1, Game.AverageEnabled);
    }

    [Fact]
    public void MegaClippersAppearAfterTheirProjectWhichUnlocksTheNext()
    {
        NewGame();
        AddClips(5);
        Run("Add Ops");
        // MegaClippers stays hidden until Big Press Plans is bought; that buy also shows Press
        // Tuning, and one MegaClipper then adds 10 clips in a second.
        Assert.DoesNotContain("[MegaClippers]", Screen());
        Run("Projects");
        Assert.DoesNotContain("[Press Tuning]", Screen());
        Run("Big Press Plans");
        Assert.Contains("[Press Tuning]", Screen());
        Run("Business", "MegaClippers");
        Assert.Contains("[MegaClippers]", Screen());
        long clips = Game.PaperClips;
        Run("wait 1");
        Assert.Equal(clips + 10, Game.PaperClips);
    }

    [Fact]
    public void TrustComesAtThresholdsAndBuysProcessorsOrMemory()
    {
        NewGame();
        AddClips(3);
        // At 3000 clips trust is 3 and the next threshold is 5000; Memory rises to 2 while
        // Processors stays 1.
        Run("Computing", "Memory", "Processor");
        Assert.Equal(new[] { 3, 5000, 3000, 1, 2 }, new[] { Game.Trust, Game.TrustThreshold, Game.LastTrustThreshold, Game.Processors, Game.Memory });
        Assert.Contains(Screen(), line => line.StartsWith(Game.FieldsJsonManager.GetString("TrustNextUpdate")) && line.EndsWith("5000"));
        // 8000 clips in all passes 5000 and 8000, giving trust 5; the thresholds run 3000, 5000,
        // 8000, 13000, each the sum of the two before it.
        AddClips(5);
        Assert.Equal(new[] { 5, 13000 }, new[] { Game.Trust, Game.TrustThreshold });
    }

    [Fact]
    public void OperationsGrowToTheCapThenCreativityGrows()
    {
        NewGame();
        // One second gives 10 operations and Add Ops fills the 1000 cap; creativity stays 0 until
        // Daydreaming turns it on, and then grows by 1 a second once operations are back at the
        // cap.
        Run("wait 1");
        Assert.Equal(10, Game.Operations);
        Run("Settings", "Add Ops", "wait 1");
        Assert.Equal(1000, Game.Operations);
        Assert.Equal(0, Game.Creativity);
        AddClips(3);
        Run("Projects", "Daydreaming", "wait 3");
        Assert.Equal(1, Game.CreativityEnabled);
        Assert.Equal(0, Game.Creativity);
        Run("Settings", "Add Ops", "wait 3");
        Assert.Equal(3, Game.Creativity);
    }

    [Fact]
    public void ComputingAndProjectsStayCoveredUntil2000Clips()
    {
        NewGame();
        Run("Computing");
        Assert.Contains("Make 2000 paperclips to unlock computing.", Screen());
        // A button under the cover cannot be clicked, so Host.Run returns non-null.
        Assert.NotNull(Host.Run("Processor"));
        AddClips(1);
        Run("Business", "Buy Wire", "Projects");
        Assert.Contains("Make 2000 paperclips to unlock projects.", Screen());
        Assert.NotNull(Host.Run("Stretched Wire"));
        // Computing stays covered after a wait at 1000 clips; the second thousand lifts both
        // covers and keeps Computing selected.
        Run("Computing", "wait 1");
        Assert.DoesNotContain("[Processor]", Screen());
        AddClips(1);
        Run("Computing");
        Assert.Contains("[Processor]", Screen());
        Assert.Contains("[Computing] (Tab_Selected)", Screen());
        Assert.DoesNotContain("Make 2000 paperclips to unlock computing.", Screen());
        Run("Projects", "Stretched Wire");
        Assert.DoesNotContain("Make 2000 paperclips to unlock projects.", Screen());
    }

    [Fact]
    public void TabButtonsSwitchTabsAndANewProjectAlertsTheProjectsTab()
    {
        NewGame();
        Run("Computing");
        Assert.Contains("[Computing] (Tab_Selected)", Screen());
        Assert.DoesNotContain("[Make Paperclip]", Screen());
        Run("Settings", "Add Money", "Business", "Buy Wire");
        // One spool leaves the Projects tab plain; the second makes it show Button_News, and
        // opening it turns it to Tab_Selected.
        Assert.Contains("[Projects] (Tab)", Screen());
        Run("Buy Wire");
        Assert.Contains("[Projects] (Button_News)", Screen());
        Run("Projects");
        Assert.Contains("[Projects] (Tab_Selected)", Screen());
    }

    [Fact]
    public void QuantumChipsTurnOnAndAddTheirSumToOperations()
    {
        NewGame();
        AddClips(3);
        Run("Add Ops", "Projects", "Daydreaming", "Computing", "Processor", "Settings", "Add Ops", "wait 20");
        Run("Computing");
        // Until Photon Chip One is bought, no Compute button shows even with Quantum Tinkering
        // within reach.
        Assert.DoesNotContain("[Compute]", Screen());
        Run("Projects", "Quantum Tinkering", "Photon Chip One", "Computing");
        Assert.Equal(1, Game.QuantumChips);
        Assert.Contains("[Compute]", Screen());
        Func<string> shownSum = () => Screen()[Array.IndexOf(Screen(), "[Compute]") - 1];
        // At time 0 the first chip's value is its phase's sine: sin(2π / 2.25) x 360.
        Run("Compute");
        Assert.Equal("123", shownSum());
        Run("wait 0.5");
        int before = Game.Operations;
        Run("Compute");
        int shown = int.Parse(shownSum());
        Assert.NotEqual(0, shown);
        // Compute adds the shown sum to operations, clamped between 0 and the 1000 cap.
        Assert.Equal(Math.Clamp(before + shown, 0, 1000), Game.Operations);
    }

    [Fact]
    public void AutoClipperAlertBlinksWhileOneCanBeBought()
    {
        const string alert = "(!) a clipper can be bought";
        NewGame();
        Assert.DoesNotContain(alert, Screen());
        // With funds for a clipper, eight samples 0.1 seconds apart catch the alert both shown and
        // hidden, so it blinks.
        Run("Settings", "Add Money", "Business", "wait 0.1");
        var seen = new List<bool>();
        for (int i = 0; i < 8; i++)
        {
            Run("wait 0.1");
            seen.Add(Screen().Contains(alert));
        }
        Assert.Contains(true, seen);
        Assert.Contains(false, seen);
        while (Game.Funds >= Game.AutoClipperPrice) Run("AutoClippers");
        // Once clippers have been bought until funds fall short, the alert is gone within a
        // second.
        Run("wait 1");
        Assert.DoesNotContain(alert, Screen());
    }

    [Fact]
    public void ProgressIsSavedUnderDataManagersKeysAndLoadedOnRestart()
    {
        NewGame();
        AddClips(3);
        Run("Business", "AutoClippers", "Raise", "Marketing", "Buy Wire", "Computing", "Processor", "wait 1");
        // After ten seconds of play, PaperClips is already in PlayerPrefs as a string and the
        // clipper count under BoughtAutoCLippers.
        Run("wait 9");
        Assert.Equal(Game.PaperClips.ToString(), PlayerPrefs.GetString("PaperClips"));
        Assert.Equal(1, PlayerPrefs.GetInt("BoughtAutoCLippers"));
        string[] figures = { "RevenueAVG", "SoldAVG", "ClipPerSeconds", "FieldsJsonManager" };
        // Every public property declared on GameController_CS except the four listed figures must
        // come back equal after Save and a restart.
        var saved = typeof(GameController_CS).GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly).Where(p => !figures.Contains(p.Name)).ToList();
        object[] before = saved.Select(p => p.GetValue(Game)).ToArray();
        Game.Save();
        Host.Start();
        Assert.Equal(before, saved.Select(p => p.GetValue(Game)).ToArray());
        Assert.Contains(Screen(), line => line.EndsWith("$" + Game.Funds.ToString("0.00")));
    }

    [Fact]
    public void ResetAsksThenWipesThroughTheResetScene()
    {
        NewGame();
        // No closes the question; Yes shows the resetting screen, Reset Complete a second later,
        // and after 1.1 more seconds a fresh game with 0 clips.
        Run("Settings", "Add Clips", "Reset");
        Assert.Contains("Reset all progress?", Screen());
        Run("No");
        Assert.DoesNotContain("[Yes]", Screen());
        Run("Reset", "Yes");
        Assert.Equal(new[] { "System Resetting...", "." }, Screen().Take(2));
        Run("wait 1");
        Assert.Equal(new[] { "Reset Complete", "System Resetting..." }, Screen().Take(2));
        Run("wait 1.1");
        Assert.Equal("Welcome to Universal PaperClips", Screen()[0]);
        Assert.Equal(0, Game.PaperClips);
    }

    [Fact]
    public void SoundSwitchesAreKeptAndClicksSoundOnlyWithEffectsOn()
    {
        NewGame();
        // Opening a tab logs the click sound and music plays at start; with both switched off no
        // click is logged, and the switches survive a restart.
        Assert.Contains("Sound: click", Logs("Settings"));
        Assert.True(SoundManager_CS.Instance.GetComponent<AudioSource>().isPlaying);
        Run("Music Off", "Effects Off");
        Assert.DoesNotContain("Sound: click", Logs("Business", "Make Paperclip"));
        Host.Start();
        Run("Settings");
        Assert.Contains("Music: off", Screen());
        Assert.Contains("Effects: off", Screen());
        Assert.False(SoundManager_CS.Instance.GetComponent<AudioSource>().isPlaying);
        Run("Effects On");
        // The Music On click is logged because effects were turned back on just before.
        Assert.Contains("Sound: click", Logs("Music On"));
        Assert.True(SoundManager_CS.Instance.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void AdsShowOnLaunchesOneFourSevenAndAfterFiveMinutesAtATouch()
    {
        PlayerPrefs.DeleteAll();
        var shown = new List<bool>();
        // Four launches on wiped preferences show an ad on the first and fourth, and every launch
        // logs MobileAds.initialize.
        for (int launch = 1; launch <= 4; launch++)
        {
            List<string> logs = Logs(Host.Start);
            Assert.Contains(logs, l => l.Contains("MobileAds.initialize"));
            shown.Add(logs.Any(l => l.StartsWith("Interstitial shown")));
        }
        Assert.Equal(new[] { true, false, false, true }, shown);
        // After the fourth launch, a touch at 299 seconds shows nothing, one at 300 shows an ad,
        // and one at 301 shows none.
        Assert.DoesNotContain(Logs("wait 299", "Make Paperclip"), l => l.StartsWith("Interstitial shown"));
        Assert.Contains(Logs("wait 1", "Make Paperclip"), l => l.StartsWith("Interstitial shown"));
        Assert.DoesNotContain(Logs("wait 1", "Make Paperclip"), l => l.StartsWith("Interstitial shown"));
    }

    [Fact]
    public void DebugPanelAddsMoneyClipsAndCappedOperations()
    {
        NewGame();
        Run("Settings", "Add Money", "Add Clips", "Add Ops", "Add Ops");
        Assert.Equal(10000, Game.Funds, 5);
        Assert.Equal(1000, Game.PaperClips);
        Assert.Equal(1000, Game.Operations);
    }

    [Fact]
    public void LabelsAndPriceSuffixesComeFromTheTextsFile()
    {
        NewGame();
        FieldsJsonManager_CS texts = Game.FieldsJsonManager;
        // The funds line is the texts file's Funds string followed by the amount.
        Assert.Contains(texts.GetString("Funds") + " $0.00", Screen());
        Assert.Equal(texts.GetString("MoneySuffix"), PriceType.Money.ValutSymbol());
        Assert.All(new[] { "OperationsSuffix", "CreativitySuffix", "TrustSuffix", "YomiSuffix", "Wire" }, key => Assert.NotEmpty(texts.GetString(key)));
    }
}
