/*
 * Exercises single NGUI-based components on their own: each test starts from GameRun.Empty, builds
 * objects with "add <path> <component>" commands and advances time with "wait" before reading
 * component fields. Objects can also be built in code, as the sprite animation test does, leaving
 * them inactive while they are configured. One test changes the screen size and restores it in a
 * finally block so later tests see 1280x720 again.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	[Collection("game")]
	public class NguiComponentTests
	{
		[Fact]
		public void RouletteLightsStepOneSlotASecondWhileIdle()
		{
			var game = GameRun.Empty();
			// The short wait lets the component set itself up before its lights are read.
			game.Run("add Roulette NGRouletteLight", "wait 0.1");
			var lights = GameObject.Find("Roulette").GetComponent<NGRouletteLight>().transLight;
			Assert.All(lights, l => Assert.False(l.enabled));
			// After about 1.2 s idle, the lit slot has stepped from 0 to 1 and slot 0's alpha
			// value reads 0.
			game.Run("wait 1.2");
			Assert.True(lights[1].enabled);
			Assert.Equal(0f, lights[0].value);
			// Run returns the output of its commands, here the dump from "show".
			string shown = game.Run("wait 1", "show Roulette");
			Assert.True(lights[2].enabled);
			Assert.False(lights[1].enabled);
			Assert.Contains("transLight2 [TweenAlpha value=", shown);
		}

		[Fact]
		public void RouletteLightsFollowTheWheelAndWrapTwelveToTheFirst()
		{
			var game = GameRun.Empty();
			game.Run("add Roulette NGRouletteLight", "wait 0.1");
			var roulette = GameObject.Find("Roulette").GetComponent<NGRouletteLight>();
			// SetPosition(5) lights slot 5 with a 3-second tween.
			roulette.SetPosition(5);
			Assert.True(roulette.transLight[5].enabled);
			Assert.Equal(3f, roulette.transLight[5].duration);
			// There are twelve slots, so position 12 wraps to slot 0 and slot 5 goes out.
			roulette.SetPosition(12);
			Assert.False(roulette.transLight[5].enabled);
			Assert.True(roulette.transLight[0].enabled);
		}

		[Fact]
		public void ButtonDelegatesPassTheirObjectOrNumberOnTheChosenTrigger()
		{
			var game = GameRun.Empty();
			game.Run("add Button UIButtonDelegate", "add Count UIButtonDelegateInt");
			var got = new List<string>();
			var button = GameObject.Find("Button").GetComponent<UIButtonDelegate>();
			button.SetInputDelegate(go => got.Add(go.name));
			var count = GameObject.Find("Count").GetComponent<UIButtonDelegateInt>();
			// The int delegate passes the number given here, 7, to every handler; AddInputDelegate
			// adds a second handler after the first.
			count.SetInputDelegate(n => got.Add("n" + n), 7);
			count.AddInputDelegate(n => got.Add("m" + n));
			game.Run("click Button", "click Count");
			// A single click fires each delegate once, in the order the handlers were added.
			Assert.Equal(new[] { "Button", "n7", "m7" }, got);
			// On the double-click trigger a single click fires nothing, so the count stays 3.
			button.trigger = UIButtonDelegate.Trigger.OnDoubleClick;
			game.Run("click Button");
			Assert.Equal(3, got.Count);
		}

		[Fact]
		public void ColorTweenReachesItsColourAndALightGoesOutAtBlack()
		{
			var game = GameRun.Empty();
			game.Run("add Lamp Light", "add Lamp/Label UILabel");
			var lamp = GameObject.Find("Lamp");
			// The 0.7 s wait outlasts the 0.5 s tween, so the end state is read.
			TweenColorEx tween = TweenColorEx.Begin(lamp, 0.5f, Color.black);
			game.Run("wait 0.7");
			Assert.Equal(Color.black, lamp.GetComponentInChildren<UILabel>().color);
			// Reaching black also switches the Light off, and the tween disables itself when done.
			Assert.False(lamp.GetComponent<Light>().enabled);
			Assert.False(tween.enabled);
		}

		[Fact]
		public void SpriteStretchScalesWithTheScreenShape()
		{
			var game = GameRun.Empty();
			Screen.width = 2560; Screen.height = 1080;
			try
			{
				game.Run("add Back UISprite", "add Back SpriteStretch", "wait 0.1");
				// The expected 1.333 traces as (2560/1080 = 2.370) / (1280/720 = 1.778); the last
				// argument compares to 2 decimal places.
				Assert.Equal(1.333f, GameObject.Find("Back").transform.localScale.x, 2);
			}
			finally { Screen.width = 1280; Screen.height = 720; }
		}

		[Fact]
		public void RenderQueueOfThePanelIsCopiedToItsMarkedRenderers()
		{
			var game = GameRun.Empty();
			game.Run("add Effect NGRenderQ", "add Effect/Panel_RenderQ UIPanel", "add Effect/Panel_RenderQ/Icon UISprite", "add Effect/Panel_RenderQ/RenderQData/Mesh MeshRenderer");
			// The panel's starting render queue of 3100 must be copied to the mesh under
			// RenderQData after a short wait.
			GameObject.Find("Effect/Panel_RenderQ").GetComponent<UIPanel>().startingRenderQueue = 3100;
			game.Run("wait 0.2");
			Assert.Equal(3100, GameObject.Find("Effect/Panel_RenderQ/RenderQData/Mesh").GetComponent<Renderer>().material.renderQueue);
		}

		[Fact]
		public void SpriteAnimationGroupPlaysOneByPrefixAndStopsTheLast()
		{
			var game = GameRun.Empty();
			game.Run("add Atlas UIAtlas");
			var atlas = GameObject.Find("Atlas").GetComponent<UIAtlas>();
			foreach (string name in new[] { "jump1", "jump2", "run1", "run2", "run3" })
				atlas.spriteList.Add(new UISpriteData { name = name });
			var fx = new GameObject("Fx");
			// The object is kept inactive until its atlas and animation list are set, so
			// activation sees the full setup.
			fx.SetActive(false);
			var sprite = fx.AddComponent<UISprite>();
			sprite.atlas = atlas;
			var group = fx.AddComponent<UISpriteAniControler>();
			group.animation = new[] {
				new _sprAniInfo { mPrefix = "run", mFPS = 10, mLoop = true },
				new _sprAniInfo { mPrefix = "jump", mFPS = 10 },
				new _sprAniInfo { mPrefix = "run", mFPS = 1 } };
			fx.SetActive(true);
			// Three entries give two animation components, because the two "run" entries share one
			// prefix.
			Assert.Equal(2, fx.GetComponents<UISpriteAnimationEx>().Length);
			game.Run("wait 0.3");
			UISpriteAnimationEx run = group.Play("run");
			// Play returns the "run" animation with the first entry's 10 FPS, not the second's 1
			// FPS.
			Assert.Equal(10, run.framesPerSecond);
			Assert.Equal("run1", sprite.spriteName);
			game.Run("wait 0.15");
			// At 10 FPS a frame lasts 0.1 s, so 0.15 s moves run1 to run2.
			Assert.Equal("run2", sprite.spriteName);
			// An unknown prefix returns null and leaves the current animation playing.
			Assert.Null(group.Play("swim"));
			Assert.True(run.isPlaying);
			UISpriteAnimationEx jump = group.Play("jump");
			Assert.False(run.isPlaying);
			Assert.Equal("jump1", sprite.spriteName);
			// "jump" does not loop, so its two frames at 10 FPS finish within 0.5 s.
			game.Run("wait 0.5");
			Assert.False(jump.isPlaying);
			group.Stop();
			// After Stop, Play hands back the same "run" instance.
			Assert.Same(run, group.Play("run"));
		}

		[Fact]
		public void ReusedRowReportsItsIndexOnlyWhileOutsideTheGridRange()
		{
			var game = GameRun.Empty();
			game.Run("add List UIPanel", "add List/Grid UIGridReuse", "add List/Grid/Row UIDragScrollViewReuse", "wait 0.1");
			var grid = GameObject.Find("List/Grid").GetComponent<UIGridReuse>();
			// With a minimum row count of 0, every row is subject to the range check.
			grid.nMinRowCount = 0;
			grid.arrangement = UIGrid.Arrangement.Vertical;
			var row = grid.transform.Find("Row").GetComponent<UIDragScrollViewReuse>();
			// The grid deactivates its template row during setup.
			Assert.False(row.gameObject.activeSelf);
			var outside = new List<int>();
			row.gridReuse = grid;
			row.onOutsideToGrid = idx => outside.Add(idx);
			// Inside(4) gives the row index 4, which is the index reported when it goes out of
			// range.
			row.Inside(4);
			// At x = 900 the row is in range for a vertical grid but out of range once the grid is
			// horizontal.
			row.transform.localPosition = new Vector3(900f, 100f, 0f);
			row.gameObject.SetActive(true);
			game.Run("wait 0.1");
			Assert.Empty(outside);
			grid.arrangement = UIGrid.Arrangement.Horizontal;
			game.Run("wait 0.1");
			Assert.Contains(4, outside);
			outside.Clear();
			// alwaysOn stops the row from reporting even while out of range.
			row.alwaysOn = true;
			game.Run("wait 0.1");
			Assert.Empty(outside);
			row.Init();
			// Once the minimum row count covers every child, the row does not report either.
			grid.nMinRowCount = grid.transform.childCount;
			game.Run("wait 0.1");
			Assert.Empty(outside);
			Assert.True(row.CheckValidItem(9));
		}

		[Fact]
		public void LoadingScreenShowsOneOfItsTwoPictures()
		{
			var game = GameRun.Empty();
			// The load is started first, and the short wait lets it run before the second picture
			// is chosen.
			UIKFLoading.Inst.StartCoroutineTextureLoading();
			game.Run("wait 0.1");
			UIKFLoading.Inst.LoadingImg2(true);
			Assert.NotNull(GameObject.Find("__Loading/UILoading1").GetComponent<UITexture>().mainTexture);
		}
	}
}
