/*
 * Provides a single persistent full-screen loading overlay. It is created on first access to Inst,
 * drawn on a very high panel depth, and survives scene loads. It preloads two textures from
 * Resources and shows one of them at random when it becomes visible.
 */
using UnityEngine;
using System.Collections;

public class UIKFLoading : MonoBehaviour {
	
	static UIKFLoading instance;
	
	bool bInit;
	
	UITexture uiTexture = null;
	Texture[] texture = null;
		
	bool bLoading;
	
	string[] uiTexName = new string[] { 
		"KFUILoading03",
		"KFUILoading04" 
	};
	
	public static UIKFLoading Inst
	{
		get
		{
			// An existing "__Loading" object only gets the component attached, while a newly
			// created object is also set up through Init.
			if (instance == null)
			{
				GameObject obj = GameObject.Find("__Loading");
				
				if(obj)
				{
					instance = obj.AddComponent<UIKFLoading>();
				}
				else
				{
					instance = new GameObject("__Loading").AddComponent<UIKFLoading>();
					instance.Init();
				}

			}
			return instance;
		}
	}
	
	void Awake()
	{
		DontDestroy();
	}
	
	public void Init()
	{
		// The panel and texture are built once, but the scale below is recalculated on every call.
		if(bInit == false)
		{
			bInit = true;
			
			UIPanel panel = gameObject.AddComponent<UIPanel>();
			panel.depth = 99999998;
			
			uiTexture = new GameObject ("UILoading1").AddComponent<UITexture>();
			uiTexture.transform.parent = transform;
			uiTexture.transform.localPosition = Vector3.zero;
			uiTexture.mainTexture = null;
			uiTexture.width = 1280;
			uiTexture.height = 720;
		
			NGUITools.SetLayer(gameObject, 9);
		}
		
		// This stretches the 1280x720 image vertically for screens taller than 16:9. At 1024x768,
		// 0.75*1.778 gives 1.33. At 1280x720 the result is 1, and wider screens are clamped to 1.
		float scaleFactor = Mathf.Max(((float)Screen.height / Screen.width) * 1.7777777f, 1.0f);
		transform.localScale = new Vector3(1, scaleFactor, 1);			
	}
	
	public void DontDestroy()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void DestroyLoadingImg()
	{		
		for(int i=0;i<uiTexName.Length;i++)
		{
			Resources.UnloadAsset(texture[i]);
			texture[i] = null;
		}
		
		texture = null;
		
		Destroy(gameObject);
	}
	
	public void LoadingImg2(bool visible)
	{
		gameObject.SetActive(visible);
		
		if(visible)
		{
			// Picks index 0 or 1, because the integer Random.Range excludes its upper bound.
			int i = Random.Range(0, 2);
			if(texture[i] != null) {
				uiTexture.mainTexture = texture[i];
			}
		}
	}
	
	public void StartCoroutineTextureLoading()
	{
		// A non-null array means loading has already started, so repeated calls are ignored.
		if(texture != null)
			return;
		
		texture = new Texture[uiTexName.Length];	
		for(int i=0;i<uiTexName.Length;i++)			
		{			
			StartCoroutine(Load(uiTexName[i], i));
		}
	}
	
	IEnumerator Load(string name, int index)
	{
		// Each coroutine waits while another holds bLoading before it loads its slot.
		while(bLoading)
		{
			yield return null;
		}
		
		bLoading = true;
		
		texture[index] = Resources.Load("Data/Event/" + name) as Texture2D;
		
		bLoading = false;
	}
	
	void OnDestroy()
	{
		instance = null;
	}
}
