using UnityEngine;

public class SettingGame : MonoBehaviour
{
    #region Variables

    // by PropMap.type: a prop's health and the gold it drops when broken
    public static float[] healthProps = { 100f, 200f, 300f };
    public static float[] goldProps = { 20f, 40f, 60f };
    // which part the Upgrade screen opens on (SelectMapController.Upgrade sets 1)
    public static int typeOpenShop;

    #endregion
}
