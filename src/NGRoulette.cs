/*
 * Runs the roulette popup: Start fills twelve board slots from the roulette table, OnStart sends a
 * spin request, and SetResult, given the winning slot byte, picks a reward closure for funcEnd and
 * retargets the last key of animationCurve. Update advances time toward AniTime, turning goBoard
 * and moving the highlight lamp, then runs funcEnd once the curve ends. That closure hands
 * funcAuto to the reward popup so auto mode can spin again. time and AniTime are shared state:
 * they differ only while the board is turning, which blocks closing and the shop buttons. Update
 * also refreshes the currency labels whenever a cached old value differs from the live one.
 */
using UnityEngine;
using System.Collections.Generic;

public class NGRoulette : MonoBehaviour
{
	private delegate void OnEndCallback();
	/// <summary>
	/// Passed as the coin count for the second refill option, and compared against ruby in
	/// funcRulletCoinRefill.
	/// </summary>
	const int nRefillRuby = 10;
	const string szRulletStartSnd = "Interface/UI_Rullet";
	const string szRulletEndSnd = "Interface/UI_Rullet_end_1";

	private List<RewardItem> listItem = new List<RewardItem>();
	/// <summary>
	/// Five full turns; SetResult scales the last curve key by 1/1800, the same span.
	/// </summary>
	const int MaxAngle = 360 * 5;

	public AnimationCurve animationCurve;
	public GameObject goBoard;

	public UILabel labelGold;
	public UILabel labelRuby;
	public UILabel labelTiara;
	public UILabel labelRouletteCoin;

	public UISprite[] itemImage = new UISprite[12];
	public UILabel[] itemName = new UILabel[12];
	public UISprite[] itemGrade = new UISprite[12];

	public UIButton uiButtonStart;
	public UIToggle uiToggleAuto;

	public RewardItem baseRewardItem;
	public UIGrid gridItem;
	public UIScrollView scrollView;

	public GameObject goCharge;
	public UIToggle uiChargeType1;
	public UIToggle uiChargeType2;

	public NGRouletteLight ngRouletteLight;

	/// <summary>
	/// Spin length in seconds, taken from the last curve key's time; time counts up to it, and both
	/// start at zero so the roulette begins idle.
	/// </summary>
	float AniTime = 0.0f;
	float time = 0.0f;

	OnEndCallback funcEnd;

	/// <summary>
	/// -1 never matches a real amount, so the next Update rewrites each label and plays its scale
	/// tween; Show resets them the same way.
	/// </summary>
	int oldGold = -1;
	int oldRuby = -1;
	int oldTiara = -1;
	int oldRulletCoin = -1;
	/// <summary>
	/// Acting power captured when the popup opens and raised locally by ACTION rewards; the tiara
	/// label shows this copy.
	/// </summary>
	short startActingPower;

