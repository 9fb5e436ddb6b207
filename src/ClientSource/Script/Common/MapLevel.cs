using UnityEngine;

/// <summary>
/// Level record whose values are all kept as strings, so any numeric ones must be parsed by whoever
/// reads them.
/// </summary>
public class MapLevel : MonoBehaviour
{
    #region Variables

    public string id, textMap, minMapId, mapType, nextLevelID, startGold, goldNum, myHP, Type, mapTime, rewardFirst, rewardSecond, heroesBand, heroesIcon, desMap, diamon;

    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    #endregion
}
