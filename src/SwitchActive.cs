using UnityEngine;

/// <summary>
/// 같이 꺼지는 오브젝트: turning this object on turns goDeactivate off.
/// </summary>
public class SwitchActive : MonoBehaviour
{
	public GameObject goDeactivate;

	void OnEnable()
	{
		if (goDeactivate) goDeactivate.SetActive(false);
	}
}
