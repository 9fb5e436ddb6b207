/*
 * Runs one battle of a tower-defense style level, driven by the mode and level stored in
 * SelectMapController. Awake resets the static match flags and spawns the map prefab. Start loads
 * the map row, the wave ID list and three reward rows through CSVReader, then starts the spawn
 * chain and the one-second clock. Spawning is a self-rescheduling Invoke chain: InstanceEnemy
 * calls SinhQuai for each enemy, moves to the next group, and calls GetContentWave for the next
 * wave. At the end it either loops (endless and boss) or sets isWin. Update polls isWin to show
 * the win panel, pay out through Reward and record stars, while CoutTime and Damage end the match
 * by timeout or lost health.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ES2Types;
using Spine;

/// <summary>
/// Public static fields can be read and written by other scripts and outlive a scene load, so Awake
/// resets them at the start of each battle.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
        /// <summary>
        /// Four-character slices of rewardID, taken at offsets 0, 5 and 10 in Start; each is passed
        /// to CSVReader.getReward with its slot number 1, 2 or 3.
        /// </summary>
        private string rewardID1;
        private string rewardID2;
        private string rewardID3;
        /// <summary>
        /// Taken from map.rewardFirst when the selected level equals the unlock level, otherwise
        /// from map.rewardSecond; it must be at least 14 characters long for the three Substring
        /// calls in Start.
        /// </summary>
        private string rewardID;
        /// <summary>
        /// Filled by CSVReader.getReward; Reward(star) reads each one's percentage and value at
        /// index star, which is 0, 1 or 2.
        /// </summary>
        private Reward reward1;
        private Reward reward2;
        private Reward reward3;
        /// <summary>
        /// Index into listWavesID of the wave being spawned; endless and boss modes set it back to
        /// 0 to replay the list, while currentWave is the number shown on screen.
        /// </summary>
        private int wave;
        /// <summary>
        /// Enemies already spawned from the current group, compared with
        /// listCountInWave[currentCount] to decide whether the group is finished.
        /// </summary>
        private int countEnemy = 0;
        /// <summary>
        /// Index of the current group in listEnemyInWave and listCountInWave; those lists are only
        /// appended to, so this index keeps growing across waves.
        /// </summary>
        private int currentCount;
        public GameObject effectAppear;
        /// <summary>
        /// Damage and the star grading read health but nothing in this class lowers it after Start;
        /// the star thresholds compare it with healthMax.
        /// </summary>
        [HideInInspector]
        public int health;
        /// <summary>
        /// Starting health, captured in Start after health is parsed, so the full-health check
        /// means the player never lost a point.
        /// </summary>
        private int healthMax;
        /// <summary>
        /// First waypoint of the current wave's path, used as the spawn point by SinhQuai.
        /// </summary>
        private Transform posFirst;
	    /// <summary>
	    /// List of live enemies; it is recreated in Awake. Wave advance on type "0" maps, and the
	    /// normal-level win, both wait for it to be empty.
	    /// </summary>
	    public static List<GameObject> arrEnemies = new List<GameObject>();
        public static bool isSound = true;
        public static bool isStop = false;
        /// <summary>
        /// Current gold, set from map.startGold in Start and written to txtGold every frame.
        /// </summary>
        public static int golds = 0;
        /// <summary>
        /// Counters reset in Awake; Reward(4) turns them into the gold and gem payout for boss and
        /// endless runs.
        /// </summary>
        public static int coutBoss = 0;
        public static int countMonsters = 0;
        public tk2dTextMesh txtGold;
        public tk2dTextMesh txtWave;
        /// <summary>
        /// One-based wave number shown as "n/total", or "n/00" in endless and boss modes.
        /// </summary>
        public static int currentWave;
        public GameObject panelWin;
        /// <summary>
        /// Set when spawning runs out, when the endless or boss clock hits zero, or when endless
        /// health is gone; Update handles it and clears it.
        /// </summary>
        public static bool isWin = false;
        /// <summary>
        /// Path number read per wave, from 1 to 8; it selects the tagged Paths object and the start
        /// icon, and is copied onto each spawned effect.
        /// </summary>
        private float path;
        public GameObject[] arrMap;
        public MapLevel map;
        public Reward reward;
        /// <summary>
        /// Enemy IDs and counts for each group, filled in step by GetContentWave, so entry i of
        /// each list describes the same group.
        /// </summary>
        List<string> listEnemyInWave = new List<string>();
        List<int> listCountInWave = new List<int>();
        List<string> listWavesID = new List<string>();
        /// <summary>
        /// One 2D array per group from CSVReader; GetContentWave takes cell [1,0] as the enemy ID
        /// and cell [0,1] as the count.
        /// </summary>
        List<float[,]> contentWave = new List<float[,]>();
        /// <summary>
        /// Level number padded to two digits, so level 7 gives "07" and builds map ID "100701" in
        /// normal mode.
        /// </summary>
        private string levelGet;
        public tk2dTextMesh timeTextMesh;
        /// <summary>
        /// Clock in seconds. It counts down from map time plus 50 when the map has a time,
        /// otherwise it counts up from 0.
        /// </summary>
        private int timeCount;
        public static bool timeIncrease = false;
        /// <summary>
        /// Number of times endless or boss mode has wrapped back to the first wave.
        /// </summary>
        public static int countIndexEnless = 0;
        /// <summary>
        /// True while an InstanceTimeLabel call is pending, so that bonus seconds arriving within
        /// that second are added together.
        /// </summary>
        private bool InCreasing = false;
        /// <summary>
        /// Bonus seconds gathered by IncreaseTime and not yet added to timeCount.
        /// </summary>
        private int timeLocal;
        public GameObject timeIncreaseObject;
        public GameObject StartIcon;
        public GameObject StartIcon2;
        public GameObject StartIcon3;
        /// <summary>
        /// Three reward slots shown on the win panel; valueRewards holds the matching amount texts,
        /// index for index.
        /// </summary>
        public GameObject[] Rewards;
        public tk2dTextMesh[] valueRewards;
        private GameObject towerMain;
        /// <summary>
        /// Once true, InstanceEnemy stops spawning and Damage no longer changes the tower animation
        /// or ends the match.
        /// </summary>
        public static bool isGameOver = false;
        public GameObject loseOb;
        public GameObject GameOverOb;
        public tk2dSprite _bgMap;
        public GameObject _123Go;
        public tk2dSprite X2Btn;
        
        public tk2dSprite pauseBtn;
        public GameObject panelPause;
        public tk2dSprite soundBtn;
        private GoogleMobileAds.Api.InterstitialAd interstitial;
        /// <summary>
        /// Resets timeScale and the static flags left by a previous battle, then picks a background
        /// sprite and spawns a map prefab at the prefab's own position and rotation. Boss types 0
        /// to 5 use arrMap 60, 61, 54, 32, 54 and 16; endless types 0 to 3 use 62 to 65.
        /// </summary>
        void Awake()
        {
            Time.timeScale = 1;
            arrEnemies = new List<GameObject>();
            coutBoss = 0;
            countMonsters = 0;
            isWin = false;
            isGameOver = false;
            timeIncrease = false;
            isStop = false;
            if (SelectMapController.isBoss)
            {
                if (SelectMapController.isBossType == 0)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                    Instantiate(arrMap[60], arrMap[60].transform.position,
                    arrMap[60].transform.rotation);
                }
                else if (SelectMapController.isBossType == 1)
                {
                    _bgMap.SetSprite("Map_Ground_forrest");
                    Instantiate(arrMap[61], arrMap[61].transform.position,
                    arrMap[61].transform.rotation);
                }
                else if (SelectMapController.isBossType == 2)
                {
                    _bgMap.SetSprite("Map_Ground_03");
                    Instantiate(arrMap[54], arrMap[54].transform.position,
                    arrMap[54].transform.rotation);
                }
                else if (SelectMapController.isBossType == 3)
                {
                    _bgMap.SetSprite("Map_Ground_forrest");
                    Instantiate(arrMap[32], arrMap[32].transform.position,
                    arrMap[32].transform.rotation);
                }
                else if (SelectMapController.isBossType == 4)
                {
                    _bgMap.SetSprite("Map_Ground_03");
                    Instantiate(arrMap[54], arrMap[54].transform.position,
                    arrMap[54].transform.rotation);
                }
                else if (SelectMapController.isBossType == 5)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                    Instantiate(arrMap[16], arrMap[16].transform.position,
                    arrMap[16].transform.rotation);
                }
            }
            else if (SelectMapController.isEndless)
            {
                if (SelectMapController.isEndlessType == 0)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                    Instantiate(arrMap[62], arrMap[62].transform.position,
                    arrMap[62].transform.rotation);
                }
                else if (SelectMapController.isEndlessType == 1)
                {
                    _bgMap.SetSprite("Map_Ground_forrest");
                    Instantiate(arrMap[63], arrMap[63].transform.position,
                    arrMap[63].transform.rotation);
                }
                else if (SelectMapController.isEndlessType == 2)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                    Instantiate(arrMap[64], arrMap[64].transform.position,
                    arrMap[64].transform.rotation);
                }
                else if (SelectMapController.isEndlessType == 3)
                {
                    _bgMap.SetSprite("Map_Ground_03");
                    Instantiate(arrMap[65], arrMap[65].transform.position,
                    arrMap[65].transform.rotation);
                }
            }
            else
            {
                // A level of 0 is treated as level 1, so the index levelSelected - 1 below is
                // never negative.
                if (SelectMapController.levelSelected == 0)
                {
                    SelectMapController.levelSelected = 1;
                }
                // Backgrounds change in blocks of ten levels; a level above 60 keeps the current
                // sprite but still spawns arrMap[level - 1].
                if (SelectMapController.levelSelected > 0 && SelectMapController.levelSelected < 11)
                {
                    _bgMap.SetSprite("Map_Ground_forrest");
                }
                else if (SelectMapController.levelSelected > 10 && SelectMapController.levelSelected < 21)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                }
                else if (SelectMapController.levelSelected > 20 && SelectMapController.levelSelected < 31)
                {
                    _bgMap.SetSprite("Map_Ground_03");
                }
                else if (SelectMapController.levelSelected > 30 && SelectMapController.levelSelected < 41)
                {
                    _bgMap.SetSprite("Map_Ground_forrest");
                }
                else if (SelectMapController.levelSelected > 40 && SelectMapController.levelSelected < 51)
                {
                    _bgMap.SetSprite("Map_Ground_02");
                }
                else if (SelectMapController.levelSelected > 50 && SelectMapController.levelSelected < 61)
                {
                    _bgMap.SetSprite("Map_Ground_03");
                }
                // Level n uses prefab n - 1, so level 1 uses arrMap[0].
                Instantiate(arrMap[SelectMapController.levelSelected - 1], arrMap[SelectMapController.levelSelected - 1].transform.position,
                arrMap[SelectMapController.levelSelected - 1].transform.rotation);
            }
        }
        void OnEnable()
        {
            // Paired with the removal in OnDisable, so the handler is not left attached to the
            // rating singleton after this object is disabled.
            UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
        }
        
        void OnDisable()
        {
            UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;
        }
        
        void OnUserAttemptToRate()
        {
            // Stores 1 under the rate tag; Update only prompts while the stored value is not 1, so
            // this stops later prompts.
            ES2.Save(1, "SaveData.txt?tag=rate");
        }
        
        void OnUserDeclinedToRate()
        {
            ES2.Save(1, "SaveData.txt?tag=rate");
        }
        // Use this for initialization
        void Start()
        {
            // Start relies on this order: the map row must be loaded before the time, gold, health
            // and reward fields are parsed, and GetContentWave must run before the first
            // InstanceEnemy call at 4 seconds.
            countIndexEnless = 0;
            AudioController.Play("Battle");
	        SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();           //cache interstial without showing it
	        currentWave = 1;
            wave = 0;
            map = new MapLevel();
            reward = new Reward();
            towerMain = GameObject.FindGameObjectWithTag("MainTower");
            // Pads one-digit levels, so level 5 gives "05" and level 12 gives "12".
            if (SelectMapController.levelSelected < 10)
            {
                levelGet = "0" + SelectMapController.levelSelected;
            }
            else
            {
                levelGet = SelectMapController.levelSelected + "";
            }
            // Boss and endless modes use fixed map IDs. Normal levels use "10" + level + "01", and
            // hard mode ends in "02" instead, so hard level 12 reads "101202".
            if (SelectMapController.isBoss)
            {
                switch (SelectMapController.isBossType)
                {
                    case 0:
                        CSVReader.getInforMap("400101", map);
                        break;
                    case 1:
                        CSVReader.getInforMap("300101", map);
                        break;
                    case 2:
                        CSVReader.getInforMap("300301", map);
                        break;
                    case 3:
                        CSVReader.getInforMap("300301", map);
                        break;
                    case 4:
                        CSVReader.getInforMap("300301", map);
                        break;
                    case 5:
                        CSVReader.getInforMap("300301", map);
                        break;

                }
            }
            else if (SelectMapController.isEndless)
            {
                switch (SelectMapController.isEndlessType)
                {
                    case 0:
                        CSVReader.getInforMap("200101", map);
                        break;
                    case 1:
                        CSVReader.getInforMap("200101", map);
                        break;
                    case 2:
                        CSVReader.getInforMap("200102", map);
                        break;
                    case 3:
                        CSVReader.getInforMap("200103", map);
                        break;
                }
            }
            else if(SelectMapController.isHard)
            {
                CSVReader.getInforMap("10" + levelGet + "02", map);
            }
            else
            {
                CSVReader.getInforMap("10" + levelGet + "01", map);
            }
            // int.Parse throws if map.mapTime is not a plain integer; the same holds for startGold
            // and myHP below.
            timeCount = int.Parse(map.mapTime);
            // Boss and endless modes take wave IDs from fixed pairs of arguments; normal and hard
            // levels look them up by level number.
            if (SelectMapController.isBoss)
            {
                switch (SelectMapController.isBossType)
                {
                    case 0:
                        listWavesID = CSVReader.getWavesIDinMapDiff(1, 4);
                        break;
                    case 1:
                        listWavesID = CSVReader.getWavesIDinMapDiff(1, 3);
                        break;
                    case 2:
                        listWavesID = CSVReader.getWavesIDinMapDiff(3, 3);
                        break;
                    case 3:
                        listWavesID = CSVReader.getWavesIDinMapDiff(3, 3);
                        break;
                    case 4:
                        listWavesID = CSVReader.getWavesIDinMapDiff(3, 3);
                        break;
                    case 5:
                        listWavesID = CSVReader.getWavesIDinMapDiff(3, 3);
                        break;

                }
            }
            else if (SelectMapController.isEndless)
            {
                switch (SelectMapController.isEndlessType)
                {
                    case 0:
                        listWavesID = CSVReader.getWavesIDinMapDiff(2, 2);
                        break;
                    case 1:
                        listWavesID = CSVReader.getWavesIDinMapDiff(1, 2);
                        break;
                    case 2:
                        listWavesID = CSVReader.getWavesIDinMapDiff(1, 2);
                        break;
                    case 3:
                        listWavesID = CSVReader.getWavesIDinMapDiff(1, 2);
                        break;
                }
            }
            else
            {
                listWavesID = CSVReader.getWavesIDinMap(SelectMapController.levelSelected);
            }
            golds = int.Parse(map.startGold);
            health = int.Parse(map.myHP);
            // Replaying the newest unlocked level uses the first-clear reward row; any other level
            // uses the repeat row.
            if (SelectMapController.levelSelected == SelectMapController.levelUnlock)
            {
                rewardID = map.rewardFirst;
            }
            else
            {
                rewardID = map.rewardSecond;
            }
            // The three IDs are four characters each at offsets 0, 5 and 10, so the characters at
            // positions 4 and 9 are skipped.
            rewardID1 = rewardID.Substring(0, 4);
            rewardID2 = rewardID.Substring(5, 4);
            rewardID3 = rewardID.Substring(10, 4);
            reward1 = new Reward();
            reward2 = new Reward();
            reward3 = new Reward();
            CSVReader.getReward(rewardID1, reward1, 1);
            CSVReader.getReward(rewardID2, reward2, 2);
            CSVReader.getReward(rewardID3, reward3, 3);
            // Loads wave 0 and places the first start icon.
            GetContentWave();
            // The countdown overlay is hidden at 3 seconds and spawning starts at 4 seconds; the
            // clock also starts at 4 seconds, on the last line of Start.
            Invoke("InstanceEnemy", 4f);
            AudioController.Play("123Go");
            Invoke("DeActive", 3f);
            healthMax = health;
            // A map time of 120 becomes 170, so the first tick shows 02:49; a map time of 0 makes
            // the clock count up instead.
            if (timeCount != 0)
            {
                timeIncrease = false;
                timeCount += 50;
            }
            else
            {
                timeIncrease = true;
            }
            // isSound is static, so the mute choice carries into the next battle and the button
            // sprite is set to match it.
            if (isSound)
            {
                AudioController.Instance.Volume = 1;
                soundBtn.SetSprite("music on");
            }
            else
            {
                AudioController.Instance.Volume = 0;
                soundBtn.SetSprite("mucsic off");
            }
            InvokeRepeating("CoutTime", 4f, 1f); // moi 1 giay ham CoutTime chay 1 lan
        }

    /// <summary>
    /// Toggles volume between 0 and 1 along with the static isSound flag; when sound comes back on,
    /// the battle music is restarted if it is no longer playing.
    /// </summary>
    private void SoundBtn()
    {
        AudioController.Play("ButtonCommon");
        if (isSound)
        {
            AudioController.Instance.Volume = 0;
            isSound = false;
            soundBtn.SetSprite("mucsic off");
        }
        else
        {
            AudioController.Instance.Volume = 1;
            isSound = true;
            soundBtn.SetSprite("music on");
            if(!AudioController.IsPlaying("Battle"))
            {
                AudioController.Play("Battle");
            }
        }
    }

    private void DeActive()
        {
            // Hides the countdown overlay one second before the first spawn.
            _123Go.SetActive(false);
        }
        // get id/count enemy/path out

        private void GetContentWave()
        {
            // Loads the groups and path for listWavesID[wave]. It places the matching start icon
            // on the path's first waypoint and rotates it toward the second waypoint. For example,
            // a direction of (0, 1) gives Atan2 = 90 degrees. Each path needs at least two
            // waypoints.
            contentWave = CSVReader.getMonterIDAndCount(listWavesID[wave]);
            path = CSVReader.getPathWave(listWavesID[wave]);
            // Paths 1 and 2 have their own icons, and paths 3 to 8 share StartIcon3; any other
            // path value leaves posFirst as it was.
            if (path == 1)  //normal
            {
                posFirst = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[0];
                StartIcon.transform.position = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc = GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc.y, direc.x) * Mathf.Rad2Deg;
                StartIcon.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                // Each icon is moved away again after 3 seconds by the matching BackStartIcon
                // method.
                Invoke("BackStartIcon", 3f);
            }
            else if (path == 2) //path2
            {
                posFirst = GameObject.FindGameObjectWithTag("Path2").GetComponent<Paths>().pathArr[0];
                StartIcon2.transform.position = GameObject.FindGameObjectWithTag("Path2").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc2 = GameObject.FindGameObjectWithTag("Path2").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path2").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc2.y, direc2.x) * Mathf.Rad2Deg;
                StartIcon2.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon2", 3f);
            }
            else if (path == 3)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path3").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path3").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path3").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path3").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            else if (path == 4)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path4").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path4").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path4").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path4").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            else if (path == 5)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path5").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path5").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path5").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path5").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            else if (path == 6)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path6").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path6").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path6").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path6").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            else if (path == 7)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path7").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path7").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path7").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path7").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            else if (path == 8)
            {
                posFirst = GameObject.FindGameObjectWithTag("Path8").GetComponent<Paths>().pathArr[0];
                StartIcon3.transform.position = GameObject.FindGameObjectWithTag("Path8").GetComponent<Paths>().pathArr[0].position;
                Vector3 direc3 = GameObject.FindGameObjectWithTag("Path8").GetComponent<Paths>().pathArr[1].position - GameObject.FindGameObjectWithTag("Path8").GetComponent<Paths>().pathArr[0].position;
                float angleDirec = Mathf.Atan2(direc3.y, direc3.x) * Mathf.Rad2Deg;
                StartIcon3.transform.eulerAngles = new Vector3(0, 0, angleDirec);
                Invoke("BackStartIcon3", 3f);
            }
            // Appends rather than replaces. For example, wave 0 with groups A×5 and B×3 gives
            // lists [A, B] and [5, 3]; the next wave's C×4 makes them [A, B, C] and [5, 3, 4], and
            // currentCount steps from 1 to 2.
            for (int i = 0; i < contentWave.Count; i++)
            {
                listEnemyInWave.Add(contentWave[i][1, 0]+"");
                listCountInWave.Add(int.Parse(contentWave[i][0, 1] + ""));
            }
        }

        private void BackStartIcon()
        {
            // Hides the icon by moving it to x = -821 rather than deactivating it, so the next
            // wave can reposition it.
            StartIcon.transform.position = new Vector3(-821f,0f,0f);
        } 

        private void BackStartIcon2()
        {
            StartIcon2.transform.position = new Vector3(-821f, 0f,0f);
        }

        private void BackStartIcon3()
        {
            StartIcon3.transform.position = new Vector3(-821f, 0f,0f);
        }

    /// <summary>
    /// Swaps the lose panel for the game-over panel.
    /// </summary>
    public void showUIGameOver()
    {
        GameOverOb.SetActive(true);
        loseOb.SetActive(false);
    }
        private void InstanceEnemy()
        {
             // Each call does one step: it spawns, advances a group or a wave, loops, or declares
             // the win. Every branch except the last schedules the next call, so the chain ends
             // when isWin is set or the game is over.
             if(!isGameOver)
            {
                // After the last group of a wave, countEnemy equals that group's count, so the
                // next call falls through to the group or wave branches.
                if (countEnemy < listCountInWave[currentCount])
                {
                    SinhQuai();
                }
                else if (currentCount < listCountInWave.Count - 1)
                {
                    currentCount++;
                    countEnemy = 0;
                    SinhQuai();
                }
                else if (wave < listWavesID.Count - 1)
                {
                    // On type "0" maps the next wave waits until every enemy is gone, checking
                    // once a second. Other map types move on after 2 seconds no matter how many
                    // enemies are left.
                    if (map.Type == "0")
                    {
                        if (arrEnemies.Count == 0)
                        {
                            wave++;
                            GetContentWave();
                            Invoke("InstanceEnemy", 3f);
                            currentWave++;
                        }
                        else
                        {
                            Invoke("InstanceEnemy", 1f);
                        }
                    }
                    else
                    {
                        wave++;
                        GetContentWave();
                        Invoke("InstanceEnemy", 2f);
                        currentWave++;
                    }
                }
                else if (SelectMapController.isEndless || SelectMapController.isBoss)
                {
                    wave = 0;
                    GetContentWave();
                    Invoke("InstanceEnemy", 2f);
                    countIndexEnless++;
                }
                else
                {
                    // Normal levels end here; Update still waits for arrEnemies to empty before
                    // showing the win panel.
                    isWin = true;
                }
            }
        }
        private void SinhQuai()
        {
            // Spawns the appear effect at posFirst with the group's enemy ID and path. It then
            // reschedules InstanceEnemy, so enemies appear one second apart in scaled time.
            AudioController.Play("MonsterOut");
            GameObject o = (GameObject)Instantiate(effectAppear, posFirst.position, effectAppear.transform.rotation);
            o.GetComponent<EnemyEffectAppear>().ID = listEnemyInWave[currentCount];
            o.GetComponent<EnemyEffectAppear>().path = path;
            Invoke("InstanceEnemy", 1f);
            countEnemy++;
        }
        /// <summary>
        /// Switches between speeds 1 and 2; while paused (timeScale 0) neither branch matches and
        /// nothing changes.
        /// </summary>
        public void X2Speed()
        {
            AudioController.Play("ButtonCommon");
            if (Time.timeScale == 1)
            {
                Time.timeScale = 2;
                X2Btn.SetSprite("UI_Battle_X2");
            }
            else if (Time.timeScale == 2)
            {
                Time.timeScale = 1;
                X2Btn.SetSprite("UI_Battle_X1");
            }
        }

        /// <summary>
        /// Pauses at timeScale 0, or resumes at exactly 1, so after resuming the speed button
        /// always shows X1 even if x2 was on before the pause.
        /// </summary>
        public void btnPause()
        {
            AudioController.Play("ButtonCommon");
            if (Time.timeScale != 0)
            {
                Time.timeScale = 0;
                pauseBtn.SetSprite("UI_Battle_zanting");
            }
            else
            {
                Time.timeScale = 1;
                pauseBtn.SetSprite("UI_Battle_play");
                if (Time.timeScale == 1)
                {
                    X2Btn.SetSprite("UI_Battle_X1");
                }
                else if (Time.timeScale == 2)
                {
                    X2Btn.SetSprite("UI_Battle_X2");
                }
            }
        }

        /// <summary>
        /// Opens the pause panel and freezes time; the Escape key in Update calls this as well.
        /// </summary>
        public void btnHome()
        {
            AudioController.Play("ButtonCommon");
            panelPause.SetActive(true);
            Time.timeScale = 0;
        }


        public void Restart()
        {
            AudioController.Play("ButtonCommon");
            // timeScale carries over to the next scene, so it is reset before the scene is loaded.
            Time.timeScale = 1f;
            Application.LoadLevel("GamePlay");
        }

        public void NextGame()
        {
            Time.timeScale = 1f;
            AudioController.Play("ButtonCommon");
            Application.LoadLevel("SelectLevel");
        }
        // Update is called once per frame
        void Update()
        {
            // Update polls every frame: it refreshes the gold and wave labels and finishes the
            // match once isWin is set.
            if (Input.GetKeyDown(KeyCode.Escape)) // phim di dong
            {
                btnHome();
            }
            txtGold.text = golds + "";
            if (SelectMapController.isEndless || SelectMapController.isBoss)
            {
                txtWave.text = currentWave + "/00";
            }
            else
            {
                txtWave.text = currentWave + "/" + listWavesID.Count;
            }
            // Both win paths show an interstitial unless SaveLocalGame.issda is set, and ask for a
            // rating only when none is stored and the level is a multiple of 3 above 2, such as 3,
            // 6 or 9.
            if (isWin)
            {
                // Boss and endless wins pay out at once through Reward(4) and cancel every pending
                // Invoke on this component.
                if (SelectMapController.isBoss || SelectMapController.isEndless)
                {
                if(!SaveLocalGame.issda)
                {
                    SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();        // can show with any button
                }
                    if (ES2.Load<int>("SaveData.txt?tag=rate") != 1 && SelectMapController.levelSelected > 2 && SelectMapController.levelSelected % 3 == 0)
                    {
                        UniRate.Instance.PromptIfNetworkAvailable();
                    }
                    panelWin.SetActive(true);
                    AudioController.Play("Win");
                    Reward(4);
                    isWin = false;
                    CancelInvoke();
                }
                else
                {
                    // Normal wins wait here until no enemies remain; isWin stays true, so the
                    // check repeats every frame.
                    if (arrEnemies.Count == 0)
                    {
                    if (!SaveLocalGame.issda)
                    {
                        SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();        // can show with any button
                    }
                        if (ES2.Load<int>("SaveData.txt?tag=rate") != 1 && SelectMapController.levelSelected > 2 && SelectMapController.levelSelected % 3 == 0)
                        {
                            UniRate.Instance.PromptIfNetworkAvailable();
                        }
                        // Non-"0" map types record the level index once in arrEndlessMission; the
                        // loop counts matches so that a duplicate is not added.
                        if (map.Type != "0")
                        {
                            if (SaveLocalGame.arrEndlessMission.Count == 0)
                            {
                                SaveLocalGame.arrEndlessMission.Add(SelectMapController.levelSelected - 1);
                            }
                            else
                            {
                                int countCheck = 0;
                                for (int i = 0; i < SaveLocalGame.arrEndlessMission.Count; i++)
                                {
                                    if (SaveLocalGame.arrEndlessMission[i] == SelectMapController.levelSelected - 1)
                                    {
                                        countCheck++;
                                    }
                                }
                                if (countCheck == 0)
                                {
                                    SaveLocalGame.arrEndlessMission.Add(SelectMapController.levelSelected - 1);
                                }
                            }

                        }
                        if (!SelectMapController.isHard)
                        {
                            // With healthMax 20, two thirds is about 13.33, so health 20 gives 3
                            // stars, 14 gives 2 and 13 gives 1. A stored rating is never lowered:
                            // 2 is written only over less than 3, and 1 only over less than 2.
                            if (health == healthMax)
                            {
                                SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1] = 3;
                                Reward(2);
                            }
                            else if (health >= healthMax * 2.0f / 3.0f)
                            {
                                if (SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1] < 3)
                                {
                                    SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1] = 2;
                                }
                                Reward(1);
                            }
                            else
                            {
                                if (SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1] < 2)
                                {
                                    SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1] = 1;
                                }
                                Reward(0);
                            }
                            // Beating the newest unlocked level unlocks the next one. Easy stars
                            // go to SaveLocalGame.arrStarEasy and hard stars to
                            // SelectMapController.arrStarHard.
                            if (SelectMapController.levelUnlock == SelectMapController.levelSelected)
                            {
                                SelectMapController.levelUnlock++;
                            }
                        }
                        else
                        {
                            if (health == healthMax)
                            {
                                SelectMapController.arrStarHard[SelectMapController.levelSelected - 1] = 3;
                                Reward(2);
                            }
                            else if (health >= healthMax * 2 / 3f)
                            {
                                if (SelectMapController.arrStarHard[SelectMapController.levelSelected - 1] < 3)
                                {
                                    SelectMapController.arrStarHard[SelectMapController.levelSelected - 1] = 2;
                                }
                                Reward(1);
                            }
                            else
                            {
                                if (SelectMapController.arrStarHard[SelectMapController.levelSelected - 1] < 2)
                                {
                                    SelectMapController.arrStarHard[SelectMapController.levelSelected - 1] = 1;
                                }
                                Reward(0);
                            }
                            if (SelectMapController.levelUnlockHard == SelectMapController.levelSelected)
                            {
                                SelectMapController.levelUnlockHard++;
                            }
                        }
                        panelWin.SetActive(true);
                        AudioController.Play("Win");
                        isWin = false;
                        // Only the clock is cancelled here; the spawn chain has already stopped,
                        // because InstanceEnemy set isWin without scheduling another call.
                        CancelInvoke("CoutTime"); // chi cho ham CoutTime
                    }
                }
            }

        }


        private void Reward(int star)
        {
            // Star 4 is the boss and endless payout, tiered by coutBoss. Under 30 bosses pays 10
            // gold per boss plus 3 per monster, so 5 bosses and 40 monsters give 170. Higher tiers
            // pay more gold and add gems.
            if (star == 4)
            {
                Rewards[0].GetComponent<tk2dSprite>().SetSprite("UI_Battle_BigSkill__zuanshi");
                if (coutBoss < 30)
                {
                    valueRewards[0].text = (coutBoss * 10 + countMonsters * 3) + "";
                    SaveLocalGame._goldGame += coutBoss * 10 + countMonsters * 3;
                }
                else if (coutBoss < 100)
                {
                    Rewards[1].SetActive(true);
                    Rewards[1].GetComponent<tk2dSprite>().SetSprite("UI_Battle_BigSkill__hunshi");
                    // The integer Random.Range excludes its upper bound, so this gives 1 or 2
                    // gems; the later tiers give 2 to 4 and 5 to 9 gems.
                    int randomReward = UnityEngine.Random.Range(1, 3);
                    valueRewards[1].text = randomReward + "";
                    SaveLocalGame._gemGame += randomReward;

                    valueRewards[0].text = (coutBoss * 20 + countMonsters * 5) + "";
					SaveLocalGame._goldGame += coutBoss * 20 + countMonsters * 5;
                }
                else if (coutBoss < 500)
                {
                    Rewards[1].SetActive(true);
                    Rewards[1].GetComponent<tk2dSprite>().SetSprite("UI_Battle_BigSkill__hunshi");
                    int randomReward = UnityEngine.Random.Range(2, 5);
                    valueRewards[1].text = randomReward + "";
                    SaveLocalGame._gemGame += randomReward;

                    valueRewards[0].text = (coutBoss * 30 + countMonsters * 6) + "";
				    SaveLocalGame._goldGame += coutBoss * 30 + countMonsters * 6;
                }
                else
                {
                    Rewards[1].SetActive(true);
                    Rewards[1].GetComponent<tk2dSprite>().SetSprite("UI_Battle_BigSkill__hunshi");
                    int randomReward = UnityEngine.Random.Range(5, 10);
                    valueRewards[1].text = randomReward + "";
                    SaveLocalGame._gemGame += randomReward;

                    valueRewards[0].text = (coutBoss * 40 + countMonsters * 7) + "";
				    SaveLocalGame._goldGame += coutBoss * 40 + countMonsters * 7;
                }
                Rewards[0].SetActive(true);
            }
            else
            {
                // One roll from 0 to 99 is shared by all three slots. With percentages 80, 50 and
                // 10, a roll of 42 grants slots 1 and 2 but not slot 3.
                int randomReward123 = UnityEngine.Random.Range(0, 100);
                if (randomReward123 < reward1.percentReward1[star])
                {
                    valueRewards[0].text = "" + reward1.reward1[star];
                    // The sprite name is the image name up to its first '.', so each reward image
                    // name must contain a dot.
                    Rewards[0].GetComponent<tk2dSprite>().SetSprite(reward1.imageReward[0].Substring(0, reward1.imageReward[0].IndexOf(".")));
                    // Slot 1 adds its value to saved gold; slots 2 and 3 instead raise the tower
                    // level at index type[0] by one, capped at 6.
                    SaveLocalGame._goldGame += int.Parse(reward1.reward1[star]);
                    Rewards[0].SetActive(true);
                }
                else
                {
                    Rewards[0].SetActive(false);
                }
                if (randomReward123 < reward2.percentReward2[star])
                {
                    Rewards[1].GetComponent<tk2dSprite>().SetSprite(reward2.imageReward[0].Substring(0, reward2.imageReward[0].IndexOf(".")));
                    if (SaveLocalGame.arrTowerLevel[int.Parse(reward2.type[0])] < 6)
                    {
                        SaveLocalGame.arrTowerLevel[int.Parse(reward2.type[0])]++;
                    }
                    valueRewards[1].text = "" + reward2.reward2[star];
                    Rewards[1].SetActive(true);
                }
                else
                {
                    Rewards[1].SetActive(false);
                }
                if (randomReward123 < reward3.percentReward3[star])
                {
                    Rewards[2].GetComponent<tk2dSprite>().SetSprite(reward3.imageReward[0].Substring(0, reward3.imageReward[0].IndexOf(".")));
                    valueRewards[2].text = "" + reward3.reward3[star];
                    if (SaveLocalGame.arrTowerLevel[int.Parse(reward3.type[0])] < 6)
                    {
                        SaveLocalGame.arrTowerLevel[int.Parse(reward3.type[0])]++;
                    }
                    Rewards[2].SetActive(true);
                }
                else
                {
                    Rewards[2].SetActive(false);
                }
            }
        }
        private void CoutTime()
        {

            // Runs once per second of scaled time, so it stops while paused and ticks twice as
            // fast at x2.
            if (timeIncrease)
            {
                timeCount++;
            }
            else
            {
                timeCount--;
            }
            int m;
            int s;
            // Formats the clock as mm:ss; 169 seconds gives m = 2 and s = 49, shown as "02:49".
            if (timeCount >= 60)
            {
                m = timeCount / 60;
                s = timeCount % 60;
            }
            else
            {
                m = 0;
                s = timeCount;
            }
            string mString = "";
            string sString = "";
            if (m < 10)
            {
                mString = "0" + m;
            }
            else
            {
                mString = m + "";
            }
            if (s < 10)
            {
                sString = "0" + s;
            }
            else
            {
                sString = "" + s;
            }
            timeTextMesh.text = mString + ":" + sString;
            // Only a countdown reaches zero. There, endless and boss runs count as a win, while
            // normal levels are lost.
            if (timeCount <= 0)
            {
                if (SelectMapController.isEndless || SelectMapController.isBoss)
                {
                    isWin = true;
                    isStop = true;
                }
                else
                {
                    isGameOver = true;
                    GameOver();
                }
            }
        }

        public void IncreaseTime()
        {
            // Bonus calls within one second are added together. Three calls give one label showing
            // 3 and add 3 seconds when InstanceTimeLabel runs.
            timeLocal++;
            if (!InCreasing)
                Invoke("InstanceTimeLabel", 1f);
            InCreasing = true;
        }

        public void Damage()
        {
            // Removing the handler before adding it keeps exactly one subscription no matter how
            // often Damage runs.
            towerMain.GetComponent<SkeletonAnimation>().state.Complete -= CompleteState;
            towerMain.GetComponent<SkeletonAnimation>().state.Complete += CompleteState;
            towerMain.GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
            AudioController.Play("Hurt");
            // Damage does not change health; it reacts to whatever value health holds when called.
            // At zero, endless ends as a win, normal levels end in game over, and boss runs only
            // play the animation and continue until the clock runs out.
            if (!isGameOver)
            {
                if (health > 0)
                {
                    towerMain.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "lose 1", false);
                }
                else
                {
                    towerMain.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "lose 2", false);
                    if (SelectMapController.isEndless)
                    {
                        isWin = true;
                        isGameOver = true;
                        isStop = true;
                    }
                    else if (!SelectMapController.isBoss)
                    {
                        isGameOver = true;
                        GameOver();
                    }
                }
            }
        }

        private void GameOver()
        {
            // Cancelling every Invoke stops both the spawn chain and the clock, so the lost match
            // freezes in place.
            AudioController.Play("GameOver");
            if(!SaveLocalGame.issda)
            {
                    SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd ();        // can show with any button
            }
            loseOb.SetActive(true);
            CancelInvoke();
        }

        private void CompleteState(Spine.AnimationState state, int trackIndex, int count)
        {
            // Branches on the state's string form, compared with the animation names set in
            // Damage. After "lose 1" the tower goes back to a looping "smile"; after "lose 2"
            // normal levels freeze time.
            if (state.ToString() == "lose 1")
            {
                towerMain.GetComponent<SkeletonAnimation>().skeleton.SetToSetupPose();
                towerMain.GetComponent<SkeletonAnimation>().state.SetAnimation(0, "smile", true);
            }
            else if (state.ToString() == "lose 2")
            {
                // neu not boss and endless thi time = 0
                if (!SelectMapController.isBoss && !SelectMapController.isEndless)
                {
                    Time.timeScale = 0;
                }
            }
        }

        private void InstanceTimeLabel()
        {
            // Shows the batched bonus label, adds it to the clock, and clears the batch so the
            // next IncreaseTime call schedules a new label.
            GameObject o = (GameObject)Instantiate(timeIncreaseObject, timeIncreaseObject.transform.position, timeIncreaseObject.transform.rotation);
            o.GetComponent<TimeIncreament>().time = timeLocal;
            timeCount += timeLocal;
            InCreasing = false;
            timeLocal = 0;
        }

        public void btnResume()
        {
            // Closes the pause panel and resumes at normal speed, so the speed button is reset to
            // X1.
            AudioController.Play("ButtonCommon");
            panelPause.SetActive(false);
            Time.timeScale = 1;
            X2Btn.SetSprite("UI_Battle_X1");
        }

        public void btnRestart()
        {
            // Both scene changes reset timeScale, so the next scene does not start paused.
            AudioController.Play("ButtonCommon");
            Application.LoadLevel("GamePlay");
            Time.timeScale = 1;
        }

        public void btnHomePause()
        {
            AudioController.Play("ButtonCommon");
            Application.LoadLevel("SelectLevel");
            Time.timeScale = 1;
        }
}
