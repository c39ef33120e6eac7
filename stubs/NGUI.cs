// Stand-in for the NGUI user interface library: sprites and labels print what they show.
using UnityEngine;

public class UISprite : MonoBehaviour
{
    string sprite;

    public string spriteName
    {
        get => sprite;
        set => Debug.Log("[sprite] " + name + ": " + (sprite = value));
    }
}

public class UILabel : MonoBehaviour
{
    string label;

    public string text
    {
        get => label;
        set => Debug.Log("[text] " + name + ": " + (label = value));
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight;

    public void Reposition()
    {
        float y = 0;
        foreach (Transform child in transform)
        {
            child.localPosition = new Vector3(0, y);
            y -= cellHeight;
        }
    }
}

public class TweenPosition : MonoBehaviour
{
    public Vector3 from, to;

    /// <summary>
    /// Jumps straight to the end position, where NGUI's TweenPosition animates there over its
    /// duration.
    /// </summary>
    public void Play(bool forward) => transform.localPosition = forward ? to : from;

    public void PlayReverse() => Play(false);
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = Object.Instantiate(prefab);
        child.transform.parent = parent.transform;
        child.SetActive(true);
        return child;
    }
}
