/*
 * Drives the game through GameRun command scripts (click, send, wait, add, call) across the room's
 * album, the ending result, the ending ranking and the career picker, then checks UI labels, the
 * Managers data, PlayerPrefs and the game server's world and log. Each test starts from
 * GameRun.InRoom, OpenAlbum or AtTheEnding; AtTheEnding edits the tester01 account in the server's
 * world before logging in, so that edit must come first. The tests share static singletons such as
 * UIManager.Inst, Managers and NGAlbum.pckEndingReadAlbum, which is why they all sit in the "game"
 * xUnit collection, whose tests do not run in parallel. Figures such as 150 ruby, three cards and
 * a 3/3 album are the starting world's, as the assertions show.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs C1-C6: the album, its collection, selling and slots, the ending flow, the ending ranking and the career picker.</summary>
	[Collection("game")]
	public class AlbumTests
	{
		/// <summary>
		/// Path prefix for the album's children, used to build the click and send targets.
		/// </summary>
		const string Album = "UI Root/Camera/NGAlbum";

		/// <summary>
		/// Enters the room and opens the album from the room menu; the 0.3 s wait lets the album
		/// open before a test reads its state.
		/// </summary>
		static GameRun OpenAlbum()
		{
			var game = GameRun.InRoom();
			game.Run("click UI Root/Camera/NGRoomMenu/menuAlbum_go", "wait 0.3");
			return game;
		}

		[Fact]
		public void AlbumOpensOnTheCollectionAndClosingKeepsTheCount()
		{
			// The album opens on the collection with three cards whose counts are 2, 2 and 1. On
			// close, the saved count is 3, not their sum of 5.
			var game = OpenAlbum();
			NGAlbum album = UIManager.Inst.ngAlbum;
			Assert.Equal(NGAlbum.CardType.Collection, album.state);
			Assert.Equal(new[] { "Card101", "Card201", "Card301" }, album.ngAlbumCollection.listCard.Select(c => c.name));
			Assert.Equal(new[] { 2, 2, 1 }, album.ngAlbumCollection.listCard.Select(c => c.count));
			game.Run("send " + Album + " OnClose");
			Assert.False(album.gameObject.activeSelf);
			Assert.Equal(3, PlayerPrefs.GetInt("PMMAlbum_lastCount"));
		}

		[Fact]
		public void FriendsAlbumShowsTheirCardsWithoutSlotsOrSelling()
		{
			var game = GameRun.InRoom();
			// The friend-room flags are set straight on Managers, so the album that opens reads
			// tester02's cards rather than the player's.
			Managers.FriendRoomData.bIsFrienRoom = true;
			Managers.FriendRoomData.szUserSid = "000tester02";
			game.Run("send UI Root/Camera/NGRoomMenu OnMenuAlbum", "wait 0.3", "click " + Album + "/goToAlbum");
			NGAlbum album = UIManager.Inst.ngAlbum;
			// A friend's album shows only her card count. Selling is hidden and the add-slot
			// collider is off, so her slots can be neither sold nor bought.
			Assert.Equal("2", album.labelSlotCount.text);
			Assert.Equal("Emma", album.labelDaughterName.text);
			Assert.False(album.goSell.activeSelf);
			Assert.False(album.goAddSlot.GetComponent<BoxCollider>().enabled);
			// 그 딸의 방: visited as a friend's room is.
			game.Run("click " + Album + "/albumCardItem");
			// Message 15000 is formatted with the daughter's name. After OK, the friend room loads
			// asynchronously, so the test polls for up to 3 s for the name and the friend menu.
			Assert.Equal(string.Format(StringDefine.Get(15000), "Emma"), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK");
			Assert.True(game.WaitUntil(() => Managers.FriendRoomData.szDaughterName == "Emma" && UIManager.Inst.ngFriendMenu.gameObject.activeSelf, 3f));
			Assert.False(album.gameObject.activeSelf);
		}

		[Fact]
		public void CardsPageWithinTheAlbumAndAJobRankCardLeadsToItsDaughter()
		{
			var game = OpenAlbum();
			NGAlbum album = UIManager.Inst.ngAlbum;
			// Paging starts at Anna, the first of three slots. Previous on the first card stays on
			// Anna, and three Nexts from Anna end on Clara. Paging therefore goes Anna, Maria,
			// Clara and stops at the last card instead of wrapping.
			game.Run("click " + Album + "/goToAlbum");
			Assert.Equal("Anna", album.labelDaughterName.text);
			Assert.Equal("3/3", album.labelSlotCount.text);
			game.Run("click " + Album + "/goBtnPrevious");
			Assert.Equal("Anna", album.labelDaughterName.text);
			game.Run("click " + Album + "/goBtnNext", "click " + Album + "/goBtnNext", "click " + Album + "/goBtnNext");
			Assert.Equal("Clara", album.labelDaughterName.text);
			// The card reaches its Illustration state some time after paging, hence the poll
			// rather than a direct check.
			Assert.True(game.WaitUntil(() => album.albumCardItem.curState == AlbumCardItem.eCardState.Illustration, 1f));

			// Clicking Card201 in the collection switches the album to JobRank. Clara fills rank
			// slot 1, and the card's album icon is on because a saved daughter holds that card.
			game.Run("click " + Album + "/goToCollection", "click " + Album + "/ngAlbumCollection/gridCollection/Card201");
			Assert.Equal(NGAlbum.CardType.JobRank, album.state);
			Assert.Equal("Clara", album.ngAlbumCollection.jobRanks[1].daughterName);
			Assert.True(album.ngAlbumCollection.listCard[1].objAlbumIcon.activeSelf);
			// 간호사 has one rank: the other slots are empty.
			album.ngAlbumCollection.NextCard();
			Assert.False(album.ngAlbumCollection.jobRanks[1].gameObject.activeSelf);
			album.ngAlbumCollection.PreviousCard();
			game.Run("click " + Album + "/ngAlbumCollection/jobRanks2");
			// Clicking a filled rank switches to the album page of that rank's daughter: jobRanks2
			// opens on Maria.
			Assert.Equal(NGAlbum.CardType.Album, album.state);
			Assert.Equal("Maria", album.labelDaughterName.text);
			// Clara's 경감, then 아무도 모으지 못한 순경: the group's cards come first by ending, Clara's before Maria's 경찰청장.
			foreach (string rank in new[] { "jobRanks1", "jobRanks0" })
			{
				// Clicking a rank leaves the collection, so every pass reopens it and Card201
				// before clicking the next rank.
				game.Run("click " + Album + "/goToCollection", "click " + Album + "/ngAlbumCollection/gridCollection/Card201", "click " + Album + "/ngAlbumCollection/" + rank);
				Assert.Equal("Clara", album.labelDaughterName.text);
			}
		}

		[Fact]
		public void SellingPaysTheGradesRubyButNotForTheCurrentChild()
		{
			var game = OpenAlbum();
			NGAlbum album = UIManager.Inst.ngAlbum;
			// The sell prompt formats message 3508 with the name and the table's C-grade price. On
			// OK, that price is added to the starting 150 ruby, the slots drop to 2/3 and the page
			// moves on to Maria.
			game.Run("click " + Album + "/goToAlbum", "click " + Album + "/goSell");
			int price = TableHelper.GetUseRuby(UIWidgetBuyCount.CellRow.ALBUM_SELL_C);
			Assert.Equal(string.Format(StringDefine.Get(3508), "Anna", price), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Equal(150 + price, Managers.FamilyData.ruby);
			Assert.Equal("2/3", album.labelSlotCount.text);
			Assert.Equal("Maria", album.labelDaughterName.text);

			// Maria is now the page shown and the current child, so selling her is refused with
			// message 310.
			game.Run("click " + Album + "/goSell");
			Assert.Equal(StringDefine.Get(310), NGMessageBox.Inst.labelText.text);
		}

		[Fact]
		public void BuyingASlotSpendsRubyAndWithoutEnoughGoesToTheShop()
		{
			var game = OpenAlbum();
			// Buying a slot takes the count from 3 to 4 and takes the ALBUM_MAX price off the 150
			// ruby.
			game.Run("click " + Album + "/goToAlbum", "click " + Album + "/goAddSlot", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Equal(4, Managers.FamilyData.sEndingSlotCount);
			Assert.Equal(150 - TableHelper.GetUseRuby(UIWidgetBuyCount.CellRow.ALBUM_MAX), Managers.FamilyData.ruby);
			Assert.Equal("3/4", UIManager.Inst.ngAlbum.labelSlotCount.text);

			// With no ruby, the second purchase shows message 1059, and its OK opens the shop on
			// the Ruby tab. The slot count stays 4.
			Managers.FamilyData.ruby = 0;
			game.Run("click " + Album + "/goAddSlot", "click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.3");
			Assert.Equal(StringDefine.Get(1059), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.Equal(NGShop.eShopTab.Ruby, UIManager.Inst.ngShop.curTab);
			Assert.Equal(4, Managers.FamilyData.sEndingSlotCount);
		}

		/// <summary>In the room with a daughter at the ending's age (18, Nina: not in the album), the album's slots as given.</summary>
		static GameRun AtTheEnding(short sSlots)
		{
			// The account's character is edited in the server's world before LoginToRoom, so the
			// login loads Nina at 18 with the chosen slot count. The TutorialStep09 object and its
			// objEnding click then start the ending.
			var game = new GameRun();
			revPck_MyInfoCharacter nina = GameServerStandIn.GameServer.Current.world.accounts["000tester01"].character;
			(nina.szChildName, nina.byAge, nina.sEndingSlotCount) = ("Nina", 18, sSlots);
			game.LoginToRoom();
			game.Run("add UI Root/Camera/Tutorial TutorialStep09", "click UI Root/Camera/Tutorial/objEnding", "wait 0.5");
			return game;
		}

		[Fact]
		public void AnEndingRunsFromItsRequestThroughTheResultAndTheAlbumToTheStart()
		{
			// 능력 합 580: 희망 직업 (파티시에) 의 2등급, 102.
			var game = AtTheEnding(3);
			// The ending result shows ending 102 and a total of 580. The end-direction flag is set
			// while the result is open.
			Assert.Equal((102, 580), (Managers.FamilyData.child.endingid, Managers.FamilyData.child.nTotalScore));
			Assert.True(UIManager.Inst.ngEndingResult.gameObject.activeSelf && Managers.FamilyData.bIsEndDirect);

			// 앨범이 가득 (3/3): 결과를 닫으면 칸 구매, 사면 딸이 저장된다.
			game.Run("click UI Root/Camera/NGEndingResult", "wait 0.2");
			// With 3/3 slots, closing the result offers a slot through message 3506 formatted with
			// 20. OK spends it (150 − 20 = 130), makes the album 4/4 and saves Nina, confirmed by
			// message 3513.
			Assert.Equal(string.Format(StringDefine.Get(3506), 20), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.5");
			Assert.Equal(StringDefine.Get(3513), NGMessageBox.Inst.labelText.text);
			Assert.Equal(("Nina", "4/4", 130), (UIManager.Inst.ngAlbum.labelDaughterName.text, UIManager.Inst.ngAlbum.labelSlotCount.text, Managers.FamilyData.ruby));

			// 앨범을 닫으면 엔딩 장면: 시작 장면에서 방으로.
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "send " + Album + " OnClose");
			Assert.False(UIManager.Inst.ngAlbum.gameObject.activeSelf);
			// Closing the album plays the ending scene, which returns to MyRoom over several
			// frames. Afterwards every ending flag is cleared and the room menu is back.
			Assert.True(game.WaitUntil(() => AssetBundleManager.Instance.curScene == "MyRoom" && GameRoom.Inst != null && !GameRoom.Inst.bEndingStart, 3f));
			Assert.False(Managers.FamilyData.bEndingMode || QuestManager.Instans.IsEnding || UIManager.Inst.ngEndingResult.gameObject.activeSelf);
			Assert.True(UIManager.Inst.ngRoomMenu.gameObject.activeSelf);
		}

		[Fact]
		public void AnEndingWithAFreeSlotShowsTheJobCollectionAndFindsTheDaughterSaved()
		{
			// With a free fourth slot, no purchase is offered: the album opens straight in
			// JobRank, with the new ending 102 in slot 1.
			var game = AtTheEnding(4);
			NGAlbum album = UIManager.Inst.ngAlbum;
			game.Run("click UI Root/Camera/NGEndingResult", "wait 0.5");
			Assert.Equal(NGAlbum.CardType.JobRank, album.state);
			Assert.Equal(102, album.ngAlbumCollection.jobRanks[1].endingId);

			game.Run("send " + Album + " OnClose");
			Assert.Equal(StringDefine.Get(3513), NGMessageBox.Inst.labelText.text);
			// Saving records the new daughter's name in PlayerPrefs under NEWALBUM plus the
			// account id.
			Assert.Equal("Nina", PlayerPrefs.GetString("NEWALBUM000tester01"));
			Assert.True(album.bSaveAlbum);
		}

		[Fact]
		public void AFullAlbumSavesTheEndedDaughterInTheSlotOfASoldCard()
		{
			var game = AtTheEnding(3);
			// Declining the purchase gives message 3507. Its OK leads to the album, where clicking
			// a card offers that card for sale.
			game.Run("click UI Root/Camera/NGEndingResult", "wait 0.2", "click UI Root/Camera/NGMessageBox/listenerCancel", "wait 0.3");
			Assert.Equal(StringDefine.Get(3507), NGMessageBox.Inst.labelText.text);
			// 칸을 비우기: Anna (C, 루비 2) 를 팔면 그 칸에 Nina.
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "click " + Album + "/goBtnNext", "click " + Album + "/albumCardItem");
			Assert.Equal(string.Format(StringDefine.Get(3508), "Anna", 2), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.5");
			Assert.Equal(StringDefine.Get(3513), NGMessageBox.Inst.labelText.text);
			// The sold card's entry leaves the list and Nina is appended, giving Maria, Clara,
			// Nina. Ruby is 150 + 2 = 152, since no slot was bought.
			Assert.Equal(new[] { "Maria", "Clara", "Nina" }, NGAlbum.pckEndingReadAlbum.albumList.Select(a => a.daughterName));
			Assert.Equal(152, Managers.FamilyData.ruby);
		}

		[Fact]
		public void SelectingAnotherDaughterSwapsHerIntoTheRoom()
		{
			var game = OpenAlbum();
			// the guests come a second after the start: here before the swaps, not between them
			Assert.True(game.WaitUntil(() => EntityMgr.Instance.dicInviteChar.ContainsKey(0), 3f));
			// Clicking the current child's card (Maria's) gives only message 144. Anna's card asks
			// through message 143, formatted with her name and passed through UICore.Postposition.
			game.Run("click " + Album + "/goToAlbum", "click " + Album + "/goBtnNext", "click " + Album + "/albumCardItem");
			Assert.Equal(StringDefine.Get(144), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1", "click " + Album + "/goBtnPrevious", "click " + Album + "/albumCardItem");
			Assert.Equal(UICore.Postposition(string.Format(StringDefine.Get(143), "Anna")), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK", "wait 0.1");
			Assert.False(UIManager.Inst.ngAlbum.gameObject.activeSelf);
			// 방에 새 딸: Anna (ended at 101) in the room anew.
			Assert.True(game.WaitUntil(() => !Managers.FamilyData.bSwapChar && Managers.Procedure.CurrentStateType == typeof(GameRoom) && EntityMgr.Instance.GetEntityMySelf() != null, 3f));
			Assert.Equal(("Anna", 101), (Managers.FamilyData.child.name, Managers.FamilyData.dwEndingIndex));
			Assert.Equal("Anna", EntityMgr.Instance.GetEntityMySelf().m_strName);
			// 각자의 카드와 능력: Maria keeps her card and her abilities for when she comes back.
			var acc = GameServerStandIn.GameServer.Current.world.accounts["000tester01"];
			// The server's album order is unchanged by the swap. Maria's saved state is a separate
			// object from the account's live state.
			Assert.Equal(new[] { "Anna", "Maria", "Clara" }, acc.album.Select(a => a.daughterName));
			Assert.NotSame(acc.states["Maria"], acc.state);
			// 카드 없는 딸 (Anna's sold, as if she had not ended) goes into Clara's card with her own ending; Clara, my guest, is a guest no more.
			acc.album.RemoveAll(a => a.daughterName == "Anna");
			acc.childEnding = 0;
			Managers.Packet.SendSwapAlbumCharacter("Clara");
			UIManager.Inst.ngAlbum.GameAlbum();
			Assert.True(game.WaitUntil(() => Managers.FamilyData.child.name == "Clara" && EntityMgr.Instance.dicInviteChar.ContainsKey(10), 3f));
			// Clara's ending 202 moves to dwEndingIndex. Anna, with childEnding 0, takes Clara's
			// place in the album with ending 0, and the invite entry keyed 0 is gone.
			Assert.Equal(new[] { ("Maria", 203), ("Anna", 0) }, acc.album.Select(a => (a.daughterName, a.endingId)));
			Assert.Equal(202, Managers.FamilyData.dwEndingIndex);
			Assert.False(EntityMgr.Instance.dicInviteChar.ContainsKey(0) || Managers.FamilyData.child.roomInvite.IsInvitedDaughter("000tester01", "Clara"));
			// 그녀의 카드: after Maria's, it is Anna's and shows no ending, and it swaps her back in.
			game.Run("click UI Root/Camera/NGRoomMenu/menuAlbum_go", "wait 0.3", "click " + Album + "/goToAlbum", "click " + Album + "/goBtnNext");
			// Anna's card has no ending, so its group object is hidden. Swapping her back in
			// restores Clara's card with 202.
			Assert.Equal(("Anna", false), (UIManager.Inst.ngAlbum.labelDaughterName.text, UIManager.Inst.ngAlbum.albumCardItem.goGroup.activeSelf));
			game.Run("click " + Album + "/albumCardItem");
			Assert.Equal(UICore.Postposition(string.Format(StringDefine.Get(143), "Anna")), NGMessageBox.Inst.labelText.text);
			game.Run("click UI Root/Camera/NGMessageBox/listenerOK");
			Assert.True(game.WaitUntil(() => Managers.FamilyData.child.name == "Anna" && Managers.Procedure.CurrentStateType == typeof(GameRoom), 3f));
			Assert.Equal(new[] { ("Maria", 203), ("Clara", 202) }, acc.album.Select(a => (a.daughterName, a.endingId)));
		}

		[Fact]
		public void CareerPickerMarksCompletedCareersAndASelectFillsTheNextColumn()
		{
			var game = GameRun.InRoom();
			Assert.Equal(1, NGHope.completeJobClassType);
			// 조건이 둘인 형사 (경찰, 쇼콜라티에) is not open yet, and a row not in use takes no place.
			Managers.table.m_tbl_QuestCondition[5].wReEndIndex02 = 4;
			Managers.table.m_tbl_QuestCondition[7] = new GameTableStruct.QUESTCONDITION_TABLE { dwIndex = 7, szName = "순찰대장", wEndIndex = 7, wReEndIndex01 = 2, byJobClassType = 2, byJobType = 2 };
			game.Run("call UI Root/Camera/NGCreate NGCreate.SetState Hope");
			NGHope hope = UIManager.Inst.ngHope;
			// Before any pick, the second column's 1_01 item has an empty label. In the first
			// column, police is marked complete but not selected.
			Assert.Equal("", hope.grid[1].transform.Find("1_01").GetComponent<HopeItem>().labelName.text);
			HopeItem police = hope.grid[0].transform.Find("0_01").GetComponent<HopeItem>();
			Assert.Equal("경찰", police.labelName.text);
			Assert.True(police.goComplete.activeSelf);
			Assert.False(police.Select.activeSelf);

			// Picking police fills column 1 with 형사 at 1_00 and hides 1_01.
			game.Run("click UI Root/Camera/NGHope/grid0/0_01");
			Assert.Equal("형사", hope.grid[1].transform.Find("1_00").GetComponent<HopeItem>().labelName.text);
			Assert.False(hope.grid[1].transform.Find("1_01").gameObject.activeSelf);
			// The page label steps from 1 to 2 and back. The second Left still shows 1, so paging
			// does not go below 1.
			game.Run("click UI Root/Camera/NGHope/btnRight");
			Assert.Equal(string.Format(StringDefine.Get(501), 2), hope.label[0].text);
			game.Run("click UI Root/Camera/NGHope/btnLeft", "click UI Root/Camera/NGHope/btnLeft");
			Assert.Equal(string.Format(StringDefine.Get(501), 1), hope.label[0].text);
			// Select passes the choice on as nHopeIndex 2 to the hope guide.
			game.Run("click UI Root/Camera/NGHope/btnSelect");
			Assert.Equal(2, UIManager.Inst.ngCreateHopeGuide.nHopeIndex);
			// 확인, 대화 끝: the choice reaches the server.
			game.Run("click UI Root/Camera/NGCreateHopeGuide/btnOk");
			Assert.True(Managers.uiDialog.active);
			game.Run("click UI Root/Camera/NGDialog", "wait 0.3");
			Assert.False(Managers.uiDialog.active);
			// The server log records each packet as its two byte codes joined by a slash.
			Assert.Contains((byte)IG.NETWORK.Packet.QUEST + "/" + (byte)IG.NETWORK.Packet.QUEST_PURPOSETYPE, GameServerStandIn.GameServer.Current.Log);
		}

		[Fact]
		public void EndingRankMergesTheRepliesAndSharesTiedRanks()
		{
			var game = OpenAlbum();
			// The Card101 ranking opens only after its replies arrive, hence the wait.
			game.Run("click " + Album + "/ngAlbumCollection/gridCollection/Card101", "click " + Album + "/goRank", "wait 0.3");
			NGEndingRank rank = UIManager.Inst.ngEndingRank;
			Assert.True(rank.gameObject.activeSelf);
			ERCardItem[] rows = rank.gridObj.GetComponentsInChildren<ERCardItem>();
			// Rows keep their merged order rather than being sorted by rank. Rose and Lily share
			// rank 1, so the next ranks are 3 and 4, not 2 and 3.
			Assert.Equal(new[] { "Olive:3", "Rose:1", "Lily:1", "Ivy:4" }, rows.Select(r => r.labelName.text + ":" + r.labelRank.text));
			Assert.Equal("300", rows[0].labelXP.text);
		}
	}
}
