using UnityEngine;

//각종 딸 앨범UI(Information,Collection,Jobcard)를 구성하는 카드 단위

public class AlbumCardItem : MonoBehaviour {

	public enum eCardState
	{
		Illustration,	// 일러스트
		NoCard,			// 카드 없음
		Loading,		// 로딩 중
	};

	public class EndingInfo
	{
		public int endingId = 0;
		public int count = 0;
	}

	[HideInInspector]	public string daughterName;			//해당 엔딩을 획득할 수 있는 딸 이름
	[HideInInspector]	public int endingId;				//해당 Card의 엔딩id
	[HideInInspector]	public byte bJobType;				//해당 Card의 직업Type
	[HideInInspector]	public byte bEndingGradeType;		//해당 Card의 Grade

	/// <summary>
	/// One counter per job rank; count sums all three.
	/// </summary>
	[HideInInspector]	public EndingInfo[] endingInfos = new EndingInfo[3] {new EndingInfo(), new EndingInfo(), new EndingInfo()};

	public NGAlbum.CardType cardType;
	public UIPanel panel;					//카드의 ClippingTexture	-카드 On Off시 이펙트 처리를 위함

	public UISprite spriteBG;				//Card의 배경에 해당하는 Sprite
	public UISprite spriteDisable;			//일러스트X상태일 때의 카드배경

	public GameObject goGroup;				//일러스트가 등록된 상태 ( 카드일러스트, 카드 Grade, 카드 Title 등등 )
	public UITexture texture;				//Card의 일러스트가 등록될 Texture
	public UISprite spriteGrade;			//Card의 Grade별 Idx
	public UILabel labelTitle;				//Card의 엔딩 타이틀 Text

	public GameObject objAlbumIcon;			//앨범아이콘 - 앨범 리스트 출력을 위함
	public GameObject objLoading;			//로딩중일 경우 Active된다
	public GameObject objNoCard;			//카드 없는 상태일 경우 Active된다
	public GameObject objLoadFail;			//일러스트 로딩 실패시 출력된다

	[HideInInspector]	public eCardState	curState	= eCardState.NoCard;		//현재 Card의 상태 ( 일러스트 / 카드없음 / 로딩중 )
	public UISprite[] spriteStar = new UISprite[3];			// jobRank 개별일 경우 활성화 되는 'star' 오브젝트들, 3단계까지 존재

	[HideInInspector]
	public int count
	{
		get { return endingInfos[0].count + endingInfos[1].count + endingInfos[2].count; }
	}
	
	//전달 받은 엔딩정보를 Set
	public void SetData( revPck_EndingReadAlbum.AlbumInfo learnInfo )
	{
		// SetTable first resets the card to the disabled NoCard look. SetLearnInfo then turns it
		// on and loads the artwork.
		SetTable( learnInfo.endingId );
		SetLearnInfo( learnInfo.daughterName, learnInfo.endingId, false );
	}
	
	//각 카드 Table을 우선 Load
	public void SetTable(int endingId)
	{
		this.endingId = endingId;
		// endingId 0 (a daughter without an ending) finds no Table row: the card keeps only this reset.
		bJobType = bEndingGradeType = 0;

		for(int i = 0; i < spriteStar.Length; ++i)
			spriteStar[i].gameObject.SetActive (false);

		//처음에는 카드 일러스트가 Disable Sprite상태
		SetActive( false );		
		SetCardState(eCardState.NoCard);

		if (spriteBG)
			spriteBG.spriteName = "Card_Frame_Default";	//해당 Ending에 대한 일러스트가 없는 상태의 배경 Sprite

		GameTableStruct.PMO_ENDING_TABLE data = null;
		
		//아이디에 해당하는 Table 정보가 있다면
		if (Managers.table.m_tbl_Ending.TryGetValue (endingId, out data))
		{
			bJobType = data.bJobType;
			bEndingGradeType = data.bEndingGradeType;

			if (labelTitle)
				labelTitle.text = data.szName;	//Label에 Ending Title을 넣어줌

			if (spriteGrade)
				spriteGrade.spriteName = string.Format ("MUI_grademark{0:D2}", data.bEndingGradeType);	//Grade별 Card 테두리에 그려지는 별 모양 Sprite번호

			//jobRank (개별) 일 경우 전직 등급에 따라 star를 보여줌
			if(cardType == NGAlbum.CardType.JobRank)
			{
				// bJobRank 1–3 maps to 0–2; out-of-range values are clamped into that range.
				var rank = Mathf.Clamp(data.bJobRank - 1 , 0, spriteStar.Length - 1);
				SetJobRank(rank);
			}
		}
	}

