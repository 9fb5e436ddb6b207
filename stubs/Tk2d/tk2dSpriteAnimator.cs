// Stand-in for 2D Toolkit's tk2dSpriteAnimator: the renderer is plain, so there are no frames to play.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play()
    {
    }
}
