using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 대화 진행: a talk script from Resources "Dialog/&lt;name&gt;" (one line a talk), shown line by line in
/// the dialog panel; the end callback runs after the last line.
/// </summary>
public class UIDialog
{
	public bool active;
	public bool dialogPause;
	public string szDialog;
	public List<string> listLine = new List<string>();
	public int nLine;
	public FaceTexture faceTexture = new FaceTexture();
	EventFunc funcEnd;

	public class FaceTexture
	{
		public GameObject goClone;

		public void DestoryEntityClone()
		{
			if (goClone) Object.Destroy(goClone);
			goClone = null;
		}
	}

	public void SetDialogEndFunc(EventFunc func)
	{
		funcEnd = func;
	}

	public void SetDialog(string szName)
	{
		szDialog = szName;
		listLine.Clear();
		TextAsset text = Resources.Load("Dialog/" + szName) as TextAsset;
		if (text != null)
			foreach (string line in text.text.Split('\n'))
				if (line.Trim().Length > 0) listLine.Add(line.Trim());
		nLine = 0;
		active = true;
		if (UIManager.Inst.ngDialog) UIManager.Inst.ngDialog.gameObject.SetActive(true);
		Debug.Log("[Dialog] " + szName + (listLine.Count > 0 ? ": " + listLine[0] : string.Empty));
	}

	/// <summary>다음 줄. After the last line the talk ends.</summary>
	public void NextData()
	{
		if (!active || dialogPause) return;
		nLine++;
		if (nLine >= listLine.Count) CompleteTalk();
		else Debug.Log("[Dialog] " + listLine[nLine]);
	}

	public void CompleteTalk()
	{
		active = false;
		if (UIManager.Inst.ngDialog) UIManager.Inst.ngDialog.gameObject.SetActive(false);
		EventFunc func = funcEnd;
		funcEnd = null;
		if (func != null) func();
	}
}
