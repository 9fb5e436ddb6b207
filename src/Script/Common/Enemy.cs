/*
 * Moves a monster along the waypoints of a path object found by tag, with health, speed, gold and
 * boss flag read from the monsters table by ID in Start. Each unpaused frame applies burn and
 * checks death. It then either waits out a stun, walks back toward the previous waypoint, or walks
 * on to the next one. Dying or reaching the last waypoint removes it from
 * GamePlayManager.arrEnemies, updates the shared counters or health, and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Enemy : MonoBehaviour
{
    #region Variables

    public string ID;
    public float path;
    public float mHp;
    public float speed;
    public int gold;
    public bool isBoss;
    List<Transform> pathArr;
    int indexPath;
    float hpStart;
    float timeSlow, timeStun, timeBurn, timeBack;

    public float hp
    {
        get { return mHp; }
        set { mHp = value; }
    }

    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        CSVReader.getMonster(ID, this);
        hpStart = mHp;
        // path 1 uses the tag "Path"; any other value uses "Path" plus its integer part, so 2
        // gives "Path2".
        string tagPath = path == 1 ? "Path" : "Path" + (int)path;
        pathArr = GameObject.FindGameObjectWithTag(tagPath).GetComponent<Paths>().pathArr;
        // Walking starts toward waypoint 1, so the path needs at least two points.
        indexPath = 1;
    }

    // Update is called once per frame
    void Update()
    {
        if (GamePlayManager.isStop || GamePlayManager.isGameOver)
        {
            return;
        }
        if (timeBurn > 0)
        {
            timeBurn -= Time.deltaTime;
            // Burn takes 5% of starting health per second: with hpStart 200 it removes 10 a
            // second, 30 over a 3-second burn.
            mHp -= hpStart * 0.05f * Time.deltaTime;
        }
        if (mHp <= 0)
        {
            Die();
            return;
        }
        float step = speed * Time.deltaTime;
        if (timeSlow > 0)
        {
            timeSlow -= Time.deltaTime;
            step /= 2;
        }
        // A stun stops all movement and freezes the back timer, which counts down only once the
        // stun ends.
        if (timeStun > 0)
        {
            timeStun -= Time.deltaTime;
        }
        else if (timeBack > 0)
        {
            timeBack -= Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, pathArr[indexPath - 1].position, step);
            // indexPath never drops below 1, so walking back stops at waypoint 0.
            if (transform.position == pathArr[indexPath - 1].position && indexPath > 1)
            {
                indexPath--;
            }
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, pathArr[indexPath].position, step);
            if (transform.position == pathArr[indexPath].position)
            {
                indexPath++;
                if (indexPath == pathArr.Count)
                {
                    ReachBase();
                }
            }
        }
    }

    /// <summary>
    /// Each effect setter replaces the remaining time rather than adding to it: slowEnemy(2) with 3
    /// seconds left leaves 2.
    /// </summary>
    public void slowEnemy(float s)
    {
        timeSlow = s;
    }

    public void StunEnemy(float s)
    {
        timeStun = s;
    }

    public void BurnEnemy(float s)
    {
        timeBurn = s;
    }

    public void backEnemy(float s)
    {
        timeBack = s;
    }

    void Die()
    {
        GamePlayManager.arrEnemies.Remove(gameObject);
        GamePlayManager.golds += gold;
        GameObject goldLoad = Resources.Load("Effect/GoldIncrease") as GameObject;
        GameObject o = (GameObject)Instantiate(goldLoad, transform.position, goldLoad.transform.rotation);
        o.GetComponent<GoldIncreament>().gold = gold;
        if (isBoss)
        {
            GamePlayManager.coutBoss++;
        }
        else
        {
            GamePlayManager.countMonsters++;
        }
        if (!GamePlayManager.timeIncrease)
        {
            GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().IncreaseTime();
        }
        Destroy(gameObject);
    }

    void ReachBase()
    {
        GamePlayManager.arrEnemies.Remove(gameObject);
        GamePlayManager gamePlay = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>();
        gamePlay.health--;
        gamePlay.Damage();
        Destroy(gameObject);
    }

    #endregion
}
