/*
 * Loads the "Menu" scene asynchronously and clips the bar to the progress. Progress 0.4 gives a
 * rect starting at -0.6, so 0.4 of its width overlaps 0 to 1.
 */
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
        AsyncOperation asyncLoad = Application.LoadLevelAsync("Menu");
        while(!asyncLoad.isDone )
        {
            _bar.ClipRect = new Rect(asyncLoad.progress - 1.0f, 0.0f, 1.0f, 1.0f);
            // Yielding a bool resumes next frame, so the bar updates once per frame until isDone.
            yield return asyncLoad.isDone;
        }

    }


    void Update()
    {

    }
}
