/*
 * Drives the running game through four tests against a test file server: resource downloads that
 * resume, skip and retry then quit; a temp cache keyed by URL and saved sound settings; a UI
 * element moved by camera size; and an entity's label, shadow, focus and disposal. The tests share
 * static download settings, so the first test clears the version manager in its finally block.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>Jobs I1-I4: resource download, small utilities, UI components and the entity.</summary>
	[Collection("game")]
	public class UtilityJobTests
	{
		[Fact]
		public void DownloadsListedFilesOnceAndResumesAnInterruptedOne()
		{
			var game = new GameRun();
			var server = GameServerStandIn.GameServer.Start();
			string web = Path.Combine(GameServerStandIn.GameServer.Dir, "web");
			// Byte casts wrap, so a repeats 0 to 255 and b steps by 7; a wrong offset in a resumed
			// copy would change the bytes compared below.
			byte[] a = Enumerable.Range(0, 683).Select(i => (byte)i).ToArray(), b = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
			File.WriteAllBytes(Path.Combine(web, "res_a.bin"), a);
			File.WriteAllBytes(Path.Combine(web, "res_b.bin"), b);
			try
			{
				string root = Application.persistentDataPath + "/";
				KakaoManager.szRootPath = root;
				KakaoManager.szWebRootAddr = "http://download.example/res/";
				KakaoManager.ResVersionMgr = new ResourceVersionManager();
				KakaoManager.ResVersionMgr.SetPersistentDataPath(Application.persistentDataPath);
				KakaoManager.ResVersionMgr.PrepareVerListData();
				Directory.CreateDirectory(root + "ZipTemp");
				// A 2000-byte partial copy of b waits in ZipTemp, so the download must ask only
				// for the rest from byte 2000, as the log check shows.
				File.WriteAllBytes(root + "ZipTemp/b.zip", b.Take(2000).ToArray());
				// 새 판이 옛 판 위에 놓인다.
				File.WriteAllBytes(root + "res_a.bin", new byte[] { 9 });

				var down = new ThreadDownManager();
				down.AddData("a", "res_a.bin", 3, a.Length);
				down.AddData("b", "res_b.bin", 4, b.Length);
				down.DownStart();
				Assert.Equal(a, File.ReadAllBytes(root + "res_a.bin"));
				Assert.Equal(b, File.ReadAllBytes(root + "res_b.bin"));
				Assert.Contains(server.Log, l => l.EndsWith("res_b.bin from 2000"));
				// Each finished file adds a version|name line, in the order the files were added.
				Assert.Equal(new[] { "3|a", "4|b" }, File.ReadAllLines(root + "version_list.dat"));

				// A fresh manager reloads the list from disk; since a is already at version 3, the
				// second run must send no new request.
				int gets = server.Log.Count(l => l.StartsWith("GET " + KakaoManager.szWebRootAddr));
				KakaoManager.ResVersionMgr = new ResourceVersionManager();
				KakaoManager.ResVersionMgr.PrepareVerListData();
				var again = new ThreadDownManager();
				again.AddData("a", "res_a.bin", 3, a.Length);
				again.DownStart();
				Assert.Equal(gets, server.Log.Count(l => l.StartsWith("GET " + KakaoManager.szWebRootAddr)));

				// 받을 수 없는 파일, 크기가 맞지 않는 파일: each is tried four times, then the quit alert, and no more.
				foreach (string path in new[] { "res_missing.bin", "res_a.bin" })
				{
					NativePlugin.Shown.Clear();
					gets = server.Log.Count(l => l.StartsWith("GET " + KakaoManager.szWebRootAddr));
					var failing = new ThreadDownManager();
					// Size 100 fits neither file: res_missing.bin is not put in the web folder,
					// and res_a.bin holds 683 bytes.
					failing.AddData("c", path, 5, 100);
					failing.DownStart();
					Assert.Equal(gets + 4, server.Log.Count(l => l.StartsWith("GET " + KakaoManager.szWebRootAddr)));
					Assert.Equal(new[] { StringDefine.PreString(3) }, NativePlugin.Shown);
					Assert.DoesNotContain("5|c", File.ReadAllLines(root + "version_list.dat"));
				}
			}
			finally
			{
				File.Delete(Path.Combine(web, "res_a.bin"));
				File.Delete(Path.Combine(web, "res_b.bin"));
				// Clears the shared manager so later tests start without it.
				KakaoManager.ResVersionMgr = null;
			}
		}

		[Fact]
		public void TempFileKeepsBytesByUrlNameAndClayStateKeepsItsSettings()
		{
			new GameRun(RuntimePlatform.Android, false);
			TempFile.Write("http://web.game.example/img/banner1.png", new byte[] { 1, 2, 3 });
			// The cache is keyed by file name, so a different host and path ending in the same
			// banner1.png reads the same bytes.
			Assert.True(TempFile.Read("http://cdn.example/other/banner1.png", out byte[] bytes));
			Assert.Equal(new byte[] { 1, 2, 3 }, bytes);
			Assert.False(TempFile.Read("missing.png", out bytes));
			Assert.Empty(bytes);

			ClayState clay = ClayState.Inst;
			Assert.Equal(1, clay.Sound);
			clay.Sound = 0;
			clay.Vibration = 0;
			// Reloading shows that setting the properties wrote the values to storage.
			PlayerPrefs.Reload();
			Assert.Equal((0, 0), (PlayerPrefs.GetInt("sound", 1), PlayerPrefs.GetInt("vibration", 1)));
		}

		[Fact]
		public void PositionStretchFollowsTheUiCameraSize()
		{
			var game = new GameRun();
			game.Run("wait 0.1", "add UI Root/Camera/Top PositionStretch");
			var top = GameObject.Find("UI Root/Camera/Top").GetComponent<PositionStretch>();
			top.type = PositionStretch.Type.Anchor;
			top.transform.position = new Vector3(0, 300, 0);
			UIManager.Inst.uiCamera.cachedCamera.orthographicSize = 400;
			game.Run("wait 0.1");
			// With orthographic size 400, an Anchor at y 300 is moved to 340 after a frame, and
			// -300 mirrors to -340.
			Assert.Equal(340f, top.transform.position.y, 3);
			top.SetPosition(new Vector3(0, -300, 0));
			game.Run("wait 0.1");
			Assert.Equal(-340f, top.transform.position.y, 3);
		}

		[Fact]
		public void EntityGetsItsNameLabelShadowChatAndFocusAndIsDisposed()
		{
			var game = new GameRun();
			game.LoginToRoom();
			EntityMyself me = EntityMgr.Instance.GetEntityMySelf();
			me.entityGO.GetComponent<CapsuleCollider>().height = 1.5f;
			var mesh = new GameObject("Body").AddComponent<MeshRenderer>();
			mesh.transform.parent = me.entityGO.transform;
			me.SetNameLabel("Maria");
			TextMesh label = me.entityGO.GetComponentInChildren<TextMesh>();
			Assert.Equal("Maria", label.text);
			// The label sits 0.2 above the 1.5 collider height.
			Assert.Equal(1.7f, label.transform.localPosition.y, 3);
			me.ShadowSetting();
			Assert.Equal(Vector3.zero, me.entityGO.transform.Find("blob(Clone)").localPosition);
			me.SetChat(new GUIStyle { fontSize = 20 }, "Hello");
			me.SetFocusEntity();
			game.Run("wait 0.1");
			Assert.Equal(-10.35f, mesh.material.GetFloat("_RimIntesity"));
			me.UnFocusEntity();
			Assert.Equal(1.12f, mesh.material.GetFloat("_ColorIntensity"));
			GameObject body = me.entityGO;
			me.Dispose();
			game.Run("wait 0.1");
			// Unity's destroyed-object equality makes the old reference compare equal to null
			// after the frame.
			Assert.True(body == null);
			Assert.Null(me.entityGO);
		}
	}
}
