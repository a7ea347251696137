using UnityEngine;

/// <summary>
/// 필드 상태: adventuring in a field, with the tent.
/// </summary>
public class GameField : MonoBehaviour
{
	public static bool IsTentActive { get; set; }
	public static bool bGameBattleSceneChange;
	public static int nActionState;

	public void Awake()
	{
		IsTentActive = false;
		nActionState = 1;
	}

	public static void EnableActionState(int nState)
	{
		nActionState = nState;
	}

	/// <summary>텐트 치기: OK pitches the tent, cancel lets the daughter move again.</summary>
	public static void funcMakeTent(NGMessageBox.eMessageBoxType type)
	{
		if (type == NGMessageBox.eMessageBoxType.okey)
			IsTentActive = true;
		UIManager.Inst.ngFieldMenu.TentToggle(IsTentActive);
		EnableActionState(1);
	}

	/// <summary>집으로 돌아갈지 묻는다.</summary>
	public static void ReturnHomeMessage()
	{
		NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(1430), NGMessageBox.eMessageBoxType.okeycancel, type =>
		{
			if (type == NGMessageBox.eMessageBoxType.okey)
				Managers.Procedure.ZoneChange(2, 0);
		});
	}
}
