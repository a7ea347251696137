using UnityEngine;

/// <summary>
/// 대화 말풍선: the daughter's talk lines shown one by one.
/// </summary>
public class PanelConversation : MonoBehaviour
{
	public UILabel labelText;
	public int nLine;

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);
	}

	/// <summary>다음 말 (string ids 8000 + line).</summary>
	public void Continue()
	{
		nLine++;
		labelText.text = StringDefine.Get(8000 + nLine);
	}

	public void Reset()
	{
		nLine = 0;
		labelText.text = StringDefine.Get(8000);
	}
}
