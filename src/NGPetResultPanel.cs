/*
 * Shows the outcome of a pet enchant, merge or option-change request and sends the player on when
 * they confirm it. The caller first passes the source pet to SetResultSrcPet, which keeps a copy
 * of its tooltip. It then calls SetResult with the success byte and result type, which picks the
 * layout, starts a two-second effect and plays a sound. SetResultData follows with the returned
 * pet: it fills icon, name, level, enchant, state and grade, then rewrites the text from the
 * stored outcome. funcConfirm reads the same stored outcome to decide which pet panel comes next.
 */
using UnityEngine;

public class NGPetResultPanel : MonoBehaviour 
{

	/// <summary>
	/// Root objects of the success and failure layouts. SetUIObjects shows at most one of them, and
	/// DeActiveAllObjects hides both.
	/// </summary>
	public GameObject successObj;
	public GameObject failObj;

	// ==================================
	// 결과별 공통
    // ==================================
    public UISprite uiSpriteIcon;
    public UILabel uiLabelName;
    public UILabel uiLabelLevel;
	public UILabel uiLabelEnchant;
	public UILabel uiLabelState;
	/// <summary>
	/// Grade markers, lit from index 0 upward. SetGrade needs at least four entries and only
	/// touches the first four.
	/// </summary>
	public UnityEngine.GameObject[] uiGradeObjs = new UnityEngine.GameObject[4];
	
	public UILabel uiLabelSrcStat;
	public UILabel uiLabelAfterStat;
	public UILabel uiLabelResult;

	public GameObject fxSuccess;
	public GameObject fxFail;
	public GameObject fxExplosion;

	/// <summary>
	/// ngPetSrc is the pet before the operation, set by SetResultSrcPet. ngPetResult is the pet
	/// passed to SetResultData.
	/// </summary>
	NGPet ngPetSrc;
	NGPet ngPetResult;

	/// <summary>
	/// Only 1 counts as success; every other value takes the failure branches.
	/// </summary>
	byte bySuccess;
	ePetResult resultState;
	
	/// <summary>
	/// Copy of the source tooltip taken in SetResultSrcPet. The Enchant text shows this copy, so a
	/// later reassignment of ngPetSrc.szTooltip does not change it.
	/// </summary>
	string szSrcTooltip = "";

    // --------------------------------------
	// SVR에 보낸 합성,강화 재료 펫 데이터
	public void SetResultData(NGPet ngPet)
	{
		// Relies on bySuccess and resultState from an earlier SetResult. If this runs first,
		// bySuccess is still 0 and the failure text is written.
		ngPetResult = ngPet;
		UpdateResult(ngPetResult);
		
		if( bySuccess == 1 )
			SetTooltip(resultState);
		else
			SetFailMessage(resultState);
	}
	
	
	public void DeActiveAllObjects()
	{
		if(successObj)
			successObj.SetActive(false);
		
		if(failObj)
			failObj.SetActive(false);
    }

	
    // -------------------------------------
	// 화면 갱신 Main
	// 합성수치, 강화개체, 옵션개체 공통적으로 갱신되는 영역
	public void UpdateResult(NGPet ngPet)
	{
		if(ngPet != null)
		{
			// ~ 공통 영역들
			SetIcon				(ngPet.dwIndex);
			SetName				(ngPet.szName);
			SetLevel			(ngPet.byLevel);
			SetEnchant			(ngPet.nEnchant);
			SetState			(ngPet.bSelect);
			SetGrade			(ngPet.byGrade);
		}
	}

	// ----------------------------------
	// 펫 합성시
	// grid 에 원본 펫 데이터 setting해 줌.		
	public void SetResultSrcPet(NGPet ngPet)
	{
		ngPetSrc = ngPet;
		if( ngPetSrc != null )
			szSrcTooltip = ngPetSrc.szTooltip;
	}
	
	


    // --------------------------------------
    // 공통 표시부
    private void SetIcon(int index)
    {
        if (uiSpriteIcon != null)
        {
			uiSpriteIcon.spriteName	= NGPetPanel.GetBigIcon(index, uiSpriteIcon);
        }
    }

    private void SetName(string name)
    {
        if (uiLabelName != null)
            uiLabelName.text = name;
    }

    private void SetLevel(byte byLevel)
    {
        if (uiLabelLevel != null)
        {
            // A zero level blanks the label; level 7 reads "Lv.7".
            if (byLevel == 0)
                uiLabelLevel.text = string.Empty;
            else
                uiLabelLevel.text = string.Format("Lv.{0}", byLevel);
        }
    }
         
    private void SetEnchant(int nEnchant)
    {
        if (uiLabelEnchant != null)
        {
            // Zero blanks the label; enchant 3 reads "+3".
            if (nEnchant == 0)
                uiLabelEnchant.text = string.Empty;
            else
                uiLabelEnchant.text = string.Format("+{0}", nEnchant);
        }
    }

    private void SetState(bool bSelect)
    {
        if (uiLabelState != null)
        {
            uiLabelState.text = bSelect == true ? 
                                StringDefine.Get(1210) : string.Empty;
        }
    }

    private void SetGrade(byte byGrade)
    {
        if (uiGradeObjs != null && uiGradeObjs.Length > 3)
        {
            // Marker i is shown when i <= byGrade - 1, so the first byGrade markers light up.
            // Grade 2 shows indexes 0 and 1, grade 0 shows none, and grade 4 or more shows all
            // four. The byte is promoted to int, so byGrade - 1 is -1 for grade 0 rather than
            // wrapping.
            for (int i = 0; i < 4; i++)
            {
                if (uiGradeObjs[i] != null)
                    uiGradeObjs[i].SetActive((i <= byGrade -1) ? true : false); 
            }
        }
    }

