using UnityEngine;

// The other partial piece of MouseCursor2: the cursor picture that the prefab assigns.
public partial class MouseCursor2 : MonoBehaviour {
    public Texture2D cursorImage;
}
