/*
 * Drives the level map with typed commands after setting the saved statics it reads. These cover
 * gold, gems, unlocked stages and stars, the easy and hard lists, stage panels, hero picking, the
 * boss and endless locks, missions, the slot machine, the store and the escape dialog. Statics set
 * before OpenMap are what the map shows when it opens. Where a test changes them afterwards, a
 * short wait comes before the next stage tap.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelMapTests : Play
{
    [Fact]
    public void TheMapShowsGoldGemsOpenStagesTheirStarsAndSwitchesToHard()
    {
        // With levelUnlock 3, only Stage1 to Stage3 can be tapped, and 60 - 3 = 57 stages count as
        // locked. Each star in arrStarEasy shows as one asterisk.
        SaveLocalGame._goldGame = 1500;
        SaveLocalGame._gemGame = 7;
        SelectMapController.levelUnlock = 3;
        SaveLocalGame.arrStarEasy[0] = 3;
        SaveLocalGame.arrStarEasy[1] = 1;
        string map = OpenMap();
        Assert.Contains("Gold=1500", map);
        Assert.Contains("Gems=7", map);
        Assert.Contains("[Stage1] ***\n", map);
        Assert.Contains("[Stage2] *\n", map);
        Assert.Contains("[Stage3]\n", map);
        Assert.Contains("locked stages: 57", map);
        Assert.Equal("nothing to tap named Stage4\n", host.Do("tap Stage4"));

        // Switch shows the hard list, where only HardStage1 is open, so 59 are locked.
        string hard = Do("tap Switch");
        Assert.Contains("[HardStage1]\n", hard);
        Assert.DoesNotContain("[Stage1]", hard);
        Assert.Contains("locked stages: 59", hard);
    }

    [Fact]
    public void AStageShowsItsNameDescriptionModeHeroBannedHeroAndGround()
    {
        OpenMap();
        // levelUnlock is raised after the map has opened, so a wait runs a frame before Stage4 is
        // tapped.
        SelectMapController.levelUnlock = 60;
        string info = Do("wait 0.1", "tap Stage4");
        Assert.Contains("MapName=Green Forest 4", info);
        Assert.Contains("MapDescription=Hold the road: stop 2 waves of monsters before they reach the base.", info);
        Assert.Contains("GameType=Standand", info);
        Assert.Contains("HeroName=Mirana", info);
        Assert.Contains("BannedHero=NeverMore", info);
        Assert.Contains("Ground:Map_Ground_forrest", info);
        // Close dismisses the info panel before the next stage is tapped. Stage 5 is a countdown
        // level, and stage 11 has another ground.
        Assert.Contains("GameType=Time count down", Do("tap Close", "tap Stage5"));
        Assert.Contains("Ground:Map_Ground_02", Do("tap Close", "tap Stage11"));
    }

    [Fact]
    public void PlayNeedsAHeroAndASixthHeroReplacesTheLastPicked()
    {
        OpenMap();
        // Tapping Play with no hero picked stays on the map and raises a dialog.
        string none = Do("tap Stage1", "tap Next", "tap Play");
        Assert.StartsWith("== SelectLevel ==", none);
        Assert.Contains("dialog: Select Heroes: Select your heroes to Start", none);

        Do("tap Hero1", "tap Hero2", "tap Hero3", "tap Hero4", "tap Hero5");
        // A sixth pick clears the fifth (index 5) and sets its own, so five stay picked. Tapping a
        // picked hero again unpicks it.
        string six = Do("tap Hero6");
        Assert.Equal(0, SelectMapController.arrSelectHeroes[5]);
        Assert.Equal(1, SelectMapController.arrSelectHeroes[6]);
        Assert.Contains("Selected5:UI_Battle_BigSkill__huonv", six);
        Do("tap Hero1");
        Assert.Equal(0, SelectMapController.arrSelectHeroes[1]);
        Assert.StartsWith("== GamePlay ==", Do("tap Play"));
    }

    [Fact]
    public void BossAndEndlessAreLockedUntilLevels40And30ThenPlay()
    {
        OpenMap();
        // Boss needs levelUnlock above 40 and Endless needs it above 30; until then each shows a
        // dialog.
        Assert.Contains("dialog: Boss: Pass Level 40 is unlock Boss mode!", Do("tap Boss"));
        Assert.Contains("dialog: Endless: Pass Level 30 is unlock Endless mode!", Do("tap Endless"));

        SelectMapController.levelUnlock = 31;
        string endless = Do("tap Endless");
        Assert.Contains("GameType=Endless", endless);
        Assert.Contains("HeroName=NeverMore", endless);
        Assert.Contains("dialog: Boss", Do("tap Close", "tap Boss"));

        SelectMapController.levelUnlock = 41;
        Assert.Contains("GameType=Time count down", Do("tap Boss"));
        Assert.True(SelectMapController.isBoss);
        string battle = Do("tap Next", "tap Hero1", "tap Play", "wait 1");
        Assert.Contains("Wave=1/00", battle);
    }

    [Fact]
    public void MissionsAreMarkedDoneAndTheirPanelOpensAndCloses()
    {
        // One star on stage 1, set before the map opens, marks missions 0 and 12 done but not
        // mission 1.
        SaveLocalGame.arrStarEasy[0] = 1;
        OpenMap();
        Assert.Equal(1, SaveLocalGame.arrMissionComplete[0]);
        Assert.Equal(0, SaveLocalGame.arrMissionComplete[1]);
        Assert.Equal(1, SaveLocalGame.arrMissionComplete[12]);
        Assert.Contains("activeMission:UI_mission_done", Do("show"));
        Assert.Contains("MissionTitle=Missions", Do("tap Mission"));
        Assert.DoesNotContain("MissionTitle", Do("tap CloseMission"));
    }

    [Fact]
    public void TheSlotMachineCosts10000GoldAndPaysWhereItStopsAlsoWhenClosedMeanwhile()
    {
        OpenMap();
        // Without 10000 gold, Spin opens the shop instead.
        Assert.Contains("[CloseShop]", Do("tap Slot", "tap Spin"));

        SaveLocalGame._goldGame = 10000;
        int heroLevels = SaveLocalGame.arrTowerLevel.Sum();
        bool Paid() => SaveLocalGame._goldGame > 0 || SaveLocalGame._gemGame > 0 || SaveLocalGame.arrTowerLevel.Sum() > heroLevels;
        // A spin takes all 10000 gold and hides Spin until the wheel stops. Twenty seconds later
        // it has paid out in gold, gems or a hero level.
        Do("tap CloseShop", "tap Spin");
        Assert.Equal(0, SaveLocalGame._goldGame);
        Assert.Equal("nothing to tap named Spin\n", host.Do("tap Spin"));
        Do("wait 20");
        Assert.True(Paid());
        Assert.Contains("[Spin]", Do("show"));

        SaveLocalGame._goldGame = 10000;
        SaveLocalGame._gemGame = 0;
        heroLevels = SaveLocalGame.arrTowerLevel.Sum();
        // Closing the slot panel during a spin still pays out. When the panel is reopened, Spin
        // shows again after 1.5 seconds.
        Do("tap Spin", "tap CloseSlot", "wait 20", "tap Slot");
        Assert.Contains("[Spin]", Do("wait 1.5"));
        Assert.True(Paid());
    }

    [Fact]
    public void TheStoreAnswersUnpaidSoShopAndFirstPurchaseGrantNothing()
    {
        OpenMap();
        // Store purchases grant nothing: gold, gems and isPur stay as they were.
        Do("tap Shop", "tap BuyGold1", "tap BuyGem5", "tap CloseShop");
        Assert.Equal(0, SaveLocalGame._goldGame);
        Assert.Equal(0, SaveLocalGame._gemGame);
        Assert.False(SaveLocalGame.isPur);

        Assert.Contains("FirstPurchaseText", Do("tap FirstPurchase"));
        // Taking the first-purchase offer opens the shop, leaves isPurCom false and leaves gold at
        // 0.
        string shop = Do("tap GetFirstPurchase");
        Assert.Contains("[BuyGold1]", shop);
        Assert.False(SaveLocalGame.isPurCom);
        Assert.Equal(0, SaveLocalGame._goldGame);
    }

    [Fact]
    public void EscapeAsksWhetherToExitNoStaysYesQuits()
    {
        string map = OpenMap();
        // The exit dialog appears half a second after escape. NO returns the same map, and the
        // comparison ignores the word music.
        Assert.Contains("dialog: Exit: Do you want to exit the game? (YES/NO)", Do("key escape", "wait 0.5"));
        Assert.Equal(map.Replace("music", "x"), Do("tap NO").Replace("music", "x"));
        Assert.False(Engine.QuitRequested);

        Do("key escape", "wait 0.5");
        // YES sets Engine.QuitRequested, which ends the program's read loop.
        Assert.Equal("== quit ==\n", Do("tap YES"));
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void EscapeClosesAnOpenPanelInsteadOfAsking()
    {
        OpenMap();
        Do("tap Stage1");
        // With a stage panel open, escape closes the panel and raises no exit dialog.
        string map = Do("key escape", "wait 0.5");
        Assert.DoesNotContain("MapName", map);
        Assert.DoesNotContain("dialog", map);
    }
}
