using UnityEngine;

/// <summary>
/// 스프라이트 애니메이션 (NGUI's, with Stop, Reset and a call when a non-looping run completes).
/// </summary>
public class UISpriteAnimationEx : UISpriteAnimation
{
	public delegate void OnCompleteDelegate(UISpriteAnimationEx ani);
	public OnCompleteDelegate OnComplete;

	protected override void Update()
	{
		bool bWasPlaying = isPlaying;
		base.Update();
		if (bWasPlaying && !isPlaying && OnComplete != null)
			OnComplete(this);
	}

	public void Stop()
	{
		mActive = false;
	}

	public void Reset()
	{
		ResetToBeginning();
	}
}
