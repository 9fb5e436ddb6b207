/*
 * Shows the awarded gold as a plus-prefixed label on start; DesTroyThis removes its own object.
 */
using UnityEngine;

public class GoldIncreament : MonoBehaviour
{
    #region Variables

    public int gold;
    public tk2dTextMesh goldLabel;


    #endregion

    #region Methods

    // Use this for initialization
    void Start()
    {
        goldLabel.text = "+" + gold;
    }

    public void DesTroyThis ()
    {
        Destroy(gameObject);
    }


    #endregion
}
