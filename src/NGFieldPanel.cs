/*
 * Shows a four-tab area picker (east, west, south, north) and sets up the field entries for the
 * chosen area. OnEnable resets it to east, and each OnClick plays a button sound before calling
 * SelectChanged. SelectChanged highlights the matching button sprite, then passes each non-null
 * NGFieldItem slot to BossStage. BossStage uses the family's unlocked area count and stage
 * progress in Managers.FamilyData to pick each slot's boss-state sprite and decide whether its
 * field is enabled.
 */
using UnityEngine;

public class NGFieldPanel : MonoBehaviour {

	/// <summary>
	/// The order of these values is used as an index: (int)sel is compared with the button index in
	/// ChangeBtnSprite and matches the nSubType that BossStage writes, from east 0 to north 3.
	/// </summary>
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
	/// <summary>
	/// Indexed by BT value, and all four entries must be assigned because ChangeBtnSprite reads
	/// each one without a null check.
	/// </summary>
	public UISprite[]	fieldBtnSprite = new UISprite[ MAX_FIELD_COUNT ];

	// Use this for initialization
	void Start () {
	}
	
	void OnEnable()
	{
		// Every time the panel becomes active it starts again on the east tab.
		SelectChanged(BT.BT_EAST);
	}

	public void		SelectChanged( BT sel )
	{
		ChangeBtnSprite( sel );
		
		for ( int i=0; i<MAX_FIELD_COUNT; i++ )
		{
			NGFieldItem fieldItem = fieldItems[ i ];
			if ( fieldItem == null )
					continue;
			
			fieldItem.selectedBT = sel;
			
			BossStage( fieldItem, i, sel );
		}
	}
	
	void 	ChangeBtnSprite( BT sel )
	{
		for ( int i=0; i<MAX_FIELD_COUNT; i++ )
		{
			if ( (int)sel == i )
				fieldBtnSprite[ i ].spriteName = SELECT_SPRITE;
			else
				fieldBtnSprite[ i ].spriteName = DESELECT_SPRITE;
		}
	}
	
	/// <summary>
	/// stage is the slot index 0..3. byStage is the selected area's current stage and byNextStage
	/// the next area's value. Both stay 0 unless byMaxArea reaches the area's number, for example a
	/// west selection with byMaxArea 1 leaves both at 0.
	/// </summary>
	void 	BossStage( NGFieldItem fieldItem, int stage, BT sel )
	{
		byte byStage 		= 0;
		byte byNextStage 		= 0;
		
		fieldItem.SetBossIcon( stage );
		fieldItem.SetFieldIcon( );
		fieldItem.SetFieldName( );
		
		if ( sel == BT.BT_EAST )
		{
			if ( Managers.FamilyData.byMaxArea >= 1 )
			{
				byStage 			= Managers.FamilyData.byStage1;
				byNextStage 			= Managers.FamilyData.byStage2;
			}
			
			fieldItem.nSubType		= 0;
		}
		else if ( sel == BT.BT_WEST )
		{			
			if ( Managers.FamilyData.byMaxArea >= 2 )
			{
				byStage 			= Managers.FamilyData.byStage2;
				byNextStage 			= Managers.FamilyData.byStage3;
			}
			
			fieldItem.nSubType		= 1;
		}
		else if ( sel == BT.BT_SOUTH )
		{			
			if ( Managers.FamilyData.byMaxArea >= 3 )
			{
				byStage 			= Managers.FamilyData.byStage3;
				byNextStage 			= Managers.FamilyData.byStage4;
			}
			
			fieldItem.nSubType		= 2;
		}
		else if ( sel == BT.BT_NORTH )
		{			
			if ( Managers.FamilyData.byMaxArea >= 4 )
			{
				byStage 			= Managers.FamilyData.byStage4;
				byNextStage 			= Managers.FamilyData.byStage5;
			}
			
			fieldItem.nSubType		= 3;
		}
		
		// && binds before ||. Example: byStage 3 at slot 1 gives 3 > 2, so mark02. A byStage of 1 never
		// qualifies, but any nonzero byNextStage does.
		if ( byStage != 1 &&  byStage > stage + 1 || byNextStage != 0)
		{
			fieldItem.bossState.spriteName = "MUI_schedulelmark02";
		}
		else
		{
			fieldItem.bossState.spriteName = "MUI_schedulelmark01";
		}
		
//		필드 enable
		fieldItem.FieldEnable( byStage >= stage + 1 );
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

		// Choosing north also opens an OK-only message box whose text is StringDefine entry 186.
		NGMessageBox.Inst.Open( string.Empty, StringDefine.Get(186), NGMessageBox.eMessageBoxType.okey, null );
	}
	
	public void		DeSelectAll( )
	{
		// Unlike SelectChanged, this loop goes over the array's actual length.
		for ( int i=0; i<fieldItems.Length; i++ )
		{
			if ( fieldItems[ i ] == null )
				continue;
			
			fieldItems[ i ].SetSelect( false );
		}
	}
}
