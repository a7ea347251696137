using UnityEngine;

/// <summary>
/// 클릭 이펙트 위치.
/// </summary>
public class MouseRClickFx : MonoBehaviour
{
	public Vector3 ClickFxoffset;
	public Vector3 MoveFxoffset;
}