	//딸 도감에서 타 획득 Ending Info를 추가 연산할 때 사용
	public void SetLearnInfo( string daughterName,  int endingId, bool bCardCount )
	{
		// Cancels a pending fail check from an earlier load so it cannot act on this one.
		CancelInvoke("InvokeCheckFail");

		this.daughterName = daughterName;   //전달받은 딸 이름
		this.endingId = endingId;			//전달받은 엔딩 id, 이 엔딩 id로 DaughterEnding Table 정보를 가져올 예정
		
		GameTableStruct.PMO_ENDING_TABLE data = null;		
		if (Managers.table.m_tbl_Ending.TryGetValue (endingId, out data))
		{
			SetActive( true );		//일러스트를 로드했으니까 Card On 상태가 된다.
			if (spriteBG) 
			{
				// Grades 1–5 use frames 00–04. Other grades keep the current frame.
				switch( data.bEndingGradeType )
				{
				case 1: 	spriteBG.spriteName = "Card_Frame_00";			break;
				case 2: 	spriteBG.spriteName = "Card_Frame_01";			break;
				case 3: 	spriteBG.spriteName = "Card_Frame_02";			break;
				case 4: 	spriteBG.spriteName = "Card_Frame_03";			break;
				case 5: 	spriteBG.spriteName = "Card_Frame_04";			break;
				}
			}

			LoadIllust ();

			// Non-JobRank cards show their rank star here; JobRank cards get it in SetTable.
			// bCardCount adds to that rank's counter.
			if(cardType != NGAlbum.CardType.JobRank)
			{	
				var rank = Mathf.Clamp(data.bJobRank - 1, 0, spriteStar.Length - 1);
				SetJobRank(rank);
				if(bCardCount) endingInfos[rank].count++;
			}
		}
	}

	public void LoadIllust()
	{
		if (endingId == 0)
			return;

		SetCardState(eCardState.Loading);
		UIManager.Inst.ngAlbum.StartCoroutineLoadIllust(endingId, new NGAlbum.FuncLoadCompleted(funcLoadCompleted));
		// After MaxLoadingTime seconds, success or failure is decided only by whether a texture
		// was set.
		Invoke("InvokeCheckFail", MaxLoadingTime);
	}

	public void funcLoadCompleted(string szFileName, string szEl)
	{
		// A completion whose file is not in dicIllust is ignored, and the timed check decides the
		// state.
		if (NGAlbum.dicIllust.ContainsKey(szFileName))
		{
			SetCardState(eCardState.Illustration);
			// Collection and JobRank cards pass true to GetAtlasInfo.
			texture.uvRect = TableHelper.GetAtlasInfo(szEl, cardType == NGAlbum.CardType.Collection || cardType == NGAlbum.CardType.JobRank);
			texture.mainTexture = NGAlbum.dicIllust[szFileName];
		}
	}

	public static float MaxLoadingTime = 5.0f;

	void InvokeCheckFail()
	{
		if (texture.mainTexture == null) // 실패
		{
			SetCardState(eCardState.NoCard);
			if (objLoadFail && !objLoadFail.activeSelf)
				objLoadFail.SetActive(true);
		}
		else	// 로딩 성공
		{
			SetCardState(eCardState.Illustration);
			if (objLoadFail)
				objLoadFail.SetActive(false);
		}
	}

	// 카드를 비활성화 한다.
	public void SetActive( bool bActive )
	{
		if( goGroup )
			goGroup.SetActive( bActive );
		if (spriteDisable)
			spriteDisable.gameObject.SetActive(!bActive);
	}

	// jobRank (개별) 일 경우 star 활성화
	public void SetJobRank(int jobRank)
	{
		// Stars fill from the end: rank 0 lights spriteStar[2], and rank 2 lights spriteStar[0].
		if (spriteStar[2-jobRank])
			spriteStar[2 - jobRank].gameObject.SetActive(true);
	}

	// 카드에 해당하는 앨범이 존재하는 지 확인
	public void SetAlbumButton(bool bActive)
	{
		var btn = this.gameObject.GetComponent<UIButton>();
		if(btn != null)
			btn.enabled = bActive;
		if(objAlbumIcon != null)
			objAlbumIcon.SetActive(bActive);
	}

	//로딩중, 카드없음, 카드 표시 등의 상태 변화
	public void SetCardState(eCardState cardState)
	{
		// Every state change hides the load-fail marker.
		curState = cardState;
		if (objLoadFail)
			objLoadFail.SetActive (false);

		if (cardState == eCardState.Illustration)
		{
			if (spriteDisable != null)
				spriteDisable.gameObject.SetActive(false);
			if (objLoading != null)
				objLoading.SetActive(false);
		}
		else if (cardState == eCardState.Loading)
		{
			// Loading and NoCard clear the texture, so the timed check fails unless a load
			// completes.
			texture.mainTexture = null;
			texture.uvRect = new Rect(0, 0, 0, 0);
			if (spriteDisable != null)
				spriteDisable.gameObject.SetActive(true);
			if (objNoCard != null)
				objNoCard.SetActive(false);
			if (objLoading != null)
				objLoading.SetActive(true);	
		}
		else if (cardState == eCardState.NoCard)
		{
			texture.mainTexture = null;
			texture.uvRect = new Rect(0, 0, 0, 0);
			if (spriteDisable != null)
				spriteDisable.gameObject.SetActive(true);
			if (objNoCard != null)
				objNoCard.SetActive(true);
			if (objLoading != null)
				objLoading.SetActive(false);		
		}
	}
}
