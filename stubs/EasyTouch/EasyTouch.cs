// Stand-in for EasyTouch: the host's touch reaches the scripts as On_TouchStart and On_SimpleTap with the touched object.
using UnityEngine;

public static class EasyTouch
{
    public delegate void TouchStartHandler(Gesture gesture);
    public delegate void SimpleTapHandler(Gesture gesture);

    public static event TouchStartHandler On_TouchStart;
    public static event SimpleTapHandler On_SimpleTap;

    // Stand-in only: the host's touch on picked (null when nothing was touched).
    public static void Touch(GameObject picked)
    {
        On_TouchStart?.Invoke(new Gesture { pickedObject = picked });
        On_SimpleTap?.Invoke(new Gesture { pickedObject = picked });
    }
}

public class Gesture
{
    public GameObject pickedObject;
}
