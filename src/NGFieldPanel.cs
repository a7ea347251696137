using UnityEngine;

/// <summary>
/// Tab panel for the four regions. Selecting a tab refreshes every field item against that region's
/// progress.
/// </summary>
public class NGFieldPanel : MonoBehaviour {

	public enum BT {
		BT_EAST,
		BT_WEST,
		BT_SOUTH,
		BT_NORTH,
	}

	const int MAX_FIELD_COUNT = 4;
	
	public NGFieldItem[]	fieldItems = new NGFieldItem[ MAX_FIELD_COUNT ];

	const string			SELECT_SPRITE = "MiniButton03";
	const string			DESELECT_SPRITE = "MiniButton02";
	public UISprite[]	fieldBtnSprite = new UISprite[ MAX_FIELD_COUNT ];

	// Use this for initialization
	void Start () {
	}
	
	void OnEnable()
	{
		// Every time the panel is shown, it resets to the east tab.
		SelectChanged(BT.BT_EAST);
	}

	public void		SelectChanged( BT sel )
	{
		ChangeBtnSprite( sel );
		
		for ( int i=0; i<MAX_FIELD_COUNT; i++ )
		{
			NGFieldItem tmp = fieldItems[ i ];
			if ( tmp == null )
					continue;
			
			tmp.selectedBT = sel;
			
			BossStage( tmp, i, sel );
		}
	}
	
	void 	ChangeBtnSprite( BT sel )
	{
		for ( int i=0; i<MAX_FIELD_COUNT; i++ )
		{
			// Button i is lit when it equals the enum value, so BT order must match the
			// fieldBtnSprite order. Every slot must be assigned.
			if ( (int)sel == (int)i )
				fieldBtnSprite[ i ].spriteName = SELECT_SPRITE;
			else
				fieldBtnSprite[ i ].spriteName = DESELECT_SPRITE;
		}
	}
	
	/// <summary>
	/// stage is the item's slot, 0 to 3. Each region reads a pair of stage values. If byMaxArea is
	/// below the region's number, both stay 0, which disables every item.
	/// </summary>
	void 	BossStage( NGFieldItem fieldItem, int stage, BT sel )
	{
		byte num1 		= 0;
		byte num2 		= 0;
		
		fieldItem.SetBossIcon( stage );
		fieldItem.SetFieldIcon( );
		fieldItem.SetFieldName( );
		
		if ( sel == BT.BT_EAST )
		{
			if ( Managers.FamilyData.byMaxArea >= 1 )
			{
				num1 			= Managers.FamilyData.byStage1;
				num2 			= Managers.FamilyData.byStage2;
			}
			
			fieldItem.nSubType		= 0;
		}
		else if ( sel == BT.BT_WEST )
		{			
			if ( Managers.FamilyData.byMaxArea >= 2 )
			{
				num1 			= Managers.FamilyData.byStage2;
				num2 			= Managers.FamilyData.byStage3;
			}
			
			fieldItem.nSubType		= 1;
		}
		else if ( sel == BT.BT_SOUTH )
		{			
			if ( Managers.FamilyData.byMaxArea >= 3 )
			{
				num1 			= Managers.FamilyData.byStage3;
				num2 			= Managers.FamilyData.byStage4;
			}
			
			fieldItem.nSubType		= 2;
		}
		else if ( sel == BT.BT_NORTH )
		{			
			if ( Managers.FamilyData.byMaxArea >= 4 )
			{
				num1 			= Managers.FamilyData.byStage4;
				num2 			= Managers.FamilyData.byStage5;
			}
			
			fieldItem.nSubType		= 3;
		}
		
		// && binds before ||. Example: num1 3 at slot 1 gives 3 > 2, so mark02. A num1 of 1 never
		// qualifies, but any nonzero num2 does.
		if ( num1 != 1 &&  num1 > stage + 1 || num2 != 0)
		{
			fieldItem.bossState.spriteName = "MUI_schedulelmark02";
		}
		else
		{
			fieldItem.bossState.spriteName = "MUI_schedulelmark01";
		}
		
//		필드 enable
		fieldItem.FieldEnable( num1 >= stage + 1 );
	}
	
	public void OnClick1( )
	{
		Managers.Audio.PushButtonSnd();
		SelectChanged( BT.BT_EAST );
	}
	
	public void OnClick2( )
	{
		Managers.Audio.PushButtonSnd();
		SelectChanged( BT.BT_WEST );
	}
	
	public void OnClick3( )
	{
		Managers.Audio.PushButtonSnd();
		SelectChanged( BT.BT_SOUTH );
	}
	
	public void OnClick4( )
	{
		Managers.Audio.PushButtonSnd();
		SelectChanged( BT.BT_NORTH );

		// The north tab also opens a message box after selecting.
		NGMessageBox.Inst.Open( string.Empty, StringDefine.Get(186), NGMessageBox.eMessageBoxType.okey, null );
	}
	
	public void		DeSelectAll( )
	{
		for ( int i=0; i<fieldItems.Length; i++ )
		{
			if ( fieldItems[ i ] == null )
				continue;
			
			fieldItems[ i ].SetSelect( false );
		}
	}
}
