/*
 * Loads sound volumes and display switches from PlayerPrefs on construction and writes them back
 * on Save; Accept pushes the volumes to the audio manager.
 */
using UnityEngine;

/// <summary>
/// 게임 옵션: volumes and switches, kept in PlayerPrefs.
/// </summary>
public class Option
{
	public float musicVolume = 1f;
	public float effectVolume = 1f;
	public bool texQuality = true;
	public bool haloEffect = true;
	public bool privateProfile;
	public bool chatmsg = true;

	public Option()
	{
		musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);
		effectVolume = PlayerPrefs.GetFloat("effectVolume", 1f);
		// Booleans are stored as ints 1 or 0; any stored value other than 1 reads as false, and a
		// missing key gives the default.
		texQuality = PlayerPrefs.GetInt("texQuality", 1) == 1;
		haloEffect = PlayerPrefs.GetInt("haloEffect", 1) == 1;
		privateProfile = PlayerPrefs.GetInt("privateProfile", 0) == 1;
		chatmsg = PlayerPrefs.GetInt("chatmsg", 1) == 1;
	}

	public void Copy(Option src)
	{
		musicVolume = src.musicVolume;
		effectVolume = src.effectVolume;
		texQuality = src.texQuality;
		haloEffect = src.haloEffect;
		privateProfile = src.privateProfile;
		chatmsg = src.chatmsg;
	}

	public void Save()
	{
		PlayerPrefs.SetFloat("musicVolume", musicVolume);
		PlayerPrefs.SetFloat("effectVolume", effectVolume);
		PlayerPrefs.SetInt("texQuality", texQuality ? 1 : 0);
		PlayerPrefs.SetInt("haloEffect", haloEffect ? 1 : 0);
		PlayerPrefs.SetInt("privateProfile", privateProfile ? 1 : 0);
		PlayerPrefs.SetInt("chatmsg", chatmsg ? 1 : 0);
		// Forces the pending writes to disk rather than waiting for the application to quit.
		PlayerPrefs.Save();
	}

	/// <summary>옵션 적용: the volumes go to the sound manager.</summary>
	public void Accept()
	{
		if (Managers.Audio != null)
		{
			Managers.Audio._BGVolume = musicVolume;
			Managers.Audio._effectVolume = effectVolume;
			// The currently playing background source is adjusted directly so the new music volume
			// takes effect at once.
			if (Managers.Audio._curBgAudioSrc) Managers.Audio._curBgAudioSrc.volume = musicVolume;
		}
	}
}
