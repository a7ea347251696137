/*
 * Plays the egg-hatching result sequence on the pet panel. StartEffect hides every effect sprite,
 * shows the child's total score, adds one percent of it to the egg-slot pet's experience, then
 * starts a 2.5-second countdown that Update drives. Each frame the label shows the score draining
 * toward zero while the egg pet refreshes. When the countdown ends the sprites reappear and their
 * tweeners play, the success sound follows at 4.8 seconds, and at 8 seconds EndEffect hides and
 * resets everything and, outside tutorial 10, returns the panel to Select. SetData picks the egg
 * and pet sprites shown.
 */
using UnityEngine;

public class NGPetHatching : MonoBehaviour {

	/// <summary>
	/// Length in seconds of the score drain, and also the delay before PlayAllEffect shows the
	/// sprites.
	/// </summary>
	private const float EXP_DELTA_TIME = 2.5f;

	[SerializeField] public UISprite uiSpriteFXFade;			//  배경 사라지는 ( 회색바탕 )
	[SerializeField] public UISprite uiSpriteSuccess;			//  폭죽
	[SerializeField] public UISprite uiSpriteEffectHatch;		//  알 깨지는
	[SerializeField] public UISprite uiSpriteEffectHatchTemp;	//  펫 나오는
	[SerializeField] public UISprite uiSpriteFXFeed;			//  배불러

	[SerializeField] public UILabel uiLabelDelta;
	[SerializeField] public UnityEngine.GameObject goScore;
	[SerializeField] public UILabel uiLabelScore;

    int nEggLevel = 5;

	NGPet ngPetEgg = null;

	//
	float fExpDelta = 0.0f;
	/// <summary>
	/// While true, fExpDelta counts down from EXP_DELTA_TIME; Update clears this flag once the
	/// countdown reaches zero.
	/// </summary>
	bool bExpEffect = false;

	int nTotalScore = 0;

	void Update() {

		if( bExpEffect == true ) {

			fExpDelta -= Time.deltaTime;
			// Clamping keeps a long frame from pushing the time below zero, so the last UpdateExp
			// call sees exactly zero and the label ends at 0.
			fExpDelta = Mathf.Clamp(fExpDelta, 0.0f, EXP_DELTA_TIME);
			UpdateExp();

			if( fExpDelta <= 0.0f ) {
				bExpEffect = false;
			}
		}
	}

    // 등급에 맞는 에그이미지로 수정하기
    public void SetData(byte eggLevel, int petID)
	{
        nEggLevel = eggLevel;
		if( uiSpriteEffectHatch ) {
            uiSpriteEffectHatch.spriteName = NGPetPanel.GetBigIconEgg(eggLevel, uiSpriteEffectHatch);
		}

		if( uiSpriteEffectHatchTemp ) {
			uiSpriteEffectHatchTemp.spriteName = NGPetPanel.GetBigIcon(petID, uiSpriteEffectHatchTemp);
		}
	}

	public void StartEffect() {

		// Hides the sprites so nothing but the score shows during the drain; PlayAllEffect shows
		// them again.
		ActiveAll( false );
		// 펫 스코어 계산결과
		SetEndingScore();

		// 시작
		StartExpEffect();

		Invoke("PlayAllEffect", EXP_DELTA_TIME);
		// 2.5 + 1.2 + 1.1 = 4.8 seconds after start, which is 2.3 seconds after the sprites
		// appear.
		Invoke("PlaySound", 2.5f + 1.2f + 1.1f);
		// Invoke finds these methods by their string names, so renaming PlayAllEffect, PlaySound
		// or EndEffect stops them from running without a compile error.
		Invoke("EndEffect", 8.0f);
	}

	void SetEndingScore() {
		nTotalScore = Managers.FamilyData.child.nTotalScore;

		if( uiLabelScore ) {
			uiLabelScore.gameObject.SetActive(true);
			uiLabelScore.text = string.Format(StringDefine.Get(1225), nTotalScore);
		}

        if (UIManager.Inst.ngPetPanel != null)
        {
            ngPetEgg = UIManager.Inst.ngPetPanel.GetNGPet(NGPetPanel.EGG_SLOT);
        }

        if (ngPetEgg)
        {
	        // Gain is one percent of the score, truncated: a score of 1,250 adds 12, and any score
	        // below 100 adds nothing. It is applied at once, before the label starts draining.
	        ngPetEgg.petData.dwExp += (int)(nTotalScore * 0.01f);
        }
	}

