using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 대화 패널: the talking face picture.
/// </summary>
public class NGDialog : MonoBehaviour
{
	public UITexture texImage;

	public void SetTexImage(Texture tex)
	{
		if (texImage) texImage.mainTexture = tex;
	}

	/// <summary>대화를 누르면 다음 줄.</summary>
	void OnClick()
	{
		Managers.uiDialog.NextData();
	}
}
