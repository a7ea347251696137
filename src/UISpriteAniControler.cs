using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// NGUI에서 SpriteAnimation 이 UISprite만 지원하고 있어서 각각의 UISprite들을 그룹으로 묶어 한번에 Animation 제어 할 수 있도록 ...
/// </summary>
[System.Serializable] 
public class _sprAniInfo
{
	public bool mLoop = false;			// 반복여부.
	public int mFPS = 30;				// 속도.
	public string mPrefix = "";			// 이미지 prefix
}

/// <summary>
/// Groups several UISpriteAnimationEx components on this object, keyed by prefix, so that one at a
/// time can be played by name.
/// </summary>
public class UISpriteAniControler : MonoBehaviour 
{
	#region variable-1. 옵션
	public _sprAniInfo[] animation;							// 정보.
	#endregion
	
	#region variable-2. 제어
	private UISpriteAnimationEx currentAnimation = null;							// 현재 애니메이션 스프라이트.
	private Dictionary< string, UISpriteAnimationEx> mapAniList = new Dictionary< string, UISpriteAnimationEx>();
	#endregion
	
	// Use this for initialization
	void Awake ()
	{
		RebuildAnimationList();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#region Method
	void RebuildAnimationList()
	{
		foreach( _sprAniInfo v in animation)
		{
			MakeSpriteAnimation( v);
		}
	}
	
	void MakeSpriteAnimation( _sprAniInfo aniInfo)
	{
		UISpriteAnimationEx uae = null;
		
		// With a duplicate prefix, the first entry's fps and loop are kept and later entries are
		// ignored.
		if( mapAniList.ContainsKey( aniInfo.mPrefix))
		{
			uae = mapAniList[ aniInfo.mPrefix];
		} 
		else 
		{ // 만들어야 함.
			// Each animation is a separate component on this GameObject.
			uae = this.gameObject.AddComponent< UISpriteAnimationEx>();
			uae.framesPerSecond = aniInfo.mFPS;
			uae.namePrefix = aniInfo.mPrefix;
			uae.loop = aniInfo.mLoop;
			mapAniList.Add( aniInfo.mPrefix, uae);
		}
	}
	
	/// <summary>
	/// An unknown name returns null and leaves the current animation playing.
	/// </summary>
	public UISpriteAnimationEx Play( string name)
	{
		UISpriteAnimationEx targetSprAni = null;
		
		if( mapAniList.ContainsKey( name))
		{	
			// 현재 애니메이션이 활성화 되어있다면 이전 것은 멈추어 준다.
			if( currentAnimation && currentAnimation.isPlaying )
			{
				// Only the last played animation is stopped. Any other one keeps running.
				currentAnimation.Stop();
			}
			
			targetSprAni = mapAniList[ name];
			
			// 처음으로 적어주어야 다시 나온다.
			targetSprAni.Reset();
			
			currentAnimation = targetSprAni;
		}
		
		return targetSprAni;
	}
	
	public void Stop()
	{
		if( currentAnimation && currentAnimation.isPlaying )
		{
			currentAnimation.Stop();
		}
		
		// Cleared even if it had already finished, so Play starts from nothing.
		currentAnimation = null;
	}
	#endregion
}
