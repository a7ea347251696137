/*
 * Replaces the hidden system pointer with cursorImage, drawn at the mouse on each GUI pass.
 */
using UnityEngine;

[System.Serializable]
public partial class MouseCursor2 : MonoBehaviour {

    public virtual void Start() {
        Screen.showCursor = false;
    }

    public virtual void OnGUI() {
        Vector3 mp = Input.mousePosition;
        // GUI y runs top-down but mouse y runs bottom-up, hence the flip.
        Rect pos = new Rect(mp.x, Screen.height - mp.y, cursorImage.width, cursorImage.height);
        GUI.Label(pos, cursorImage);
    }
}
