/*
 * Drives the twelve lamp tweens around the roulette: while idle, Update steps the lit lamp forward
 * every second unless the background tween is enabled. NGRoulette overrides the position each spin
 * frame and calls Glitter when the spin ends.
 */
using UnityEngine;

public class NGRouletteLight : MonoBehaviour
{
	const float fTimeMax = 1.0f;

	public TweenAlpha tweenAlpha;
	public TweenAlpha[] transLight = new TweenAlpha[12];

	float fTime = 0.0f;
	int nIndex = 0;

	void Start()
	{
		fTime = fTimeMax;

		foreach (TweenAlpha light in transLight)
		{
			light.enabled = false;
			light.duration = 1.0f;
		}

		tweenAlpha.enabled = false;
	}

	void Update()
	{
		if (tweenAlpha.enabled)
			return;

		if (fTime > 0.0f)
		{
			fTime -= Time.deltaTime;

			if (fTime < 0.0f)
				SetPosition();
		}
	}

	public void SetPosition()
	{
		transLight[nIndex].value = 0.0f;
		transLight[nIndex].enabled = false;
		fTime = fTimeMax;

		// Wraps from the last lamp back to the first.
		if (++nIndex > transLight.Length - 1)
			nIndex = 0;

		transLight[nIndex].duration = 1.0f;

		transLight[nIndex].ResetToBeginning();
		transLight[nIndex].PlayForward();
	}

	/// <summary>
	/// 룰렛 강조
	/// </summary>
	public void SetPosition(int _nIndex)
	{
		// Resetting the timer on each call holds off the idle step; the tween restarts only when
		// the index changes.
		fTime = fTimeMax;

		if (nIndex != _nIndex)
		{
			transLight[nIndex].value = 0.0f;
			transLight[nIndex].enabled = false;

			// Index 12 is let through and mapped to 0.
			nIndex = Mathf.Clamp(_nIndex, 0, transLight.Length);
			if (nIndex == transLight.Length) nIndex = 0;

			transLight[nIndex].duration = 3.0f;

			transLight[nIndex].ResetToBeginning();
			transLight[nIndex].PlayForward();
		}
	}

	public void Glitter()
	{
		foreach (TweenAlpha light in transLight)
		{
			light.duration = 3.0f;
			light.ResetToBeginning();
			light.PlayForward();
		}

		// 배경이 살짝 반짝인다.
		tweenAlpha.ResetToBeginning();
		tweenAlpha.PlayForward();
	}
}
