using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs E8-E10: profile pictures through the web and the disk cache; GPS on the phone, the address from the web, the update to the server; the screenshot share.</summary>
	[Collection("game")]
	public class SocialTests
	{
		[Fact]
		public void ProfilePictureIsFetchedOnceThenReadFromTheDiskCache()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			string loaded = null;
			KakaoManager.Instance.GetProfileImg("000tester05", "http://pictures.test/u/profile1.png", id => loaded = id);
			Assert.True(game.WaitUntil(() => loaded != null, 5f));
			Assert.Equal("000tester05", loaded);
			KakaoManager.Instance.DelProfileImg("000tester05");
			loaded = null;
			KakaoManager.Instance.GetProfileImg("000tester05", "http://pictures.test/u/profile1.png", id => loaded = id);
			Assert.Equal("000tester05", loaded);
			Assert.Single(server.Log, l => l.Contains("profile1.png"));
		}

		[Fact]
		public void GpsOnSendsTheDistrictOfTheAddressAtTheLocation()
		{
			var game = GameRun.InRoom();
			var server = GameServerStandIn.GameServer.Start();
			game.Run("call KakaoManager KakaoManager.CallCheckGps");
			Assert.True(game.WaitUntil(() => server.world.accounts["000tester01"].gps != null, 5f));
			sendPck_GpsUpdate gps = server.world.accounts["000tester01"].gps;
			Assert.Equal("중구", gps.szAddr);
			Assert.Equal(37.5665f, gps.fx, 3);
			Assert.Equal("대한민국 서울특별시 중구 세종대로 110", GPSManager.Instance.address);
			Assert.Contains(server.Log, l => l.Contains("geocode/xml?latlng=37.5665"));
			// 다른 곳: another district, other families nearby.
			Environment.SetEnvironmentVariable("GAME_LOCATION", "37.4979,127.0276");
			try
			{
				game.Run("call UI Root UIManager.LoadFriendInfo true", "call KakaoManager KakaoManager.CallCheckGps");
				Assert.True(game.WaitUntil(() => server.world.accounts["000tester01"].gps.szAddr == "강남구", 5f));
				PanelRecommendFriend nearby = UIManager.Inst.ngFriendInfo.panelRecommendFriend;
				Assert.True(game.WaitUntil(() => nearby.grid.GetComponentsInChildren<RecommendFriendItem>().Any(r => r.labelFamilyName.text == "Hazel"), 3f));
				Assert.DoesNotContain(nearby.grid.GetComponentsInChildren<RecommendFriendItem>(), r => r.labelFamilyName.text == "Willow");
			}
			finally { Environment.SetEnvironmentVariable("GAME_LOCATION", null); }

			// 주소를 받지 못하면: the load result goes (a failure), no update.
			string xml = System.IO.Path.Combine(GameServerStandIn.GameServer.Dir, "web", "xml");
			string load = (byte)IG.NETWORK.Packet.FRIENDS + "/" + (byte)IG.NETWORK.Packet.FRIENDS_GPSLOAD, update = (byte)IG.NETWORK.Packet.FRIENDS + "/" + (byte)IG.NETWORK.Packet.FRIENDS_GPSUPDATE;
			int loads = server.Log.Count(l => l == load), updates = server.Log.Count(l => l == update);
			System.IO.File.Move(xml, xml + ".keep");
			try
			{
				game.Run("call KakaoManager KakaoManager.CallCheckGps");
				Assert.True(game.WaitUntil(() => server.Log.Count(l => l == load) > loads, 5f));
				Assert.Equal(updates, server.Log.Count(l => l == update));
			}
			finally { System.IO.File.Move(xml + ".keep", xml); }

			// GPS off: the phone's answer asks to open the settings.
			game.Run("send KakaoManager GpsCheckService check");
			Assert.Equal(StringDefine.Get(15029), NGMessageBox.Inst.labelText.text);
		}
	

		[Fact]
		public void ScreenshotShareWritesTheThumbnailAndBringsTheUiBack()
		{
			var game = GameRun.InRoom();
			game.Run("send KakaoManager WeChatShareCapture false");
			Assert.False(UIManager.Inst.gameObject.activeSelf);
			game.Run("wait 1.2");
			Assert.True(UIManager.Inst.gameObject.activeSelf);
			// the capture is read back on a worker after the game's second: on a busy machine it takes longer
			string path = Application.persistentDataPath + "/wechat_thumbnail.png";
			Assert.True(game.WaitUntil(() => System.IO.File.Exists(path), 5f));
			var thumb = new Texture2D(1, 1);
			thumb.LoadImage(System.IO.File.ReadAllBytes(path));
			Assert.Equal((240, 160), (thumb.width, thumb.height));
		}
	}
}
