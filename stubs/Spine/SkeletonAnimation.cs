// Stand-in for Spine's SkeletonAnimation (global namespace, as Skill.cs and MenuLogo.cs use it): drives a placeholder AnimationState.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();
    public Spine.Skeleton skeleton = new Spine.Skeleton();
    public bool loop;
    public float timeScale = 1;

    // The animation name last set, serialized as in spine-unity, so that a copy of a prefab starts it.
    [SerializeField]
    private string animationName;

    public string AnimationName
    {
        get
        {
            Spine.TrackEntry current = state.GetCurrent(0);
            return current == null ? null : current.animation.name;
        }
        set
        {
            animationName = value;
            if (value == AnimationName)
            {
                return;
            }
            if (string.IsNullOrEmpty(value))
            {
                state.ClearTracks();
                return;
            }
            state.SetAnimation(0, value, loop);
        }
    }

    private void Awake()
    {
        if (state.GetCurrent(0) == null && !string.IsNullOrEmpty(animationName))
        {
            state.SetAnimation(0, animationName, loop);
        }
    }

    private void Update()
    {
        state.Update(Time.deltaTime * timeScale);
    }
}
