/*
 * On enable, shows a banner ad unless SaveLocalGame.issda is set. For normal levels (not boss, not
 * endless) it sets the Animator integer "Star" from the hard or easy star table. levelSelected is
 * 1-based, so level 1 reads index 0. On disable, the banner is destroyed under the same condition.
 */
using UnityEngine;

public class WinStars : MonoBehaviour
{

    void Start()
    {

    }

    void OnEnable()
    {
        if(!SaveLocalGame.issda)
            AdsController.ShowBanner();
        if(SelectMapController.isBoss == false && !SelectMapController.isEndless)
        {
            if(SelectMapController.isHard)
            {

                GetComponent<Animator>().SetInteger("Star",SelectMapController.arrStarHard[SelectMapController.levelSelected - 1]);
             
            }
            else
            {
                GetComponent<Animator>().SetInteger("Star", SaveLocalGame.arrStarEasy[SelectMapController.levelSelected - 1]);

            }



        }
    }

    public void nextStarAnim()
    {
        AudioController.Play("Star");
    }

    void OnDisable()
    {
        if (!SaveLocalGame.issda)
            AdsController.DestroyBanner();
    }
}
