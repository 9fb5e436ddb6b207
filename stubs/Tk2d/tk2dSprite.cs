// Stand-in for 2D Toolkit (tk2d) sprites: the renderer is plain; sprites only remember what they show.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    // Stand-in only: the name of the sprite shown (the host sets the first one, SetSprite changes it).
    public string spriteName;
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;

    public tk2dSpriteCollectionData Collection { get; set; }

    public void SetSprite(string name)
    {
        spriteName = name;
    }

    public void Build()
    {
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
    public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}

public class tk2dSpriteCollectionData : Object
{
}
