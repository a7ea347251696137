using UnityEngine;

/// <summary>
/// 한 번 재생: plays one animation on a character, then calls OnFinish and goes.
/// </summary>
public class OneTimeAnimationPlay : MonoBehaviour
{
	public delegate void FinishCallback();
	public FinishCallback OnFinish;
	public float fLength = 1f;
	float fTime;

	public void Init(EntityMyself entity, string szAnimation)
	{
		entity.ActionChange(szAnimation);
		fTime = 0f;
	}

	void Update()
	{
		fTime += Time.deltaTime;
		if (fTime < fLength) return;
		if (OnFinish != null) OnFinish();
		Destroy(this);
	}
}
