using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: the data the readers hand the scripts, a new player's progress, and monsters.
public class RulesTests : Play
{
    [Fact]
    public void AMapRowFillsMapLevelInOrderAndItsTextsAreFound()
    {
        MapLevel map = new MapLevel();
        CSVReader.getInforMap("100502", map);
        Assert.Equal(new[] { "100502", "name_05", "2", "250", "7", "1", "120", "40051", "des_05" },
            new[] { map.id, map.textMap, map.mapType, map.startGold, map.myHP, map.Type, map.mapTime, map.heroesIcon, map.desMap });
        Assert.Equal("Green Forest 5", XMLReader.GetContentText(map.textMap));
        Assert.Throws<KeyNotFoundException>(() => CSVReader.getInforMap("106101", map));
    }

    [Fact]
    public void WavesGiveTheirPathAndMonsterGroups()
    {
        Assert.Equal(new List<string> { "1-1", "1-2" }, CSVReader.getWavesIDinMap(1));
        Assert.Equal(2, CSVReader.getWavesIDinMapDiff(1, 4).Count);
        List<string> waves = CSVReader.getWavesIDinMap(10);
        string last = waves[waves.Count - 1];
        Assert.Equal(2f, CSVReader.getPathWave(waves[1]));
        List<float[,]> groups = CSVReader.getMonterIDAndCount(last);
        float[,] boss = groups[groups.Count - 1];
        Assert.Equal("2001", boss[1, 0] + "");
        Assert.Equal(1f, boss[0, 1]);
        Assert.Equal(4f, groups[0][0, 1]);
    }

    [Fact]
    public void AHeroRowSetsTowerStatsAndItsSkillAndPrice()
    {
        Tower tower = new Tower();
        CSVReader.getHero("40012", tower);
        Assert.Equal(new[] { 2f, 150f, 90f, 52f, 185f, 5001f }, new[] { tower.level, tower.buildCost, tower.sellPrice, tower.atkPower, tower.atkRange, tower.skill });
        Assert.Equal("150", CSVReader.getPriceHero("40012"));
        Skill skill = new Skill();
        CSVReader.GetSkill(tower.skill.ToString(), skill);
        Assert.Equal(5001, skill.mID);
        Assert.Equal(2f, skill.mDamagePer);
    }

    [Fact]
    public void ARewardIdSplitsIntoValuesAndChancesPerStar()
    {
        MapLevel map = new MapLevel();
        CSVReader.getInforMap("100101", map);
        Reward gold = new Reward();
        Reward hero = new Reward();
        CSVReader.getReward(map.rewardFirst.Substring(0, 4), gold, 1);
        CSVReader.getReward(map.rewardFirst.Substring(5, 4), hero, 2);
        Assert.Equal(new List<string> { "100", "200", "300" }, gold.reward1);
        Assert.Equal(new List<int> { 100, 100, 100 }, gold.percentReward1);
        Assert.Equal(new List<int> { 20, 40, 60 }, hero.percentReward2);
        Assert.Equal("0", hero.type[0]);
        Assert.Contains(".", hero.imageReward[0]);
    }

    [Fact]
    public void ANewPlayerOwnsAllButTheShopHeroesAndHasARateFlag()
    {
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 0, 1, 0, 1, 1, 0, 1, 1 }, SaveLocalGame.arrTowerLevel);
        Assert.Equal(0, SaveLocalGame._goldGame);
        Assert.Equal(1, SelectMapController.levelUnlock);
        Assert.Equal(0, ES2.Load<int>("SaveData.txt?tag=rate"));
    }

    [Fact]
    public void AMonsterDiesForItsGoldAndCountsOnceAndOneThatGetsThroughHurtsTheBase()
    {
        OpenMap();
        PlayLevel(1, 1);
        Enemy monster = FirstMonster();
        int gold = GamePlayManager.golds;
        monster.hp = -5;
        Do("wait 0.1");
        monster.mHp = -5;
        Do("wait 0.1");
        Assert.DoesNotContain(monster.gameObject, GamePlayManager.arrEnemies);
        Assert.True(monster == null);
        Assert.Equal(gold + 10, GamePlayManager.golds);
        Assert.Equal(1, GamePlayManager.countMonsters);
        Assert.Equal(0, GamePlayManager.coutBoss);
        Assert.NotNull(GameObject.Find("GoldIncrease(Clone)"));

        Enemy next = FirstMonster();
        next.transform.position = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[2].position;
        Do("wait 0.1");
        Assert.Equal(10, Game.health);
        next.speed = 100000f;
        Do("wait 0.1");
        Assert.True(next == null);
        Assert.Equal(9, Game.health);
        Assert.Equal(1, GamePlayManager.countMonsters);
    }

    [Fact]
    public void OnACountdownMapAKillAddsTime()
    {
        OpenMap();
        PlayLevel(5, 1);
        FirstMonster().hp = 0;
        string shown = Do("wait 1.5");
        Assert.Contains("TimeIncrease=+1", shown);
        Assert.Contains("Time=02:48", shown);
    }

    [Fact]
    public void SlowHalvesAMonstersStepStunStopsItBurnHurtsItBackMovesItBackAndAStoppedGameHoldsIt()
    {
        OpenMap();
        PlayLevel(1, 1);
        Enemy monster = FirstMonster();
        float Walked(float seconds)
        {
            float x = monster.transform.position.x;
            Engine.Run(seconds);
            return monster.transform.position.x - x;
        }
        float normal = Walked(1f);
        Assert.InRange(normal, 30f, 40f);
        monster.slowEnemy(1f);
        Assert.InRange(Walked(1f), normal / 2f - 1f, normal / 2f + 1f);
        Assert.InRange(Walked(1f), normal - 1f, normal + 1f);
        monster.StunEnemy(1f);
        Assert.Equal(0f, Walked(1f));
        monster.backEnemy(1f);
        Assert.True(Walked(1f) < -30f);
        monster.BurnEnemy(2f);
        Engine.Run(2f);
        Assert.InRange(monster.hp, 53f, 55f);
        Engine.Run(1f);
        Assert.InRange(monster.hp, 53f, 55f);
        GamePlayManager.isStop = true;
        Assert.Equal(0f, Walked(1f));
    }

    [Fact]
    public void ASkillThatTouchesAMonsterHurtsItAndSlowsOrStunsAndBurnsIt()
    {
        OpenMap();
        PlayLevel(1, 2);
        Enemy monster = FirstMonster();
        GameObject prefab = GameObject.Find("TowerManager").GetComponent<TowerManager>().towers[1].GetComponent<Tower>().effectSkill;
        Skill Hit(bool slow)
        {
            Skill skill = ((GameObject)Object.Instantiate(prefab, monster.transform.position, Quaternion.identity)).GetComponent<Skill>();
            skill.mDamage = 40f;
            skill.hasSlow = slow;
            skill.hasStun = !slow;
            skill.hasBurning = !slow;
            return skill;
        }
        Hit(true);
        float x = monster.transform.position.x;
        Engine.Run(1f);
        Assert.Equal(40f, monster.hp);
        Assert.InRange(monster.transform.position.x - x, 15f, 22f);

        Engine.Run(2f);
        Hit(false);
        Engine.Step(Engine.FrameStep);
        x = monster.transform.position.x;
        Engine.Run(0.8f);
        Assert.Equal(x, monster.transform.position.x);
        Assert.InRange(monster.hp, 17f, 18f);
    }
}
