/*
 * Whenever a Spine track completes, compares the state's ToString with "run 1". On a match it sets
 * track 0 to loop "run 2". The handler is added on enable and removed on disable.
 */
using UnityEngine;

using Spine;

public class MenuLogo : MonoBehaviour
{

    void OnEnable()
    {
        GetComponent<SkeletonAnimation>().state.Complete += CompleteSkill;
    }

    void OnDisable()
    {
        GetComponent<SkeletonAnimation>().state.Complete -= CompleteSkill;
    }

    private void CompleteSkill(Spine.AnimationState state, int trackIndex, int count)
    {
        if (state.ToString() == "run 1")
        {
            GetComponent<SkeletonAnimation>().state.SetAnimation(0, "run 2", true);
        }
    }

    void Update()
    {
    }
}