	void ActiveAll( bool bActive ) {
		if( uiSpriteFXFade ) {
			uiSpriteFXFade.gameObject.SetActive(bActive);
		}

		if( uiSpriteSuccess ) {
			uiSpriteSuccess.gameObject.SetActive(bActive);
		}

		if( uiSpriteEffectHatch ) {
			uiSpriteEffectHatch.gameObject.SetActive(bActive);
		}

		if( uiSpriteEffectHatchTemp ) {
			uiSpriteEffectHatchTemp.gameObject.SetActive(bActive);
		}

		if( uiSpriteFXFeed ) {
			uiSpriteFXFeed.gameObject.SetActive(bActive);
		}

		if( uiSpriteFXFade ) {
			uiSpriteFXFade.gameObject.SetActive(bActive);
		}

	}

	void OnEnable() {
		// The score label follows this component's enabled state, apart from the effect timeline.
		uiLabelScore.gameObject.SetActive(true);
	}

	void OnDisable() {
		uiLabelScore.gameObject.SetActive(false);
	}

	void PlayAllEffect() {
		ActiveAll (true);

		if( uiSpriteFXFade ) {
			NGPetPanel.PlayAllTweeners(uiSpriteFXFade.gameObject);
		}

		if( uiSpriteSuccess ) {
			NGPetPanel.PlayAllTweeners(uiSpriteSuccess.gameObject);
		}

		if( uiSpriteEffectHatch ) {
			NGPetPanel.PlayAllTweeners(uiSpriteEffectHatch.gameObject);
		}

		if( uiSpriteEffectHatchTemp ) {
			NGPetPanel.PlayAllTweeners(uiSpriteEffectHatchTemp.gameObject);
		}

		if( uiSpriteFXFeed ) {
			NGPetPanel.PlayAllTweeners(uiSpriteFXFeed.gameObject);
		}
	}

	public void EndEffect() {
		ActiveAll( false );
		ResetAllEffect ();

		if(UIManager.Inst.ngPetPanel != null)
		{
			if (!Managers.FamilyData.IsTutorial(10)) // 튜토리얼 중에는 셀렉트 불필요
			{
				UIManager.Inst.ngPetPanel.ChangeState(ePetMenu.Select);
			}
		}
	}

	void ResetAllEffect() {
        if (uiSpriteFXFade)
        {
			NGPetPanel.ResetAllTweeners(uiSpriteFXFade.gameObject);
		}

		if( uiSpriteSuccess ) {
			NGPetPanel.ResetAllTweeners(uiSpriteSuccess.gameObject);
		}

		if( uiSpriteEffectHatch ) {
			NGPetPanel.ResetAllTweeners(uiSpriteEffectHatch.gameObject);
		}

		if( uiSpriteEffectHatchTemp ) {
			NGPetPanel.ResetAllTweeners(uiSpriteEffectHatchTemp.gameObject);
		}

		if( uiSpriteFXFeed ) {
			NGPetPanel.ResetAllTweeners(uiSpriteFXFeed.gameObject);
		}
	}

    void PlaySound()
    {
        Managers.Audio.Play("E_Arb_Success");
    }

	// 펫 갱신
	void StartExpEffect() {
		bExpEffect = true;
		fExpDelta = EXP_DELTA_TIME;

		if (UIManager.Inst.ngPetPanel != null)
		{
			ngPetEgg = UIManager.Inst.ngPetPanel.GetNGPet(NGPetPanel.EGG_SLOT);
		}
        if (goScore)
        {
            goScore.SetActive(true);
        }
        if (uiLabelScore)
        {
            uiLabelScore.gameObject.SetActive(true);
        }
		
	}

	void UpdateExp() {
		// Ratio runs from 0 at start to 1 at the end; with 1.0 second left it is 0.6, so a score
		// of 1,000 shows as 400.
		float fRatio = (EXP_DELTA_TIME - fExpDelta) / EXP_DELTA_TIME;
		fRatio = Mathf.Clamp(fRatio, 0.0f, 1.0f);
		if( uiLabelScore ) {
			uiLabelScore.text = string.Format(StringDefine.Get(1225), (int)(nTotalScore*(1.0f - fRatio)));
			// The egg pet is refreshed every frame of the drain, but only when the score label
			// exists.
			if( ngPetEgg ) {
				ngPetEgg.UpdateInfo();
			}
		}
	}
}
