/*
 * Shows or hides the ranking window; opening always starts on the ranking panel with the gift,
 * pester and recommend-friend panels hidden, and closing hides the window and all four.
 */
using UnityEngine;

public class NGRanking : MonoBehaviour
{
	public static string szVisitButtonID = string.Empty ;
	
	public PanelRanking panelRanking;
	public PanelGift panelGift;
	public PanelPester panelPester;
	public PanelRecommendFriend panelRecommendFriend;
	
	public void Show(bool bShow)
	{
		if(bShow)
		{
			gameObject.SetActive(true);

			panelRanking.gameObject.SetActive(true);
			panelGift.gameObject.SetActive(false);
			panelPester.gameObject.SetActive(false);
			panelRecommendFriend.gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(false);
			panelRanking.gameObject.SetActive(false);
			panelGift.gameObject.SetActive(false);
			panelPester.gameObject.SetActive(false);
			panelRecommendFriend.gameObject.SetActive(false);
		}
	}	
}
