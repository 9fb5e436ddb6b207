/*
 * Shows the added time as a plus-prefixed label on start; DesTroyThis removes its own object.
 */
using UnityEngine;

public class TimeIncreament : MonoBehaviour
{
    #region Variables

    public int time;
    public tk2dTextMesh timeLabel;


    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        timeLabel.text = "+" + time;
    }

    public void DesTroyThis()
    {
        Destroy(gameObject);
    }


    #endregion
}
