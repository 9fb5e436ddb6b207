/*
 * Holds inspector-filled reward data: three lists of strings, three lists of integers, and lists
 * of image and type names. The component's own Start and Update are empty, so only other code
 * reads these lists.
 */
using UnityEngine;
using System.Collections.Generic;

public class Reward : MonoBehaviour
{
    #region Variables
    public List<string> reward1 = new List<string>();
    public List<string> reward2 = new List<string>();
    public List<string> reward3 = new List<string>();
    public List<int> percentReward1 = new List<int>();
    public List<int> percentReward2 = new List<int>();
    public List<int> percentReward3 = new List<int>();
    public List<string> imageReward = new List<string>();
    public List<string> type = new List<string>();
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
