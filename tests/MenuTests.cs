/*
 * Drives the game through its splash and menu scenes with Play's scripted commands ("wait",
 * "click", "key", "show", "set"). It then checks the statics in Quan_Ju, scene objects, the save
 * file and the printed ad-service lines. Each test starts a fresh Game on its own save file,
 * seeded with key=value lines when given. Menu waits 1.2 seconds, past the splash. Statics outlive
 * a test, so some tests reset them, such as AlreadyInGame through reflection or
 * Adunion4Unity.Coins in a finally block.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Being expression-bodied, M reads the static menu-manager instance on each access, so it
	/// follows whichever instance the latest Start produced.
	/// </summary>
	static ZJM_Guan_Li_Qi M => ZJM_Guan_Li_Qi.this_主界面管理器;

	[Fact]
	public void SplashLoadsTheSaveAnimatesAndOpensTheMenuWithOneStartAdARun()
	{
		// AlreadyInGame is a non-public static that outlives earlier tests, so it is set back to
		// false through reflection before the splash runs.
		typeof(ZJM_She_Xian_Ji).GetField("AlreadyInGame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		Start("Money=77");
		Assert.Equal(77, Quan_Ju.Money);
		Do("wait 0.5");
		Assert.Equal("Loading..", Text("加载提示"));
		Assert.Equal(0, Application.loadedLevel);
		Do("wait 0.6");
		Assert.Equal(6, Application.loadedLevel);
		// Out keeps everything printed since the test began, so the Single check spans both starts
		// and shows the gamestart interstitial printed once, not once per Start.
		Start();
		Do("wait 1.1");
		Assert.Single(Regex.Matches(Out, "ad: showInterstitialAd gamestart"));
	}

	[Fact]
	public void SoundChoiceSetsTheFlagAndLoadsTheMenu()
	{
		Start();
		Do("wait 0.1\nclick 声音关\nwait 0.1");
		Assert.False(Quan_Ju.bool_声音开启);
		Assert.Equal(6, Application.loadedLevel);
		Start();
		// Start always turns sound on, so the flag is cleared first to prove that the 声音开 click
		// sets it.
		Quan_Ju.bool_声音开启 = false;
		Do("wait 0.1\nclick 声音开");
		Assert.True(Quan_Ju.bool_声音开启);
	}

	[Fact]
	public void ButtonsSwitchPanelsAndEscapeGoesBackOneLevel()
	{
		Menu();
		Assert.Contains("ad: showBannerAd 1", Out);
		Do("click 设置\nwait 0.1");
		Assert.True(M.game_设置面板.active);
		Assert.False(M.game_主选单.active);
		Do("key escape\nwait 0.1");
		Assert.True(M.game_主选单.active);
		Assert.False(M.game_设置面板.active);
		// Escape from 战场选择 returns to 战车选择, not to the main menu.
		Do("click 战车选择\nwait 0.1\nclick 战场选择\nwait 0.1\nkey escape\nwait 0.1");
		Assert.True(M.game_战车选择界面.active);
		Assert.False(M.game_战场选择界面.active);
		// Two escapes go from tank select to the main menu, then open the exit confirmation on top
		// of it.
		Do("key escape\nwait 0.1\nkey escape\nwait 0.1");
		Assert.True(M.game_退出游戏确认面板.active);
		Assert.True(M.game_主选单.active);
		Assert.Contains("ad: showInterstitialAd gameexit", Out);
		Do("click 关于\nwait 0.1\nclick 更多游戏\nwait 0.1");
		Assert.Contains("ad: showInterstitialAd gamescore", Out);
		Assert.Contains("ad: linkTo moregame", Out);
	}

	[Fact]
	public void QuitSavesAndQuits()
	{
		Menu();
		Quan_Ju.Money = 5;
		Do("click 确定退出游戏\nwait 0.1\nclick 退出游戏\nwait 0.1");
		Assert.True(Engine.quit);
		// Quitting writes the money to the save file.
		Assert.Contains("Money=5", File.ReadAllLines(prefs));
	}

	[Fact]
	public void SettingsFlipTheirFlagsAndTheTicksFollow()
	{
		Menu();
		Do("click 设置\nwait 0.1");
		// Start sets sound on and gravity off, so the ticks begin in that state.
		GameObject sound = Get<Gou_Xuan_Qi>("声音勾选").game_对勾, gravity = Get<Gou_Xuan_Qi>("重力勾选").game_对勾;
		Assert.True(sound.active);
		Assert.False(gravity.active);
		Do("click 声音勾选\nwait 0.1\nclick 重力勾选\nwait 0.1");
		Assert.False(Quan_Ju.bool_声音开启);
		Assert.True(Quan_Ju.bool_重力开启);
		Assert.False(sound.active);
		Assert.True(gravity.active);
	}

	[Fact]
	public void VolumeFollowsTheSoundFlag()
	{
		Menu();
		var audio = Get<AudioSource>("Main Camera");
		Do("click 设置\nwait 0.1\nclick 声音勾选\nwait 0.2");
		Assert.Equal(0, audio.volume);
		Do("click 声音勾选\nwait 0.2");
		Assert.Equal(1, audio.volume);
	}

	[Fact]
	public void WithSoundOffTheBattleIsSilencedOnceAtStart()
	{
		// With 非第一次=1 the tutorial is skipped and 进入关卡 loads the battle directly.
		Start("非第一次=1");
		Do("wait 0.1\nclick 声音关\nwait 0.1\nclick 战车选择\nwait 0.1\nclick 战场选择\nwait 0.1\nclick 进入关卡\nwait 0.1");
		Assert.Equal(0, Zhan_Chang_Guan_Li.this_战场管理器.audio_界面音效.volume);
		Assert.Equal(0, Tank.audio.volume);
		// Turning sound back on mid-battle leaves the tank's volume at 0.
		Quan_Ju.bool_声音开启 = true;
		Do("wait 0.3");
		Assert.Equal(0, Tank.audio.volume);
	}

	[Fact]
	public void ACardSelectsItsTankAndAPurchaseShortOfMoneyOpensTheHint()
	{
		Menu();
		Do("click 战车选择\nwait 0.2\nclick 车卡2\nwait 0.2\nclick 确定购买\nwait 0.2");
		var x = Xuan_Che_Jie_Mian.this_选车界面;
		Xuan_Che_Ka card = x.xck_选车卡_sz[2];
		// Card index 2 maps to T_03, and its price 4000 exceeds the empty purchase balance, so the
		// hint opens.
		Assert.Equal(ENUM_所选坦克.T_03, Quan_Ju.enum_所选坦克);
		Assert.Same(x.texture_高亮选车卡[2], card.renderer.material.mainTexture);
		Assert.Same(x.texture_灰色选车卡[0], x.xck_选车卡_sz[0].renderer.material.mainTexture);
		Do("show 车卡2");
		Assert.Contains("Renderer texture=高亮选车卡2 ", Out);
		Assert.True(Obj("坦克模型2").active);
		Assert.False(Obj("坦克模型0").active);
		foreach (var stars in new[] { x.trans_杀伤星_sz, x.trans_装甲星_sz, x.trans_速度星_sz, x.trans_操控星_sz, x.trans_载弹星_sz })
			Assert.Equal(3, stars.Count(t => t.gameObject.active));
		Assert.Equal("4000", Text("价格"));
		Assert.Equal("0", Text("金钱"));
		Assert.True(card.game_锁.active);
		Assert.True(x.game_购买战车按钮.active);
		Assert.False(x.game_进入战场按钮.active);
		Assert.False(card.bool_可用);
		Assert.True(Obj("提示窗口").active);
		Do("click 关闭提示\nwait 0.1");
		Assert.False(Obj("提示窗口").active);
	}

	[Fact]
	public void BuyingATankUnlocksItTakesThePriceAndSurvivesARestart()
	{
		Menu("Money=5000");
		Do("click 战车选择\nwait 0.1\nclick 车卡1\nwait 0.1\nclick 确定购买\nwait 0.1");
		var x = Xuan_Che_Jie_Mian.this_选车界面;
		Assert.Equal(4000, Quan_Ju.Money);
		Assert.False(x.xck_选车卡_sz[1].game_锁.active);
		Assert.True(x.game_进入战场按钮.active);
		Assert.False(Obj("提示窗口").active);
		// Menu with no arguments leaves the file as the purchase saved it (5000 − 1000 = 4000).
		Menu();
		Assert.Equal(4000, Quan_Ju.Money);
		Assert.True(Quan_Ju.bool_选车卡开启_sz[1]);
	}

	[Fact]
	public void AnUnlockedMarkerSelectsItsLevelAndALockedOneIsIgnored()
	{
		Menu("关卡开启1=1");
		Do("click 战车选择\nwait 0.1\nclick 战场选择\nwait 0.1");
		var v = Get<Xuan_Guan_Jie_Mian>("战场选择界面");
		Assert.Same(v.texture_高亮关卡, v.game_关卡地点_sz[1].renderer.material.mainTexture);
		Assert.Same(v.texture_灰色关卡, v.game_关卡地点_sz[2].renderer.material.mainTexture);
		// Marker 3 is locked, so its click leaves the chosen ID at 1.
		Do("click 关卡地点1\nwait 0.1\nclick 关卡地点3\nwait 0.1");
		Assert.Equal(1, Quan_Ju.int_所选关卡ID);
		Assert.True(v.game_关卡图_sz[1].active);
		Assert.False(v.game_关卡图_sz[0].active);
		Assert.False(v.game_关卡图_sz[3].active);
		Assert.Equal(v.game_关卡地点_sz[1].transform.position.x, v.tran_箭头.position.x, 3);
		// Thirty samples 0.034 s apart cover about one second of the arrow bobbing between roughly
		// 0.069 and 0.091.
		var heights = Enumerable.Range(0, 30).Select(i => { Do("wait 0.034"); return v.tran_箭头.localPosition.y; }).ToList();
		Assert.InRange(heights.Min(), 0.066f, 0.072f);
		Assert.InRange(heights.Max(), 0.088f, 0.094f);
	}

	[Fact]
	public void EnteringShowsTheTutorialTheFirstTimeThenLoadsTheLevel()
	{
		Menu();
		Do("click 战车选择\nwait 0.1\nclick 战场选择\nwait 0.1\nclick 进入关卡\nwait 0.1");
		Assert.True(M.game_游戏教学.active);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Contains("非第一次=1", File.ReadAllLines(prefs));
		// The second click loads scene 1 for level ID 0, and ID 2 below loads scene 3: the scene
		// is the ID plus one.
		Do("click 进入关卡\nwait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Menu("非第一次=1", "关卡开启2=1");
		Do("click 战车选择\nwait 0.1\nclick 战场选择\nwait 0.1\nclick 关卡地点2\nwait 0.1\nclick 进入关卡\nwait 0.1");
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void TheGiftAddsTheGrantedCoinsAndNothingForANonNumber()
	{
		Menu();
		try {
			Adunion4Unity.Coins = "250";
			Do("click 礼包\nwait 0.1");
			Assert.Equal(250, Quan_Ju.Money);
			Assert.Contains("ad: linkTo gaincoins", Out);
			Adunion4Unity.Coins = "no coins";
			Do("click 礼包\nwait 0.1\nclick 设置\nwait 0.1");
			Assert.Equal(250, Quan_Ju.Money);
			Assert.True(M.game_设置面板.active);
		} finally {
			// Coins is static, so it is restored for later tests even if an assertion fails.
			Adunion4Unity.Coins = "0";
		}
		// A restart keeps 250, showing the gift was saved.
		Menu();
		Assert.Equal(250, Quan_Ju.Money);
	}

	[Fact]
	public void TheMenuFitsTheScreen()
	{
		Menu();
		Assert.Equal(60, Get<Camera>("Main Camera").fieldOfView);
		Screen.width = 1024;
		Screen.height = 768;
		Do("wait 0.1");
		Assert.Equal(73, Get<Camera>("Main Camera").fieldOfView);
		Vector3 scale = Obj("背景").transform.localScale;
		// At 1024×768 the background scales to 89 × 1024 / 854 ≈ 106.72 by 50 × 768 / 480 = 80.
		Assert.Equal(89 * 1024 / 854f, scale.x, 3);
		Assert.Equal(50 * 768 / 480f, scale.y, 3);
	}

	[Fact]
	public void DebugMirrorsTheStateAndSetsTheLevelUnlocks()
	{
		Menu("选车卡开启3=1");
		var q = Get<QJdebug>("QJdebug");
		Assert.Equal(new[] { true, false, false, true, false }, q.TankOpen);
		// SetGuanQia acts as a one-shot trigger: within a frame the SetGuan array is copied into
		// the unlocks and the trigger is cleared.
		Do("set QJdebug SetGuan true,true,true,false,false\nset QJdebug SetGuanQia true\nwait 0.1");
		Assert.Equal(new[] { true, true, true, false, false }, Quan_Ju.bool_关卡开启_sz);
		Assert.False(q.SetGuanQia);
	}
}
