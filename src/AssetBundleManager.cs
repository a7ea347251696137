/*
 * Loads scenes and Resources objects and sums downloaded bytes. The single instance is added on
 * first use to the Managers object. ObjectLoader keeps each loaded object by name until
 * RemoveObject drops that name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 에셋 번들 관리자: scenes are loaded by name (the room's scene is kept once loaded), objects from
/// Resources "Bundle/&lt;name&gt;", downloaded sizes counted.
/// </summary>
public class AssetBundleManager : MonoBehaviour
{
	static AssetBundleManager inst;
	public static AssetBundleManager Instance
	{
		get
		{
			if (inst == null) inst = Managers.Inst.gameObject.AddComponent<AssetBundleManager>();
			return inst;
		}
	}

	public string curScene = string.Empty;
	public GameObject gameRoom;
	public long lDoneDownResSize;

	public void LoadScene(string szScene)
	{
		curScene = szScene;
		Application.LoadLevel(szScene);
		// gameRoom is made only on the first MyRoom load, and DontDestroyOnLoad keeps it through
		// later scene changes, so later MyRoom loads reuse it.
		if (szScene == "MyRoom" && gameRoom == null)
		{
			gameRoom = new GameObject("MyRoom");
			DontDestroyOnLoad(gameRoom);
		}
	}

	public void AddDoneDownResSize(long lSize)
	{
		lDoneDownResSize += lSize;
	}

	public static class ObjectLoader
	{
		static Dictionary<string, Object> dicObject = new Dictionary<string, Object>();

		public static void LoadObject(string szName, LoadCompleted callback, object param = null)
		{
			Object res;
			// A failed load is stored too, as null, so it is not tried again until RemoveObject.
			if (!dicObject.TryGetValue(szName, out res))
			{
				res = Resources.Load("Bundle/" + szName, typeof(Object));
				dicObject[szName] = res;
			}
			if (callback != null) callback(res, param);
		}

		public static void RemoveObject(string szName)
		{
			dicObject.Remove(szName);
		}
	}
}
