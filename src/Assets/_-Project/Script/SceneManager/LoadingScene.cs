using UnityEngine;
using System.Collections;

public class LoadingScene : MonoBehaviour
{

    public tk2dClippedSprite _bar;
    void Start()
    {
        StartCoroutine("Loading");
    }

    void OnInitComplete()
    {

    }

    void OnHideUnity(bool isGameShown)
    {
        Debug.Log("Is game showing? " + isGameShown);
    }

    IEnumerator Loading()
    {
        AsyncOperation async1 = Application.LoadLevelAsync("Menu");
        while(!async1.isDone )
        {
            _bar.ClipRect = new Rect(async1.progress - 1.0f, 0.0f, 1.0f, 1.0f);
            yield return async1.isDone;
        }

    }


    void Update()
    {

    }
}
