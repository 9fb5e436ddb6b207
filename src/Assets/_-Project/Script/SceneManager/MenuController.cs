/*
 * Plays the menu music. The first touch loads SelectLevel and unsubscribes, so later touches
 * during the load do nothing. isStart stays false until Start runs, which ignores earlier touches.
 */
using UnityEngine;

public class MenuController : MonoBehaviour
{
    public GameObject touchTxt;

    bool isStart;
    void Start()
    {
        AudioController.PlayMusic("MenuBG");
        isStart = true;

    }

    void ChangeScale(Vector3 value)
    {
        transform.localScale = value;
    }

    void OnEnable()
    {
        EasyTouch.On_TouchStart += TouchMenu;
    }

    void OnDisable()
    {
        EasyTouch.On_TouchStart -= TouchMenu;
    }

    void TouchMenu(Gesture gesture)
    {
        if(isStart)
        {
            Application.LoadLevel("SelectLevel");
            AudioController.PlayMusic("ButtonTouchOn");
            EasyTouch.On_TouchStart -= TouchMenu;
        }
    }

    void Update()
    {
    }
}
