/*
 * Runs a carousel for choosing a preference entry for a man or a girl. DataSetting runs once,
 * splitting the prefer table by bySex into mList and gList and loading each face texture from
 * Resources. nPos keeps the current position in each list; arrow and image clicks move it with
 * wraparound and DataUpdate redraws the name, explanation and four images. Select confirms, writes
 * Sex and Prefer into FamilyData and moves whichever creation panel is active to its family-name
 * step.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGPrefer : MonoBehaviour
{
	public GameObject[]				button = new GameObject[5];
	public UILabel[]				text = new UILabel[2];
	public UITexture[]				image = new UITexture[4];
	public UISprite					Colorbg;
	
	private List<PreferItem>		mList = new List<PreferItem>();
	private List<PreferItem>		gList = new List<PreferItem>();
	/// <summary>
	/// Current position: slot 0 for mList, slot 1 for gList, so switching lists keeps each one's
	/// place.
	/// </summary>
	private int[]					nPos = new int[2];
	private bool					bIsGirl = false;
	private bool					bDataSet = false;
	
	void Awake()
	{
		UIEventListener.Get(button[0]).onClick += OnManClick;
		UIEventListener.Get(button[1]).onClick += OnGirlClick;
		UIEventListener.Get(button[2]).onClick += OnLeftClick;
		UIEventListener.Get(button[3]).onClick += OnRightClick;
		UIEventListener.Get(button[4]).onClick += OnSelectClick;
		
		UIEventListener.Get(image[1].gameObject).onClick += OnImageClick;
		UIEventListener.Get(image[2].gameObject).onClick += OnImageClick;
		UIEventListener.Get(image[3].gameObject).onClick += OnImageClick;
	}
	
	public void		Init()
	{
		// Table data loads only on the first Init; later calls just reset both positions to the
		// start.
		if(!bDataSet) 
		{
			DataSetting();
			bDataSet = true;
		}
		
		nPos[0] = 0;
		nPos[1] = 0;
		DataUpdate();
	}
	
	private void	OnImageClick(GameObject	go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		int nPosDown = 0;
		
		switch(go.name)
		{
			case "Texture1" : nPosDown += 1; break;
			case "Texture2" : nPosDown += 2; break;
			case "Texture3" : nPosDown += 3; break;
		}
		
		// Clicking a preview jumps forward by its offset with wraparound: with 5 items at position
		// 3, Texture3 gives 6 % 5 = 1. Both lists must be non-empty, since the count is the
		// divisor here and in DataUpdate.
		nPos[(bIsGirl) ? 1 : 0] += nPosDown;
		nPos[(bIsGirl) ? 1 : 0] %= (bIsGirl) ? gList.Count : mList.Count;
		
		DataUpdate();
	}
	
	private void	OnManClick(GameObject	go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		bIsGirl = false;
		DataUpdate();
	}
	
	private void	OnGirlClick(GameObject	go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		bIsGirl = true;
		DataUpdate();
	}
	
	private void	OnLeftClick(GameObject	go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		int		nMF = (bIsGirl) ? 1 : 0;
		// At the first item, left wraps to the last; right below wraps the last back to 0.
		if(nPos[nMF] < 1)
		{
			if(bIsGirl)		nPos[1] = gList.Count - 1;
			else			nPos[0] = mList.Count - 1;
		}
		else
		{
			nPos[nMF]--;
		}				
		
		DataUpdate();
	}
	
	private void	OnRightClick(GameObject go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		int		nMF = (bIsGirl) ? 1 : 0;
		if(nPos[nMF] >= ((bIsGirl) ? gList.Count : mList.Count) - 1)
		{
			nPos[nMF] = 0;
		}
		else
		{
			nPos[nMF]++;
		}
		
		DataUpdate();		
	}
	
	private void	OnSelectClick(GameObject	go)
	{
		if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
		
		NGMessageBox.Inst.Open("", UICore.Postposition(string.Format(StringDefine.Get(143), text[0].text)), NGMessageBox.eMessageBoxType.okeycancel, 
			param =>{
						if(Managers.Audio != null) Managers.Audio.PushButtonSnd();
						
						if(param == NGMessageBox.eMessageBoxType.okey)
						{
							this.gameObject.SetActive(false);
							
							// Sex is written as 2 for the girl list and 1 for the man list.
							Managers.FamilyData.Sex = (byte)((bIsGirl == true) ? 2 : 1);
							Managers.FamilyData.Prefer = (bIsGirl == true) ? gList[nPos[1]].byPrefer : mList[nPos[0]].byPrefer;
							
							// Whichever of the two panels is open advances to its family-name
							// step.
							if(UIManager.Inst.ngCreate.gameObject.activeSelf) UIManager.Inst.ngCreate.SetState(NGCreate.eCreateType.FamilyName);
							if(UIManager.Inst.ngFamilyChange.gameObject.activeSelf) UIManager.Inst.ngFamilyChange.SetState(NGFamilyChange.eCreateType.FamilyName);
						}
					}
		);		
	}
	
	
	private void	DataUpdate()
	{
		if(bIsGirl)
		{
			text[0].text = gList[nPos[1]].szName;
			text[1].text = gList[nPos[1]].szExplain;
			
			for(int i=0; i<4; i++)
				image[i].mainTexture = gList[(nPos[1] + i) % gList.Count].tex;
		}
		else
		{
			text[0].text = mList[nPos[0]].szName;
			text[1].text = mList[nPos[0]].szExplain;
			
			for(int i=0; i<4; i++)
				image[i].mainTexture = mList[(nPos[0] + i) % mList.Count].tex;
		}
	}
	
	private void	DataSetting()
	{
		mList.Clear();
		gList.Clear();
		string	szNoMoreOverCount = "";
		foreach(GameTableStruct.PREFER_TABLE pData in Managers.table.m_tbl_Prefer.Values )
		{
			PreferItem		pItem = new PreferItem();

			pItem.szName = pData.szName;
			pItem.szExplain = pData.szExplain;
			// The cast keeps only the low 8 bits of the index, so 300 becomes 44.
			pItem.byPrefer = (byte)pData.dwIndex;
			
			if(pData.bySex == 1)
			{
				mList.Add (pItem);
				szNoMoreOverCount = "m_";
			}
			else
			{
				gList.Add(pItem);
				szNoMoreOverCount = "g_";
			}
			// Builds a tag such as "m_3" naming the list and bySubIndex, which the loader splits
			// to find the item.
			szNoMoreOverCount += pData.bySubIndex;
			
			// Resources.Load is synchronous, so the handler runs at once and a missing texture
			// arrives as null and is skipped.
			funcTextureLoadCompleted(Resources.Load<Texture2D>("Data/Face/" + pData.szTexture) , szNoMoreOverCount);
		}
	}
	private void funcTextureLoadCompleted(object res, object param)
	{
		string szNoMoreOverCount = (string)param;
		Texture		tmpTex = res as Texture;
		if(tmpTex != null)
		{
			string[] szNoMoreOverCountSplit = szNoMoreOverCount.Split('_');
			// Uses bySubIndex as the item's position in its list, so sub-indexes must run from 0
			// in table order.
			int nIndex = System.Convert.ToInt32(szNoMoreOverCountSplit[1]);
			
			if(szNoMoreOverCountSplit[0] == "m")
			{
				mList[nIndex].tex = tmpTex;
				// Only the first four men's textures go straight to the previews, because the
				// panel starts on the man list.
				if(nIndex < 4) image[nIndex].mainTexture = tmpTex;
			}
			else
			{
				gList[nIndex].tex = tmpTex;
			}
		}
	}
	
	private void	Finalization()
	{
		// Previews are cleared before their textures are destroyed; passing true lets
		// DestroyImmediate destroy loaded assets.
		foreach(UITexture img in image)
			img.mainTexture = null;
		
		foreach(PreferItem o in mList)
			DestroyImmediate(o.tex, true);
		
		foreach(PreferItem o in gList)
			DestroyImmediate(o.tex, true);		
	}
	
	class PreferItem
	{
		public string		szName;
		public string 		szExplain;
		public Texture 		tex;
		public byte			byPrefer;
	}
}
