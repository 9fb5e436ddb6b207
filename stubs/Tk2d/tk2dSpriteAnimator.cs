// Stand-in for 2D Toolkit's tk2dSpriteAnimator: there are no frames to show; it only remembers that it plays.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public bool Playing { get; private set; }

    public void Play()
    {
        Playing = true;
    }
}