	private void Start()
	{
		time = AniTime = 0.0f;

		// Each table row fills slot bDolimID - 1, so IDs must run 1 to 12 to fit the 12-element
		// arrays.
		if (Managers.table != null)
		{
			GameTableStruct.RULLET_TABLE tbl;
			foreach (var it in Managers.table.m_tbl_Rullet.Values)
			{
				tbl = it;

				string str = "none";
				// The grade badge stays hidden unless the row is an ITEM found in the item table.
				itemGrade[tbl.bDolimID - 1].gameObject.SetActive(false);

				switch (tbl.bDlRewardType)
				{
					case eRullet.ACTION: str = "5020001"; break;
					case eRullet.GOLD: str = "5010001"; break;
					case eRullet.GROWTH: str = "MUI_Reward3B"; break;
					case eRullet.ITEM:
						{
							GameTableStruct.ITEM_TABLE item_table;

							if (Managers.table.m_tbl_Item.TryGetValue(tbl.dDlReward, out item_table))
								{
									str = item_table.dwIconNumber.ToString();

									itemGrade[tbl.bDolimID - 1].gameObject.SetActive(true);
									switch (item_table.bItemRate)
									{
										// Unknown rates leave the badge active with no sprite.
										default:
											itemGrade[tbl.bDolimID - 1].spriteName = null;
											break;
										case (int)eITEM_RATE.NORMAL:
											itemGrade[tbl.bDolimID - 1].spriteName = "MUI_itemgrade00";
											break;
										case (int)eITEM_RATE.RARE:
											itemGrade[tbl.bDolimID - 1].spriteName = "MUI_itemgrade01";
											break;
										case (int)eITEM_RATE.SUPERIOR:
											itemGrade[tbl.bDolimID - 1].spriteName = "MUI_itemgrade02";
											break;
										case (int)eITEM_RATE.HEROIC:
											itemGrade[tbl.bDolimID - 1].spriteName = "MUI_itemgrade03";
											break;
									}
								}
						}
						break;
					case eRullet.SOCIALITY: str = "MUI_Reward4B"; break;
					case eRullet.ROULETTECOIN: str = "5000000"; break;
					}

				itemImage[tbl.bDolimID - 1].spriteName = str;
				itemName[tbl.bDolimID - 1].text = tbl.sDlRewardName;
			}
		}
		else
		{
			// Without tables the slots just show the numbers 1 to 12.
			for (int i = 0; i < 12; i++)
				itemName[i].text = (i + 1).ToString();
		}

		// Each charge option's price label is a sibling named ruby under the toggle's parent.
		if (uiChargeType1 != null)
		{
			Transform temp = uiChargeType1.transform.parent.FindChild("ruby");

			if (temp != null)
			{
				int nRuby = TableHelper.GetUseRuby(PriceTable.Row.RouletteRefill);
				temp.GetComponent<UILabel>().text = nRuby.ToString();
			}
		}

		if (uiChargeType2 != null)
		{
			Transform temp = uiChargeType2.transform.parent.FindChild("ruby");

			if (temp != null)
			{
				int nRuby = TableHelper.GetUseRuby(PriceTable.Row.RouletteRefillSlash);
				temp.GetComponent<UILabel>().text = nRuby.ToString();
			}
		}
	}

	void Update()
	{
		if (time < AniTime)
		{
			// Clamping lets time land exactly on AniTime, which the equality test below and
			// IsGaming rely on.
			time = Mathf.Clamp(time + Time.deltaTime, 0, AniTime);

			if (time == AniTime)
			{
				// Runs once per spin, since later frames fail the time < AniTime test.
				if (funcEnd != null)
					funcEnd();

				// Re-enables start only while coins remain; OnStart disabled it.
				if (Managers.FamilyData.rulletCoin != 0)
					uiButtonStart.isEnabled = true;

				// 전부 반짝인다.
				ngRouletteLight.Glitter();
			}

			float angel = UICore.ClampRate(animationCurve.Evaluate(time), 0, MaxAngle);

			goBoard.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, angel));

			// Negative angles are shifted once into range before the slot index is taken.
			if (angel < 0.0f)
				angel += 360.0f;

