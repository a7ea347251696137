// Stand-in for 2D Toolkit's sprite: its colour is kept; nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public Color color = Color.white;
}
