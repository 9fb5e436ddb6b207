/*
 * Plays whole battles through the host's typed commands and checks both the screen text and the
 * game's statics: monster waves, buying, upgrading and selling heroes, targeting and props,
 * winning, losing, endless mode and the battle bar. Each test opens the level map, then PlayLevel
 * picks a stage and heroes and taps Play. Waits move the clock, so each asserted number depends on
 * the timing of every earlier step.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
    [Fact]
    public void WavesOfMonstersWalkThePathWhileGoldWaveAndTimeShow()
    {
        OpenMap();
        string battle = PlayLevel(1, 1);
        Assert.Contains("Gold=300", battle);
        Assert.Contains("Wave=1/2", battle);
        // FirstMonster runs frames until a monster has spawned, so the start position is the one
        // it spawned at.
        Enemy monster = FirstMonster();
        Vector3 start = monster.transform.position;
        string walking = Do("wait 3");
        Assert.Contains("monsters: 3 (Monster1001 x3)", walking);
        Assert.Contains("Time=00:04", walking);
        // Moving more than 100 units in three seconds shows the monster follows its path instead
        // of standing still.
        Assert.True(Vector3.Distance(start, monster.transform.position) > 100f);
        // Thirty-five seconds later the second of two waves is running, and monsters that got
        // through have cut the base to 7.
        string next = Do("wait 35");
        Assert.Contains("Wave=2/2", next);
        Assert.Contains("hp=7", next);
    }

    [Fact]
    public void ABuildSpotOffersThePickedHeroesAndBuyingCostsGold()
    {
        OpenMap();
        PlayLevel(1, 1, 2);
        string label = Do("tap Build2");
        Assert.Contains("[Buy1]=100", label);
        Assert.Contains("[Buy2]=110", label);
        // Buying hero 2 for 110 leaves 300 - 110 = 190 gold and places that hero with its first
        // skin.
        string built = Do("tap Buy2");
        Assert.Contains("Gold=190", built);
        Assert.Contains("[Xiaohei] skin1", built);

        // With gold cut to 50, below Buy1's price of 100, the purchase at the third spot fails and
        // leaves the gold and the map unchanged.
        GamePlayManager.golds = 50;
        string poor = Do("tap Build3", "tap Buy1");
        Assert.Contains("Gold=50", poor);
        Assert.DoesNotContain("[Jiansheng]", poor);
    }

    [Fact]
    public void HeroesKillMonstersInRangeForTheirGold()
    {
        OpenMap();
        PlayLevel(1, 1);
        // Hero 1 costs 100, which leaves 200; each kill in the next 20 seconds adds 10, so 3 kills
        // give 230.
        Do("tap Build2", "tap Buy1", "wait 20");
        Assert.True(GamePlayManager.countMonsters > 0);
        Assert.Equal(200 + 10 * GamePlayManager.countMonsters, GamePlayManager.golds);
    }

    [Fact]
    public void ATowerIsUpgradedAndSoldFromItsPanel()
    {
        OpenMap();
        PlayLevel(1, 1);
        // Tapping the spot again after buying opens the built tower's panel instead of the shop.
        string panel = Do("tap Build2", "tap Buy1", "tap Build2");
        Assert.Contains("Gold=200", panel);
        Assert.Contains("UpgradePrice=150", panel);
        Assert.Contains("SellPrice=60", panel);
        // Upgrading for 150 takes gold from 200 to 50 and gives the hero its second skin; the sell
        // price then rises from 60 to 90.
        string upgraded = Do("tap UpgradeTower");
        Assert.Contains("[Jiansheng] skin2", upgraded);
        Assert.Contains("Gold=50", upgraded);

        Assert.Contains("SellPrice=90", Do("tap Jiansheng"));
        // Selling pays 90, so 50 + 90 = 140, and removes the hero.
        string sold = Do("tap SellTower");
        Assert.Contains("Gold=140", sold);
        Assert.DoesNotContain("[Jiansheng]", sold);
    }

    [Fact]
    public void ATargetIsChosenByTouchAndABrokenPropGivesGoldAndItsHiddenHero()
    {
        OpenMap();
        PlayLevel(5, 1);
        // A touched prop or monster becomes TowerManager._target and the target icon moves onto
        // it. Touching the background clears the target.
        Do("tap Prop");
        Assert.Equal("Prop", TowerManager._target.name);
        Assert.Equal(TowerManager._target.transform.position, GameObject.Find("TargetIcon").transform.position);
        Enemy monster = FirstMonster();
        Do("tap Monster1001");
        Assert.Same(monster.gameObject, TowerManager._target);
        Do("tap BG");
        Assert.Null(TowerManager._target);

        // The gold and the hidden hero from the broken prop show up only after a frame has run.
        GameObject.Find("Prop").GetComponent<PropMap>().HurtDamage(1000f);
        int gold = GamePlayManager.golds;
        string broken = Do("wait 0.1");
        Assert.Equal(gold + 40, GamePlayManager.golds);
        Assert.DoesNotContain("[Prop]", broken);
        Assert.Contains("[HiddenHero] skin1", broken);
    }

    [Fact]
    public void AWonLevelGivesStarsAndRewardsOpensTheNextAndIsSavedAcrossARestart()
    {
        OpenMap();
        PlayLevel(1, 1);
        // The hero is upgraded 12 seconds in, once kills have paid enough for the 150. The
        // 40-second wait then lets both waves end.
        string won = Do("tap Build2", "tap Buy1", "wait 12", "tap Jiansheng", "tap UpgradeTower", "wait 40");
        Assert.Contains("WinTitle=Victory", won);
        Assert.Contains("WinPanel Star=3", won);
        // Winning pays RewardValue1 into SaveLocalGame._goldGame, raises levelUnlock to 2 and
        // stores stage 1's stars at index 0.
        Assert.Contains("RewardValue1=300", won);
        Assert.Equal(3, SaveLocalGame.arrStarEasy[0]);
        Assert.Equal(2, SelectMapController.levelUnlock);
        Assert.Equal(300, SaveLocalGame._goldGame);

        string map = Do("tap Next");
        Assert.Contains("[Stage1] ***", map);
        Assert.Contains("[Stage2]", map);
        // Escape followed by YES quits. Start then makes a new Host on the same save folder, so
        // everything checked after it is read back from the save files.
        Do("key escape", "wait 0.5", "tap YES");
        Start();
        Assert.Equal(1, SaveLocalGame.arrMissionComplete[0]);
        string again = OpenMap();
        Assert.Contains("Gold=300", again);
        Assert.Contains("[Stage1] ***", again);
        // The newline right after [Stage2] shows the newly opened stage has no stars yet.
        Assert.Contains("[Stage2]\n", again);
        Assert.Equal(2, SelectMapController.levelUnlock);
    }

    [Fact]
    public void TheLevelIsLostWhenTheBaseFalls()
    {
        OpenMap();
        // No hero is built, so monsters reach the base: after 40 seconds it has lost health but
        // play goes on, and within 80 more seconds it falls.
        PlayLevel(16, 1);
        Assert.DoesNotContain("LoseTitle", Do("wait 40"));
        Assert.True(Game.health < 10);
        string lost = Do("wait 80");
        Assert.Contains("LoseTitle=Defeat", lost);
        Assert.Contains("MainTower~lose 2 hp=0", lost);
        Assert.True(GamePlayManager.isGameOver);
        // Giving up from the loss panel shows Game over, and BackToMap on that panel returns to
        // the level map.
        Assert.Contains("GameOverTitle=Game over", Do("tap GiveUp"));
        Assert.StartsWith("== SelectLevel ==", Do("tap BackToMap"));
    }

    [Fact]
    public void ACountdownLevelIsLostWhenTimeRunsOut()
    {
        OpenMap();
        PlayLevel(5, 1);
        // A 500-second stun keeps the first monster from reaching the base, so only the countdown
        // can end the level. It runs out between 100 and 175 seconds, and a lost level stores 0
        // stars.
        FirstMonster().StunEnemy(500f);
        Assert.DoesNotContain("LoseTitle", Do("wait 100"));
        Assert.Contains("LoseTitle=Defeat", Do("wait 75"));
        Assert.Equal(0, SaveLocalGame.arrStarEasy[4]);
    }

    [Fact]
    public void EndlessStartsItsWavesAgainAndEndsWhenTheBaseFallsAndPaysByKills()
    {
        SelectMapController.levelUnlock = 31;
        OpenMap();
        Do("tap Endless", "tap Next", "tap Hero1", "tap Play");
        FirstMonster().hp = 0;
        Do("wait 0.1");
        Assert.Equal(1, GamePlayManager.countMonsters);

        // after the last wave the first comes again: every endless map's first wave starts with Monster1001
        Game.health = 1000;
        // High base health keeps the run alive for up to 3000 frames, until countIndexEnless shows
        // the waves have started over.
        StepUntil(() => GamePlayManager.countIndexEnless > 0, 3000);
        List<GameObject> walking = new List<GameObject>(GamePlayManager.arrEnemies);
        // The monsters walking at that moment are remembered so that the first new one can be
        // picked out.
        StepUntil(() => !GamePlayManager.arrEnemies.TrueForAll(walking.Contains), 300);
        Assert.Equal("1001", GamePlayManager.arrEnemies.Find(monster => !walking.Contains(monster)).GetComponent<Enemy>().ID);
        // With health 1, the next monster to reach the base ends the run, and in endless mode that
        // ending counts as Victory.
        Game.health = 1;
        string won = Do("wait 40");
        Assert.Contains("WinTitle=Victory", won);
        Assert.Contains("RewardValue1=3", won);
        Assert.Equal(3, SaveLocalGame._goldGame);
    }

    [Fact]
    public void PauseDoubleSpeedSoundRestartAndHome()
    {
        OpenMap();
        PlayLevel(1, 1);
        string paused = Do("wait 2", "tap Pause");
        // Pausing sets Time.timeScale to 0, so a 5-second wait leaves the battle clock at 00:00.
        // The button's sprite shows the state it switches to.
        Assert.Contains("[Pause]:UI_Battle_zanting", paused);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Time=00:00", Do("wait 5"));
        Assert.Contains("[Pause]:UI_Battle_play", Do("tap Pause"));

        // X2 sets timeScale to 2, and a second tap switches it back.
        Assert.Contains("[X2]:UI_Battle_X2", Do("tap X2"));
        Assert.Equal(2f, Time.timeScale);
        Assert.Contains("[X2]:UI_Battle_X1", Do("tap X2"));

        Assert.Contains("[Sound]:mucsic off", Do("tap Sound"));
        Assert.Equal(0f, AudioController.Instance.Volume);
        Assert.Contains("[Sound]:music on", Do("tap Sound"));

        // Menu opens a pause panel with Resume and stops time; escape opens the same panel.
        Assert.Contains("[Resume]", Do("tap Menu"));
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("[Resume]", Do("tap Resume"));
        Assert.Contains("[Resume]", Do("key escape"));
        // Restart reopens the battle with its clock at 00:00. Home returns to the map and restores
        // timeScale 1.
        string restarted = Do("tap Restart");
        Assert.StartsWith("== GamePlay ==", restarted);
        Assert.Contains("Time=00:00", restarted);
        Assert.StartsWith("== SelectLevel ==", Do("tap Menu", "tap Home"));
        Assert.Equal(1f, Time.timeScale);
    }
}
