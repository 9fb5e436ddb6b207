// Stand-in for 2D Toolkit's tk2dButton: when its object is touched it sends messageName to targetObject.
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
    public GameObject targetObject;
    public string messageName;

    // The host delivers a touch as SendMessage("OnMouseDown").
    private void OnMouseDown()
    {
        if (targetObject != null && !string.IsNullOrEmpty(messageName))
        {
            targetObject.SendMessage(messageName);
        }
    }
}