			// % binds before -, so 45 degrees gives (360 - 45) / 30 = 10, and 0 degrees gives 12,
			// which SetPosition wraps to 0.
			ngRouletteLight.SetPosition((360 - (int)angel % 360) / 30);
		}

		if (oldGold != Managers.FamilyData.gold)
		{
			oldGold = Managers.FamilyData.gold;
			labelGold.text = string.Format("{0:###,###,##0}", Managers.FamilyData.gold);
			PlayScale(labelGold.gameObject);
		}

		if (oldRuby != Managers.FamilyData.ruby)
		{
			oldRuby = Managers.FamilyData.ruby;
			labelRuby.text = string.Format("{0:###,###,##0}", Managers.FamilyData.ruby);
			PlayScale(labelRuby.gameObject);
		}

		if (oldTiara != startActingPower)
		{
			oldTiara = startActingPower;
			labelTiara.text = "x" + startActingPower.ToString();
			PlayScale(labelTiara.gameObject);
		}

		if (oldRulletCoin != Managers.FamilyData.rulletCoin)
		{
			// Returning from zero coins re-enables start; reaching zero disables it.
			if (oldRulletCoin == 0)
				uiButtonStart.isEnabled = true;

			if (Managers.FamilyData.rulletCoin == 0)
				uiButtonStart.isEnabled = false;

			oldRulletCoin = Managers.FamilyData.rulletCoin;
			labelRouletteCoin.text = Managers.FamilyData.rulletCoin.ToString();
			PlayScale(labelRouletteCoin.gameObject);
		}
	}

	void PlayScale(GameObject go)
	{
		TweenScale script = go.GetComponent<TweenScale>();

		if (script != null)
		{
			script.ResetToBeginning();
			script.PlayForward();
		}
	}

	bool IsGaming()
	{
		return (time != AniTime);
	}

	public void OnClose()
	{
		// Close first dismisses the charge panel; the popup itself cannot close mid-spin.
		if (goCharge.activeSelf == true)
		{
			goCharge.SetActive(false);
		}
		else
		{
			if (IsGaming())
				return;

			Show(false);
		}
	}

	public void OnStart()
	{
		if (CheckCondition() == true)
		{
			sendPckRullet();

			Managers.Audio.Play(szRulletStartSnd);

			// Start stays disabled until Update ends the spin.
			uiButtonStart.isEnabled = false;
		}
	}

	void funcAuto()
	{
		// More than four rewards overflow the list, so it is scrolled with SetDragAmount before
		// the next spin.
		if (listItem.Count > 4)
			UICommon.SetDragAmount(scrollView, 0.0f, 1.0f);

		if (Managers.FamilyData.rulletCoin == 0)
			return;

		// Auto mode chains spins: each reward popup calls back here, and a spin restarts only
		// while coins remain and the toggle is on.
		if (uiToggleAuto.value)
			OnStart();
	}

	public void OnGold()
	{
		if (IsGaming())
			return;

		Show(false);
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Gold);
	}

	public void OnRuby()
	{
		if (IsGaming())
			return;

		Show(false);
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
	}

	public void OnTiara()
	{
		if (IsGaming())
			return;

		Show(false);
		UIManager.Inst.ngShop.Show(NGShop.eShopTab.Consumption);
	}

	public void OnRouletteCoin()
	{
		if (IsGaming())
			return;

		if (UIManager.Inst.ngShop.CheckShopBuying() == true)
			return;

		goCharge.SetActive(true);
		uiChargeType1.value = false;
		uiChargeType2.value = false;
	}

	public void OnCheckRuby()
	{
		// Keeps the two charge toggles mutually exclusive: when both are on, the one just clicked
		// stays on.
		if (uiChargeType1.value == false && uiChargeType2.value == false)
			return;

		if (uiChargeType1.value == true && uiChargeType2.value == true)
		{
			if (UIToggle.current == uiChargeType1)
				uiChargeType2.value = false;
			else if (UIToggle.current == uiChargeType2)
				uiChargeType1.value = false;

			return;
		}
	}

	public void OnRouletteCoinOk()
	{
		// Exactly one option must be chosen; both off or both on does nothing.
		if (uiChargeType1.value == uiChargeType2.value)
			return;

		goCharge.SetActive(false);

		// Option one buys a single coin; option two sends nRefillRuby as the count, each priced
		// from its own PriceTable row.
		if (uiChargeType1.value == true)
		{
			int nRuby = TableHelper.GetUseRuby(PriceTable.Row.RouletteRefill);

			if (Managers.FamilyData.ruby >= nRuby)
			{
				sendPckRulletCoinRefill(1);
			}
			else
			{
				MessageBoxAndShop();
			}
		}

		if (uiChargeType2.value == true)
		{
			int nRuby = TableHelper.GetUseRuby(PriceTable.Row.RouletteRefillSlash);

			if (Managers.FamilyData.ruby >= nRuby)
			{
				sendPckRulletCoinRefill(nRefillRuby);
			}
			else
			{
				MessageBoxAndShop();
			}
		}
	}

	public void MessageBoxAndShop()
	{
		// Whichever button is pressed, the ruby shop opens and the roulette closes.
		NGMessageBox.Inst.Open(string.Empty, StringDefine.Get(3027), NGMessageBox.eMessageBoxType.okey, (NGMessageBox.eMessageBoxType param) =>
		{
			UIManager.Inst.ngShop.Show(NGShop.eShopTab.Ruby);
			Show(false);
		});
	}

	public void OnRouletteCoinCancel()
	{
		goCharge.SetActive(false);
	}

	public bool IsNew()
	{
		return (Managers.FamilyData.rulletCoin != 0);
	}

	// 루렛 패킷 요청
	void sendPckRullet()
	{
		if (Managers.Packet != null)
		{
			Managers.Packet.sendItemRullet();

			// Stays true until SetResult clears it.
			Managers.FamilyData.child.bRouletteMode = true;
		}
	}

	// 룰렛 패킷 결과
	public void SetResult(byte byResult)
	{
		// The closures capture nRewardCount, tbl and rewardItem, so the reward is only applied and
		// shown when Update finishes the spin.
		if (Managers.table != null)
		{
			GameTableStruct.RULLET_TABLE tbl;

			if (Managers.table.m_tbl_Rullet.TryGetValue(byResult, out tbl))
			{
				int nRewardCount = tbl.dDlRewardCount;

				RewardItem rewardItem = (RewardItem)Instantiate(baseRewardItem);
				rewardItem.transform.parent = gridItem.transform;
				listItem.Add(rewardItem);

				switch (tbl.bDlRewardType)
				{
					case eRullet.ACTION:
						funcEnd = delegate()
						{
							// Going past 999 pins acting power at 999, shows a notice and returns
							// without calling ShowReward, so auto mode stops there.
							if (Managers.FamilyData.child.actingPower + nRewardCount > 999)
							{
								NGStatus.ActingPower = 999;

								UIManager.Inst.ngMessageBox.Open(StringDefine.Get(3500), StringDefine.Get(1203), NGMessageBox.eMessageBoxType.okey);
								return;
							}

							rewardItem.Set(5020004, nRewardCount);
							rewardItem.gameObject.SetActive(true);
							gridItem.Reposition();

							startActingPower += (short)nRewardCount;

							UIManager.Inst.ngReward.AddTiara(nRewardCount);

							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					case eRullet.GOLD:
						funcEnd = delegate()
						{
							rewardItem.Set(5010016, nRewardCount);
							rewardItem.gameObject.SetActive(true);
							gridItem.Reposition();

							Managers.FamilyData.gold += (short)nRewardCount;

							UIManager.Inst.ngReward.AddGold(nRewardCount);

							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					case eRullet.GROWTH:
						// GROWTH grants nothing here and never reaches funcAuto, so auto play
						// ends.
						funcEnd = () =>
						{
						};
						break;
					case eRullet.ITEM:
						funcEnd = delegate()
						{
							rewardItem.Set(tbl.dDlReward, tbl.dDlRewardCount);
							rewardItem.gameObject.SetActive(true);
							gridItem.Reposition();

							UIManager.Inst.ngReward.AddItem(tbl.dDlReward);

							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					case eRullet.SOCIALITY:
						funcEnd = delegate()
						{
							UIManager.Inst.ngReward.AddSociality(nRewardCount);

							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					case eRullet.ROULETTECOIN:
						funcEnd = delegate()
						{
							rewardItem.Set(5000006, nRewardCount);
							rewardItem.gameObject.SetActive(true);
							gridItem.Reposition();

							Managers.FamilyData.ruby += (short)nRewardCount;
							UIManager.Inst.ngReward.AddRuby(nRewardCount);
							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					case eRullet.ROULETTETICKET:
						funcEnd = delegate()
						{
							Managers.FamilyData.rulletCoin += (short)nRewardCount;

							UIManager.Inst.ngReward.AddRouletteCoin(nRewardCount);

							UIManager.Inst.ngReward.ShowReward(StringDefine.Get(115), funcAuto);
						};
						break;
					default:
						funcEnd = null;
						break;
				}
			}
		}

		time = 0.0f;

		// Spin length comes from the last key, and only that key's value is changed.
		AniTime = animationCurve[animationCurve.length - 1].time;
		const float p = 1.0f / 1800.0f;

		goBoard.transform.localRotation.Set(0.0f, 0.0f, 0.0f, 1.0f);
		Keyframe key = animationCurve[animationCurve.length - 1];
		// Slot n sits at (n - 1) * 30 degrees with jitter from int Random.Range (-13 to 12); e.g.
		// byResult 3 with jitter 5 gives (360 - 65) * -1/1800 ≈ -0.164.
		key.value = (360.0f - ((byResult - 1) * 30.0f + UnityEngine.Random.Range(-13, 13))) * -p;
		animationCurve.MoveKey(animationCurve.length - 1, key);

		Managers.FamilyData.child.bRouletteMode = false;
	}

	public void Show(bool bShow)
	{
		gameObject.SetActive(bShow);

		UIManager.Inst.ShowUI(UIManager.NGType.Roulette, bShow);
		UIManager.Inst.SetEscClose(UIManager.NGType.Roulette, bShow, OnClose);

		if (bShow == false)
			return;

		// ACTION rewards add to this copy, which feeds the tiara label.
		startActingPower = NGStatus.ActingPower;

		oldGold = oldRuby = oldTiara = oldRulletCoin = -1;

		uiButtonStart.isEnabled = true;
		uiToggleAuto.value = false;

		// Rewards from the previous session are destroyed so the list starts empty.
		foreach (RewardItem item in listItem)
			Destroy(item.gameObject);

		listItem.Clear();

		UICommon.SetDragAmount(scrollView, 0.0f, 0.0f);

		Vector3 pos = scrollView.transform.localPosition;
		pos.y = 0.0f;
		scrollView.transform.localPosition = pos;

		if (scrollView.panel)
			scrollView.panel.clipOffset = Vector2.zero;

		labelGold.text = string.Format("{0:###,###,##0}", Managers.FamilyData.gold);
		labelRuby.text = string.Format("{0:###,###,##0}", Managers.FamilyData.ruby);
		labelTiara.text = "x" + startActingPower.ToString();
		labelRouletteCoin.text = Managers.FamilyData.rulletCoin.ToString();
	}

	private bool CheckCondition() 
	{
		int nEmptySlotCount = EntityMgr.Instance.playerInventory.GetEmptySlotCount();
		
		// A full inventory blocks the spin; accepting the message box opens the shop popup.
		if (nEmptySlotCount <= 0)
		{
			NGMessageBox.Inst.Open(
				StringDefine.Get(3500), 
				StringDefine.Get(1061), 
				NGMessageBox.eMessageBoxType.okeycancel, 
				(NGMessageBox.eMessageBoxType msgBoxType) => 
				{
				if (msgBoxType == NGMessageBox.eMessageBoxType.okey)
					UIManager.Inst.LoadShopPopup(true);
				}
			);

			return false;
		}

		return true;
	}

	/// <summary>
	/// Message box callback: anything but okey is ignored; with fewer than nRefillRuby rubies, the
	/// ruby refill flow starts instead of a purchase.
	/// </summary>
	public void funcRulletCoinRefill(NGMessageBox.eMessageBoxType type)
	{
		if (type != NGMessageBox.eMessageBoxType.okey)
			return;

		if (Managers.FamilyData.ruby >= nRefillRuby)
		{
			sendPckRulletCoinRefill(1);
		}
		else
		{
			Managers.uiRubyManager.RefillRubyCount(gameObject, nRefillRuby);
		}
	}

	void sendPckRulletCoinRefill(byte count)
	{
		if (Managers.Packet != null)
		{
			Managers.Packet.sendItemBuyRulletCoin(count);
		}
	}
}
