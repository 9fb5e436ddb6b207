/*
 * Tests the game's core rules by starting a level, then changing static game state or a monster's
 * fields and advancing time before checking the results. Time moves forward through Engine.Run,
 * Engine.Step or a "wait" command, and the checks read shared static fields such as
 * GamePlayManager.golds, Game.health and SaveLocalGame.arrTowerLevel. The first fact seeds those
 * fields itself and calls Start directly, while every other fact begins with OpenMap and
 * PlayLevel.
 */
using UnityEngine;
using Xunit;

// The rules that the jobs rest on: a new player's progress, monsters and the skills that hit them.
public class RulesTests : Play
{
    [Fact]
    public void ANewPlayerOwnsAllButTheShopHeroesAndHasARateFlag()
    {
        // The seeded values differ from the expected ones, so passing proves that Start overwrote
        // them.
        SaveLocalGame.arrTowerLevel = new int[13];
        SaveLocalGame._goldGame = 99;
        SelectMapController.levelUnlock = 7;
        Start();
        // Slots 5, 7 and 10 stay at zero as the heroes a new player lacks, and the other ten of
        // the 13 start at level 1.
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
        // Unity's overloaded == treats a destroyed component as null, so this checks the monster
        // was destroyed and not only removed from arrEnemies.
        Assert.True(monster == null);
        // One kill on level 1 adds 10 gold, counts once in countMonsters and adds nothing to
        // coutBoss.
        Assert.Equal(gold + 10, GamePlayManager.golds);
        Assert.Equal(1, GamePlayManager.countMonsters);
        Assert.Equal(0, GamePlayManager.coutBoss);
        Assert.NotNull(GameObject.Find("GoldIncrease(Clone)"));

        Enemy next = FirstMonster();
        // Placing the monster on waypoint pathArr[2] leaves health at 10, so reaching that point
        // alone costs the base nothing.
        next.transform.position = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[2].position;
        Do("wait 0.1");
        Assert.Equal(10, Game.health);
        // This speed carries it off the end within 0.1 s, where health drops by exactly one and
        // countMonsters stays 1, so escaping is not counted as a kill.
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
    public void PushBackMovesAMonsterBackAndAStoppedGameHoldsIt()
    {
        OpenMap();
        PlayLevel(1, 1);
        Enemy monster = FirstMonster();
        // Returns the x distance covered over the given seconds, so a negative result means the
        // monster was pushed back.
        float Walked(float seconds)
        {
            float x = monster.transform.position.x;
            Engine.Run(seconds);
            return monster.transform.position.x - x;
        }
        Assert.True(Walked(1f) > 30f);
        monster.backEnemy(1f);
        Assert.True(Walked(1f) < -30f);
        GamePlayManager.isStop = true;
        // With isStop set, a full second of engine time leaves x unchanged.
        Assert.Equal(0f, Walked(1f));
    }

    [Fact]
    public void ASkillThatTouchesAMonsterHurtsItAndSlowsOrStunsAndBurnsItAndNvmsHurtsAtItsAttackEvent()
    {
        OpenMap();
        PlayLevel(1, 2);
        Enemy monster = FirstMonster();
        GameObject[] towers = GameObject.Find("TowerManager").GetComponent<TowerManager>().towers;
        // The projectile's damage shows up in steps, with hp at 60 after 0.4 s and 55 after 0.6 s,
        // and the projectile is destroyed by 1.1 s.
        GameObject nvm = (GameObject)Object.Instantiate(towers[8].GetComponent<Tower>().arrowBaiHu, monster.transform.position, Quaternion.identity);
        nvm.GetComponent<Skill>().mDamage = 10f;
        Engine.Run(0.4f);
        Assert.Equal(60f, monster.hp);
        Engine.Run(0.2f);
        Assert.Equal(55f, monster.hp);
        Engine.Run(0.5f);
        Assert.True(nvm == null);

        GameObject prefab = towers[1].GetComponent<Tower>().effectSkill;
        // With slow false, the skill stuns and burns instead of slowing, and each call lands 40
        // damage at the monster's position.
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
        Assert.Equal(35f, monster.hp);
        // A slowed monster covers 15 to 22 units, while the push-back fact shows more than 30
        // unslowed, and hp goes from 55 to 35.
        Assert.InRange(monster.transform.position.x - x, 15f, 22f);

        Engine.Run(2f);
        Hit(false);
        // One frame lets the stun take hold before x is sampled, and the hp range leaves room for
        // burn ticks landing after the hit.
        Engine.Step(Engine.FrameStep);
        x = monster.transform.position.x;
        Engine.Run(0.8f);
        Assert.Equal(x, monster.transform.position.x);
        Assert.InRange(monster.hp, 12f, 13f);
    }

    [Fact]
    public void ShenniusSkillHitsHarderThanItsAttack()
    {
        OpenMap();
        PlayLevel(1, 4);
        Do("tap Build2", "tap Buy4");
        Tower shenniu = GameObject.Find("Shenniu(Clone)").GetComponent<Tower>();
        Skill Shot(string name)
        {
            StepUntil(() => GameObject.Find(name) != null, 1000);
            return GameObject.Find(name).GetComponent<Skill>();
        }
        // A skillPer of 0 forces the plain attack and 1 forces the skill, so with atkPower 100 the
        // attack deals 70 and the skill deals 105.
        shenniu.skillPer = 0f;
        Assert.Equal(shenniu.atkPower * 0.7f, Shot("ShenniuAttack(Clone)").mDamage);
        shenniu.skillPer = 1f;
        Assert.Equal(shenniu.atkPower * 1.5f * 0.7f, Shot("ShenniuSkill(Clone)").mDamage);
    }
}