	public void SetResult(byte success, ePetResult eResult)
	{
		// Stores the outcome for SetResultData, SetTooltip and funcConfirm, then sets the layout,
		// effect, text and sound in that order.
		bySuccess = success;
		resultState = eResult;
		SetUIObjects();
		SetEffectObj(bySuccess);
		
		if(bySuccess == 1)
		{
			SetTooltip(resultState);
			Managers.Audio.Play("E_Arb_Success");
		}
		else
		{
			SetFailMessage(resultState);
			Managers.Audio.Play("E_Arb_Fail");
		}		
	}
	
	
	private void SetUIObjects()
	{
		// 합성의 경우 항상 실패
		if( resultState == ePetResult.Merge )
		{
			// A Merge result shows the failure layout whatever bySuccess holds, while the effect,
			// sound and text still follow bySuccess.
			if(successObj)
				successObj.SetActive(false);
			
			if(failObj)
				failObj.SetActive(true);
		}
		else
		{
			if(successObj)
				successObj.SetActive( bySuccess == 1 ? true : false );
			
			if(failObj)
				failObj.SetActive( bySuccess != 1 ? true : false );
		}
	}


	// ---------------------------------------
	// Set Effect
	private void SetEffectObj(byte success)
	{
		if( success == 1 )
		{
			SetSuccessFx(true);
			// Invoke finds the method by name after two seconds, so renaming SuccessFxOff or
			// FailFxOff stops the effect from being switched off.
			Invoke("SuccessFxOff", 2f);

			// 실패
		}
		else
		{
			SetFailFx(true);
			Invoke("FailFxOff", 2f);
		}		
	}
	
	
	private void SuccessFxOff()
	{
		SetSuccessFx(false);
	}
	
	
	private void SetSuccessFx(bool bActive)
	{
		if(fxSuccess)
		{
			fxSuccess.SetActive(bActive);

			if( bActive )
			{
				NGPetPanel.PlayAllTweeners(fxSuccess);
			}
			else
			{
				NGPetPanel.ResetAllTweeners(fxSuccess);
			}
		}
	}
	
	
	private void FailFxOff()
	{
		SetFailFx(false);
	}
	
	
	private void SetFailFx(bool bActive)
	{
		if(fxFail)
			fxFail.SetActive(bActive);
		
		if( bActive )
			NGPetPanel.PlayAllTweeners(fxFail);
		else
			NGPetPanel.ResetAllTweeners(fxFail);
	}

	public void funcConfirm()
	{
		switch( resultState )
		{
			// 강화는, 5강 이상일 경우, 강화UI 닫음
			case ePetResult.Enchant:
				if(ngPetResult != null)
				{
					// Enchant 5 or higher ends the enchant flow: the layouts are hidden, the pet
					// panel closes and it receives the result pet. Below 5, or with no result pet,
					// it switches back to the enchant panel.
					if(ngPetResult.nEnchant >= 5)
					{
						DeActiveAllObjects();
						UIManager.Inst.ngPetPanel.funcClose();
						UIManager.Inst.ngPetPanel.SetPetData(ngPetResult);
					}
					else
					{
						UIManager.Inst.ngPetPanel.EnchantPanelChange();
					}
				}
				else
				{
					UIManager.Inst.ngPetPanel.EnchantPanelChange();
				}
				
				break;
				
			case ePetResult.Merge:
				DeActiveAllObjects();
				UIManager.Inst.ngPetPanel.funcClose();
				// 항상 실패
				if(ngPetResult != null)
					UIManager.Inst.ngPetPanel.SetPetData(ngPetResult);
				
				break;
				
			case ePetResult.OptionChange:
				UIManager.Inst.ngPetPanel.ResultPanelChange();
				break;
		}
	}
	
	
	// --------------------------------------------------
	public void SetTooltip(ePetResult eResult)
	{
		switch( eResult )
		{
			case ePetResult.Enchant:
				// Enchant shows the copied source tooltip next to the result tooltip, while
				// OptionChange below reads the source pet's tooltip at call time.
				if(uiLabelSrcStat != null)
				{
					if(ngPetSrc)
						uiLabelSrcStat.text = szSrcTooltip;
				}
				
				if(uiLabelAfterStat != null)
				{
					if(ngPetResult)
						uiLabelAfterStat.text = ngPetResult.szTooltip;
				}
				break;
				
			case ePetResult.Merge:
				if(uiLabelResult != null)
				{
					if(ngPetResult)
						uiLabelResult.text = string.Format( StringDefine.Get(1211), ngPetResult.szName );
				}
				break;
				
			case ePetResult.OptionChange:
				if(uiLabelSrcStat != null)
				{
					if(ngPetSrc)
						uiLabelSrcStat.text = ngPetSrc.szTooltip;
				}
				if(uiLabelAfterStat != null)
				{
					if(ngPetResult)
						uiLabelAfterStat.text = ngPetResult.szTooltip;
				}
				break;
		}
	}
	
	
	public void SetFailMessage(ePetResult eResult)
	{
		// The same message is used for every result type; eResult is not read.
		if(uiLabelResult != null)
			uiLabelResult.text = StringDefine.Get(1212);
	}
}
