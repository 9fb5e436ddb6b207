/*
 * Keeps the player's progress in static fields, some on SelectMapController, that every scene
 * reads and writes. Awake loads them with Easy Save 2 when a gold entry exists and otherwise sets
 * new-player values. saveGame writes them all back, and OnApplicationQuit calls it. The object is
 * kept across scene loads so the quit message still reaches it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveLocalGame : MonoBehaviour
{
    #region Variables

    /// <summary>
    /// Each key is this prefix plus a name, e.g. "SaveData.txt?tag=gold", so every value is a tag
    /// within one file.
    /// </summary>
    const string save = "SaveData.txt?tag=";

    public static int _goldGame;
    public static int _gemGame;
    public static int[] arrStarEasy;
    public static int[] arrTowerLevel;
    public static int[] arrMissionComplete;
    public static List<int> arrEndlessMission;
    public static bool isPur;
    public static bool isPurCom;
    public static bool issda;

    #endregion

    #region Methods

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Only the gold entry decides between loading and a new player, so the other keys must all
        // have been saved along with it.
        if (ES2.Exists(save + "gold"))
        {
            _goldGame = ES2.Load<int>(save + "gold");
            _gemGame = ES2.Load<int>(save + "gems");
            arrStarEasy = ES2.Load<int[]>(save + "arrStarEasy");
            SelectMapController.arrStarHard = ES2.Load<int[]>(save + "arrStarHard");
            SelectMapController.levelUnlock = ES2.Load<int>(save + "levelUnlock");
            SelectMapController.levelUnlockHard = ES2.Load<int>(save + "levelUnlockHard");
            arrTowerLevel = ES2.Load<int[]>(save + "arrTowerLevel");
            arrMissionComplete = ES2.Load<int[]>(save + "arrMissionComplete");
            arrEndlessMission = ES2.Load<List<int>>(save + "arrEndlessMission");
            isPur = ES2.Load<bool>(save + "isPur");
            isPurCom = ES2.Load<bool>(save + "isPurCom");
            issda = ES2.Load<bool>(save + "issda");
        }
        else
        {
            NewPlayer();
        }
        // GamePlayManager reads the rate flag on every win
        if (!ES2.Exists(save + "rate"))
        {
            // An existing rate flag is kept; 0 is written only when none is saved yet.
            ES2.Save(0, save + "rate");
        }
    }

    // the progress of a player who has not played yet
    static void NewPlayer()
    {
        _goldGame = 0;
        _gemGame = 0;
        arrStarEasy = new int[60];
        SelectMapController.arrStarHard = new int[61];
        SelectMapController.levelUnlock = 1;
        SelectMapController.levelUnlockHard = 1;
        // hero levels in the shop's numbering (ShopController.UnlockProducts: 7 Lina, 5 Windrunner, 10 Enchantress);
        // 0 is not owned: those three are sold in the shop
        arrTowerLevel = new int[] { 1, 1, 1, 1, 1, 0, 1, 0, 1, 1, 0, 1, 1 };
        arrMissionComplete = new int[20];
        arrEndlessMission = new List<int>();
        isPur = false;
        isPurCom = false;
        issda = false;
    }

    // Unity sends it before the program ends: what was won since the level map opened is kept
    void OnApplicationQuit()
    {
        saveGame();
    }

    /// <summary>
    /// Writes every field under the same keys that Awake loads, so a field added to one list must
    /// be added to the other.
    /// </summary>
    public void saveGame()
    {
        ES2.Save(_goldGame, save + "gold");
        ES2.Save(_gemGame, save + "gems");
        ES2.Save(arrStarEasy, save + "arrStarEasy");
        ES2.Save(SelectMapController.arrStarHard, save + "arrStarHard");
        ES2.Save(SelectMapController.levelUnlock, save + "levelUnlock");
        ES2.Save(SelectMapController.levelUnlockHard, save + "levelUnlockHard");
        ES2.Save(arrTowerLevel, save + "arrTowerLevel");
        ES2.Save(arrMissionComplete, save + "arrMissionComplete");
        ES2.Save(arrEndlessMission, save + "arrEndlessMission");
        ES2.Save(isPur, save + "isPur");
        ES2.Save(isPurCom, save + "isPurCom");
        ES2.Save(issda, save + "issda");
    }

    #endregion
}
