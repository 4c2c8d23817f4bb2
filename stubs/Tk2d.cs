// Stand-in for 2D Toolkit (tk2d sprites): sprites keep their colour, scale, sorting order and the
// name (and collection) of the sprite last set; nothing is drawn.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour { }

public class tk2dBaseSprite : MonoBehaviour
{
    /// <summary>Host side: the name of the sprite last set, and its collection (null until set with one).</summary>
    public string spriteName = "";
    public tk2dSpriteCollectionData collection;

    public Color color { get; set; } = Color.white;
    public Vector3 scale { get; set; } = Vector3.one;
    public int SortingOrder { get; set; }

    public bool SetSprite(string spriteName)
    {
        this.spriteName = spriteName;
        return true;
    }

    public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
    {
        collection = newCollection;
        this.spriteName = spriteName;
        return true;
    }

    public virtual void ForceBuild() { }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
    /// <summary>The visible part of the sprite, in 0..1 of its size.</summary>
    public Rect ClipRect { get; set; } = new Rect(0, 0, 1, 1);
}
