// Stand-in for 2D Toolkit's tk2dUIItem: when its object is touched it raises OnClick and sends its method name, with the item, to its target.
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
    public GameObject sendMessageTarget;
    public string SendMessageOnClickMethodName;

    public event System.Action OnClick;

    // The host delivers a touch as SendMessage("OnMouseDown").
    private void OnMouseDown()
    {
        OnClick?.Invoke();
        if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
        {
            sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
        }
    }
}
