/*
 * Plays effect sounds through one of the two AudioSources added in Awake; the other is not used
 * here. Awake must run before Play.
 */
using UnityEngine;

/// <summary>
/// 사운드 관리자: the background music source and effect sounds from Resources "Sound/&lt;name&gt;".
/// </summary>
public class AudioManager : MonoBehaviour
{
	public AudioSource _curBgAudioSrc;
	public AudioSource _effectAudioSrc;
	public float _BGVolume = 1f;
	public float _effectVolume = 1f;
	public float mVoiceVolume = 1f;
	public string szLastEffect;

	void Awake()
	{
		_curBgAudioSrc = gameObject.AddComponent<AudioSource>();
		_effectAudioSrc = gameObject.AddComponent<AudioSource>();
	}

	public void Play(string szName)
	{
		szLastEffect = szName;
		// The clip is loaded again on every call, and the effect volume is set each time before
		// playing.
		AudioClip clip = Resources.Load("Sound/" + szName, typeof(AudioClip)) as AudioClip;
		_effectAudioSrc.volume = _effectVolume;
		_effectAudioSrc.PlayOneShot(clip);
	}

	public void PushButtonSnd()
	{
		Play("Interface/UI_Button");
	}
}
