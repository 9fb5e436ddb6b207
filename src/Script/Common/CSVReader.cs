/*
 * Reads game data from CSV text assets under Resources/Data and copies the matching rows into
 * objects that callers pass in. Rows loads a table on first use, drops the header and blank lines,
 * and keeps the split rows in a static cache shared by every getter. Each getter then filters by
 * its key column and reads fields by position. Numeric fields parse with the invariant culture.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public static class CSVReader
{
    #region Variables

    // Data/<name>.csv without its header row, read once
    static Dictionary<string, List<string[]>> tables = new Dictionary<string, List<string[]>>();

    #endregion

    #region Methods

    // the rows of Data/<name>.csv whose column holds that value
    static List<string[]> Rows(string name, int column, string value)
    {
        List<string[]> table;
        if (!tables.TryGetValue(name, out table))
        {
            table = new List<string[]>();
            string[] lines = ((TextAsset)Resources.Load("Data/" + name)).text.Split('\n');
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim() != string.Empty)
                {
                    table.Add(lines[i].TrimEnd('\r').Split(','));
                }
            }
            tables[name] = table;
        }
        // Matching is exact, with no trimming of fields. No match gives an empty list, and every
        // getter takes [0] of it, so an unknown id throws ArgumentOutOfRangeException.
        return table.FindAll(row => row[column] == value);
    }

    static float Number(string text)
    {
        // The invariant culture keeps "1.5" readable where the local decimal separator is a comma;
        // text that is not a number throws FormatException.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static void getInforMap(string id, MapLevel map)
    {
        string[] r = Rows("maps", 0, id)[0];
        map.id = r[0];
        map.textMap = r[1];
        map.minMapId = r[2];
        map.mapType = r[3];
        map.nextLevelID = r[4];
        map.startGold = r[5];
        map.goldNum = r[6];
        map.myHP = r[7];
        map.Type = r[8];
        map.mapTime = r[9];
        map.rewardFirst = r[10];
        map.rewardSecond = r[11];
        map.heroesBand = r[12];
        map.heroesIcon = r[13];
        map.desMap = r[14];
        map.diamon = r[15];
    }

    public static List<string> getWavesIDinMap(int level)
    {
        return Rows("waves", 1, level.ToString()).ConvertAll(row => row[0]);
    }

    public static List<string> getWavesIDinMapDiff(int a, int b)
    {
        // Difficulty waves are keyed "a_b" in column 1: a = 3, b = 2 looks for "3_2".
        return Rows("waves", 1, a + "_" + b).ConvertAll(row => row[0]);
    }

    public static float getPathWave(string waveId)
    {
        return Number(Rows("waves", 0, waveId)[0][2]);
    }

    // monsters "1001:3|1002:2": per group [1, 0] the monster id, [0, 1] the count
    public static List<float[,]> getMonterIDAndCount(string waveId)
    {
        List<float[,]> groups = new List<float[,]>();
        foreach (string group in Rows("waves", 0, waveId)[0][3].Split('|'))
        {
            string[] idCount = group.Split(':');
            float[,] content = new float[2, 2];
            // The unused cells [0, 0] and [1, 1] stay 0.
            content[1, 0] = Number(idCount[0]);
            content[0, 1] = Number(idCount[1]);
            groups.Add(content);
        }
        return groups;
    }

    public static void getHero(string id, Tower tower)
    {
        string[] r = Rows("heroes", 0, id)[0];
        tower.level = Number(r[1]);
        tower.buildCost = Number(r[2]);
        tower.sellPrice = Number(r[3]);
        tower.atkPower = Number(r[4]);
        tower.atkSpeed = Number(r[5]);
        tower.atkRange = Number(r[6]);
        tower.normalAtk = Number(r[7]);
        tower.AtkPerLevel = Number(r[8]);
        tower.SkillPerLevel = Number(r[9]);
        tower.RangePerLevel = Number(r[10]);
        tower.skill = Number(r[11]);
        tower.skillPer = Number(r[12]);
    }

    public static string getPriceHero(string id)
    {
        return Rows("heroes", 0, id)[0][2];
    }

    public static void GetSkill(string id, Skill skill)
    {
        string[] r = Rows("skills", 0, id)[0];
        skill.mID = int.Parse(r[0], CultureInfo.InvariantCulture);
        skill.mDamagePer = Number(r[1]);
        skill.mBuffTime = Number(r[2]);
        skill.mBuffType = Number(r[3]);
        skill.mBufferEffect = Number(r[4]);
        skill.mDamageRange = Number(r[5]);
        skill.mCriticalPer = r[6];
        skill.mCriticalDamage = r[7];
        skill.mBulletSpeed = r[8];
    }

    // fills reward{n} and percentReward{n} with the values and chances for 1, 2 and 3 stars
    public static void getReward(string id, Reward reward, int n)
    {
        string[] r = Rows("rewards", 0, id)[0];
        // Any n other than 1 or 2 fills reward3 and percentReward3. The int cast truncates, so a
        // chance of "33.9" becomes 33. imageReward and type are replaced by one entry each,
        // whatever n is.
        List<string> values = n == 1 ? reward.reward1 : n == 2 ? reward.reward2 : reward.reward3;
        List<int> percents = n == 1 ? reward.percentReward1 : n == 2 ? reward.percentReward2 : reward.percentReward3;
        values.Clear();
        percents.Clear();
        for (int star = 0; star < 3; star++)
        {
            values.Add(r[1 + star]);
            percents.Add((int)Number(r[4 + star]));
        }
        reward.imageReward.Clear();
        reward.imageReward.Add(r[7]);
        reward.type.Clear();
        reward.type.Add(r[8]);
    }

    public static void getMonster(string id, Enemy enemy)
    {
        string[] r = Rows("monsters", 0, id)[0];
        enemy.mHp = Number(r[1]);
        enemy.speed = Number(r[2]);
        enemy.gold = (int)Number(r[3]);
        // Only the exact text "1" marks a boss; "true" or "1 " does not.
        enemy.isBoss = r[4] == "1";
    }

    #endregion
}
