// Stand-in for the 2D Toolkit library: its camera, sprite, text mesh (which prints what it shows) and button.
using UnityEngine;

public class tk2dSprite : MonoBehaviour { }

public class tk2dCamera : MonoBehaviour { }

public class tk2dTextMesh : MonoBehaviour
{
    string label;

    public string text
    {
        get => label;
        set => Debug.Log("[text] " + name + ": " + (label = value));
    }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);

    public event ButtonHandlerDelegate ButtonDownEvent;

    void OnMouseDown() => ButtonDownEvent?.Invoke(this);
}
