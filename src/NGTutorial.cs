/*
 * Shows the tutorial panel flagged for the pet step, and hides it after clearing the shared
 * common-tutorial flag.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 튜토리얼 패널.
/// </summary>
public class NGTutorial : MonoBehaviour
{
	public bool bHatchingEffect;
	public bool bStep09Pet;

	public void Step09Pet()
	{
		bStep09Pet = true;
		gameObject.SetActive(true);
	}

	public void CommonTutorialEnd()
	{
		Managers.FamilyData.bCommonTutorial = false;
		gameObject.SetActive(false);
	}
}
