/*
 * Battle-scene tests: each test opens a battle, either with Battle or with Menu prefs followed by
 * menu clicks, runs script lines of clicks, waits, keys, touches, tilts and sent messages, and
 * then checks the tank, HUD, enemies, money, loaded level and prefs file. The static shortcuts
 * read the manager and camera singletons on every use, so after a level reload they already return
 * the new scene's objects. Freeze fixes enemy positions so that aiming and hits can be predicted.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : Play
{
	/// <summary>
	/// These are read on every access and never cached, so after 再挑战 reloads the level they return
	/// the new scene's objects, which the restart test relies on.
	/// </summary>
	static Zhan_Chang_Guan_Li Manager => Zhan_Chang_Guan_Li.this_战场管理器;
	static She_Xian_Ji Hud => She_Xian_Ji.this_主摄像机;
	static Transform[] Enemies => Manager.trans_敌方坦克_sz;
	/// <summary>
	/// Counts live scene objects that carry a T, skipping prefabs; it is used to see how many
	/// shells or missiles are in flight.
	/// </summary>
	static int Count<T>() where T : Component => Engine.objects.Count(g => !g.prefab && g.GetComponent<T>() != null);

	// Enemies left inactive stand still and hold their fire, but stay on the enemy list.
	static void Freeze(params Vector3[] places)
	{
		// places needs at least one entry per enemy on the list, or places[i] throws.
		for (int i = 0; i < Enemies.Length; i++) {
			Enemies[i].gameObject.active = false;
			Enemies[i].position = places[i];
		}
	}

	[Fact]
	public void TheChosenTankStartsAtTheAnchorWithHudMissionThenKills()
	{
		Menu("非第一次=1", "选车卡开启1=1");
		Do("click 战车选择\nwait 0.1\nclick 车卡1\nwait 0.1\nclick 战场选择\nwait 0.1\nclick 进入关卡\nwait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(20, Tank.int_攻击力);
		Assert.Equal(Obj("摄像机锚点").transform.position, Tank.transform.position);
		// Split yields one more piece than there are matches, so two banner calls give three
		// pieces and a count of 2.
		Assert.Equal(2, Out.Split("ad: showBannerAd 1").Length - 1);
		Assert.Equal("Mission：Kill 10 enemy tanks.", Text("任务提示"));
		Assert.Equal(Tank.int_弹药数.ToString(), Text("弹药数"));
		Assert.Equal(Tank.int_空中支援数.ToString(), Text("支援数"));
		Vector3 fire = Hud.camera.WorldToViewportPoint(Hud.trans_开火根轴.position);
		Assert.Equal(0.95f, fire.x, 3);
		Assert.Equal(0.05f, fire.y, 3);
		Do("key w 1\nwait 1");
		Assert.True(Tank.transform.position.z > 5);
		Assert.True(Vector3.Distance(Obj("摄像机锚点").transform.position, Tank.transform.position) < 0.1f);
		Do("key d 1\nwait 0.5");
		Vector3 turned = Obj("摄像机锚点").transform.eulerAngles;
		Assert.Equal(45, turned.y, 0);
		Assert.Equal(0, turned.z, 2);
		Assert.False(Hud.text_歼敌数.gameObject.active);
		Do("wait 8");
		Assert.True(Hud.text_歼敌数.gameObject.active);
		Assert.False(Hud.text_任务提示.gameObject.active);
		Assert.Equal("Kills：0/10", Text("歼敌数"));
	}

	[Fact]
	public void KeysDriveAndTurnTheTankAndSlopesSlowIt()
	{
		Battle(1);
		Transform t = Tank.transform;
		Do("key w 1");
		// One second of w gives z = 6 to one decimal, and half a second of s brings it back to 3,
		// so reverse also covers 6 units a second.
		Assert.Equal(6, t.position.z, 1);
		Do("key s 0.5");
		Assert.Equal(3, t.position.z, 1);
		Do("key a 1");
		// One second of a yaws the tank to 315, that is -45; the check after d goes through
		// DeltaAngle so that a reading just under 360 still counts as 0.
		Assert.Equal(315, t.eulerAngles.y, 1);
		Do("key d 1");
		Assert.Equal(0, Mathf.DeltaAngle(0, t.eulerAngles.y), 1);
		// A pitch of 337.5 tilts the tank 22.5 degrees off level, and a second of w then covers 3
		// units instead of 6.
		t.eulerAngles = new Vector3(337.5f, 0, 0);
		Vector3 before = t.position;
		Do("key w 1");
		Assert.Equal(3, Vector3.Distance(before, t.position), 1);
	}

	[Fact]
	public void TheWallStopsTheTankButTheRampTaggedCanMoveDoesNot()
	{
		Battle(1);
		Transform t = Tank.transform;
		// Facing 270, the tank drives toward -x and the wall holds it at x = -15; moved to z = 40,
		// the same drive carries it past x = -20.
		t.eulerAngles = new Vector3(0, 270, 0);
		Do("key w 4");
		Assert.Equal(-15, t.position.x, 0);
		t.position = new Vector3(-15, 1, 40);
		Do("key w 2");
		Assert.True(t.position.x < -20);
	}

	[Fact]
	public void TheDialDrivesInEightDirectionsOnAndroidAndTiltWithGravityOn()
	{
		Battle(1);
		// Both enemies are parked far behind and frozen so they cannot disturb the dial checks.
		Freeze(new Vector3(0, 1, -100), new Vector3(0, 1, -120));
		Do("android");
		Transform t = Tank.transform;
		// Around the dial's centre (120, 120): the way the tank goes and turns, or nothing near the
		// centre and off the dial.
		foreach (var (x, y, go, turn) in new[] { (120, 180, 1, 0), (170, 170, 1, 1), (180, 120, 0, 1), (170, 70, -1, 1), (120, 60, -1, 0),
			(70, 70, -1, -1), (60, 120, 0, -1), (70, 170, 1, -1), (125, 125, 0, 0), (400, 300, 0, 0) }) {
			t.position = new Vector3(0, 1, 0);
			t.eulerAngles = Vector3.zero;
			Do($"touch {x} {y} 0.5");
			// Rounding to three decimals first makes drift below 0.0005 count as no movement; for
			// example (170, 170), up and right of the centre, must both advance and turn right.
			Assert.Equal(go, Math.Sign(Math.Round(t.position.z, 3)));
			Assert.Equal(turn, Math.Sign(Math.Round(Mathf.DeltaAngle(0, t.eulerAngles.y), 3)));
		}
		Do("touch 120 180 0.5");
		// 1.3 is the pitch while driving forward on the dial; after the tilt drive it must be 0.9
		// to two decimals.
		Assert.Equal(1.3f, Tank.audio.pitch);
		Quan_Ju.bool_重力开启 = true;
		t.position = new Vector3(0, 1, 0);
		// With gravity on, an acceleration of (0, 0.5, -0.8) alone must move the tank forward and
		// turn it left by more than 10 degrees within a second.
		Do("tilt 0 0.5 -0.8\nwait 1");
		Assert.True(t.position.z > 1);
		Assert.True(Mathf.DeltaAngle(0, t.eulerAngles.y) < -10);
		Assert.Equal(0.9f, Tank.audio.pitch, 2);
	}

	[Fact]
	public void TheAnchorLocksOnTheNearestEnemyInFrontAndTheAimFollows()
	{
		Battle(1);
		Transform sign = Obj("标牌").transform, cam = She_Xiang_Ji.tran_主摄像机;
		Assert.True(Vector3.Angle(sign.forward, cam.position - sign.position) < 1);
		// The enemy at (15, 1, 25) is in front and the one at (0, 1, -20) is behind, so the anchor
		// must take the first.
		Freeze(new Vector3(15, 1, 25), new Vector3(0, 1, -20));
		Do("wait 1");
		Assert.Equal(Enemies[0].position, Tank.trans_攻击锚点.position);
		Assert.Equal(211, Tank.trans_炮塔.localEulerAngles.y, 0);
		Do("show 我方坦克/炮塔");
		Assert.Contains("我方坦克/炮塔 active=True position=" + Tank.trans_炮塔.position + " euler=" + Tank.trans_炮塔.eulerAngles, Out);
		Assert.True(Obj("准星").transform.position.x > 0.5f);
		Assert.Equal(new Vector3(Tank.transform.position.x, -25, Tank.transform.position.z), Obj("小地图摄像机").transform.position);
		Enemies[1].position = new Vector3(-5, 1, 20);
		Do("wait 0.1");
		Assert.Equal(Enemies[1].position, Tank.trans_攻击锚点.position);
		// With both enemies at z = 61 neither is taken, and the anchor falls back to 60 units
		// straight ahead in the tank's space.
		Enemies[0].position = Enemies[1].position = new Vector3(0, 1, 61);
		Do("wait 0.1");
		Assert.Equal(new Vector3(0, 0, 60), Tank.trans_攻击锚点.localPosition);
	}

	[Fact]
	public void FireNeedsALoadAndAmmoAndTheShellHitsATankOrExplodes()
	{
		Battle(1);
		// A click half a second in fires nothing and keeps 10 shells; after 2.1 seconds a click
		// spends one and the load value drops near 0.
		Do("wait 0.5\nclick 开火");
		Assert.Equal(10, Tank.int_弹药数);
		Do("wait 1.6\nclick 开火");
		Assert.Equal(9, Tank.int_弹药数);
		Assert.Equal("9", Text("弹药数"));
		Assert.True(Tank.float_装弹值 < 0.1f);
		Assert.Equal(1, Count<Pao_Dan>());
		Do("wait 0.1");
		Assert.True(Hud.trans_开火指示条.renderer.material.mainTextureOffset.y < 0.1f);
		Do("wait 0.5");
		Assert.Equal(50, Enemies[0].GetComponent<DF_Tan_Ke>().int_HP);
		Assert.NotNull(Obj("穿甲爆炸(Clone)"));
		// Turned to 270, the shell meets no tank and leaves the plain 爆炸 effect instead of 穿甲爆炸.
		Tank.transform.eulerAngles = new Vector3(0, 270, 0);
		Do("wait 2\nclick 开火\nwait 0.5");
		Assert.NotNull(Obj("爆炸(Clone)"));
		Tank.int_弹药数 = 0;
		Do("wait 2\nclick 开火\nwait 0.1");
		Assert.Equal(0, Tank.int_弹药数);
		Assert.Equal(0, Count<Pao_Dan>());
	}

	[Fact]
	public void EnemiesPatrolAttackAndOnDeathLeaveAFadingWreckAndRespawn()
	{
		Battle(1);
		var enemy = Enemies[0].GetComponent<DF_Tan_Ke>();
		Vector3 start = enemy.transform.position;
		float hp = Tank.float_HP;
		Do("wait 8");
		Assert.True(Vector3.Distance(start, enemy.transform.position) > 5);
		Assert.True(Tank.float_HP < hp);
		int money = Quan_Ju.Money;
		// 10000 damage exceeds any HP here: the kill pays AddMoney, counts 1 of 10, and respawns
		// the enemy at a respawn anchor with 60 HP.
		Do("send 敌方坦克 Bg_被攻击 10000");
		Assert.Equal(money + enemy.AddMoney, Quan_Ju.Money);
		Assert.Equal("Kills：1/10", Text("歼敌数"));
		Assert.Contains(enemy.transform.position, Manager.trans_敌方复活锚点_sz.Select(a => a.position));
		Assert.Equal(60, enemy.int_HP);
		// The wreck's colliders must all be off by 3.5 seconds, and the wreck itself gone by 4.5.
		Do("wait 3.5");
		Assert.DoesNotContain(Obj("坦克废墟(Clone)").transform.GetComponentsInChildren<Collider>(), c => c.enabled);
		Do("wait 1");
		Assert.Null(Obj("坦克废墟(Clone)"));
	}

	[Fact]
	public void TheMechaAimsFiresAndItsDeathWinsTheMission()
	{
		Battle(5);
		var mecha = Engine.objects.Select(g => g.GetComponent<DF_Da_Tan_Ke>()).First(d => d != null);
		float hp = Tank.float_HP;
		Do("wait 8");
		foreach (Transform b in mecha.trans_炮管_sz) Assert.True(Vector3.Angle(b.forward, Tank.transform.position - b.position) < 2);
		Assert.True(Tank.float_HP < hp);
		int money = Quan_Ju.Money;
		Do("send 敌方坦克 Bg_被攻击 10000\nwait 0.1");
		Assert.True(mecha == null);
		Assert.NotNull(Obj("坦克废墟(Clone)"));
		Assert.True(Quan_Ju.Money >= money + 750 + 500);
		Assert.True(Hud.game_胜利面板.active);
	}

	[Fact]
	public void HitsGrowTheHpBarAndDeathOpensTheLosePanelAfterThreeSeconds()
	{
		Battle(1);
		Do("send 我方坦克 Bg_被攻击 150\nwait 0.1");
		Assert.Equal(5.5f, Hud.trans_扣血指示条.localScale.x, 1);
		Do("send 我方坦克 Bg_被攻击 1000\nwait 2.8");
		Assert.False(Tank.gameObject.active);
		Assert.True(Obj("坦克废墟(Clone)").GetComponent<Fei_Xu>().bool_不灭);
		Assert.False(Hud.game_失败面板.active);
		Do("wait 0.3");
		Assert.True(Hud.game_失败面板.active);
		Tank.int_弹药数 = 0;
		Do("send 我方坦克 Fh_复活\nwait 0.6\nsend 我方坦克 Hd_获得奖励");
		Assert.True(Tank.gameObject.active);
		Assert.Equal(15, Tank.int_弹药数);
		Assert.Null(Obj("坦克废墟(Clone)"));
		Do("key escape\nwait 0.1");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void AirSupportChargesThenSendsThreeWavesThatHitNearTheAnchor()
	{
		Battle(1);
		// Charge bars fill at one a second: 5 of the 10 after five seconds, all 10 after ten.
		Do("wait 5\nclick 空中支援\nwait 0.1");
		Assert.Equal(1, Tank.int_空中支援数);
		Assert.False(Kong_Zhong_Zhi_Yuan.zhiyuan);
		Assert.Equal(5, Hud.trans_轰炸指示条.Count(b => b.active));
		Do("wait 5");
		Assert.Equal(10, Hud.trans_轰炸指示条.Count(b => b.active));
		Freeze(new Vector3(0, 1, 30), new Vector3(0, 1, -100));
		var enemy = Enemies[0].GetComponent<DF_Tan_Ke>();
		// High HP keeps the target alive so that every strike's damage adds up; the nine missiles
		// at 1.65 s are three waves of three, and the total damage must be a multiple of 10.
		enemy.int_HP = 1000;
		Do("click 空中支援\nwait 1.65");
		Assert.Equal(0, Tank.int_空中支援数);
		Assert.Equal(9, Count<Dao_Dan>());
		Assert.InRange(Kong_Zhong_Zhi_Yuan.zhuangdanzhi, 0, 0.2f);
		Do("wait 3");
		Assert.Equal(0, Count<Dao_Dan>());
		Assert.True(enemy.int_HP < 1000);
		Assert.Equal(0, (1000 - enemy.int_HP) % 10);
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartLeaveOrQuit()
	{
		Battle(1);
		// Pausing sets timeScale to 0 and shows an interstitial ad; escape closes the panel and
		// restores 1.
		Do("click 打开暂停面板\nwait 0.1");
		Assert.True(Hud.game_暂停面板.active);
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("ad: showInterstitialAd gamepause", Out);
		Do("key escape\nwait 0.1");
		Assert.False(Hud.game_暂停面板.active);
		Assert.Equal(1, Time.timeScale);
		Do("key escape\nwait 0.1\nclick 进入游戏中\nwait 0.1");
		Assert.Equal(1, Time.timeScale);
		Do("away\nwait 0.1");
		Assert.True(Hud.game_切出式暂停面板.active);
		Assert.Equal(0, Time.timeScale);
		Do("key escape\nwait 0.1");
		Assert.Equal(1, Time.timeScale);
		Do("key escape\nwait 0.1\nclick 激活面板\nwait 0.1");
		Assert.True(Hud.game_激活面板.active);
		var manager = Manager;
		Do("click 进入游戏中\nwait 0.1\nkey escape\nwait 0.1\nclick 再挑战\nwait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotSame(manager, Manager);
		Assert.Equal(1, Time.timeScale);
		Do("key escape\nwait 0.1\nclick 返回主菜单\nwait 0.1");
		Assert.Equal(6, Application.loadedLevel);
		Battle(1);
		Do("away\nwait 0.1\nclick 退出游戏\nwait 0.1");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void WinningPaysUnlocksTheNextLevelAndMovesOn()
	{
		Battle(1);
		int money = Quan_Ju.Money;
		// Setting int_敌人残量 to 1 makes this kill the last one, so it wins: +100 plus the enemy's
		// AddMoney, with every enemy deactivated.
		Do("set 战场管理器 int_敌人残量 1\nsend 敌方坦克 Bg_被攻击 10000\nwait 0.1");
		Assert.True(Hud.game_胜利面板.active);
		Assert.Equal("+100", Text("金钱奖励"));
		Assert.Equal(money + 100 + Enemies[0].GetComponent<DF_Tan_Ke>().AddMoney, Quan_Ju.Money);
		Assert.DoesNotContain(Enemies, e => e.gameObject.active);
		// The stub's PlayerPrefs writes its file on every SetInt, so the unlock is already on
		// disk.
		Assert.Contains("关卡开启1=1", File.ReadAllLines(prefs));
		Do("away\nwait 0.1\nback\nwait 0.1");
		Assert.True(Hud.game_胜利面板.active);
		Do("click 确定胜利\nwait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Battle(5);
		Do("send 敌方坦克 Bg_被攻击 10000\nwait 0.1");
		Assert.True(Hud.game_胜利面板.active);
		// Winning level 5 unlocks nothing past the second of the five entries.
		Assert.Equal(new[] { true, true, false, false, false }, Quan_Ju.bool_关卡开启_sz);
		Do("key escape\nwait 0.1");
		Assert.Equal(6, Application.loadedLevel);
	}

	[Fact]
	public void TheShopRefillsWhenPaidAndChangesNothingShortOfMoney()
	{
		// With 40 money, the shell price of 50 is out of reach and the buy changes neither ammo
		// nor money; at 60 it buys 10 shells and leaves 10.
		Battle(1, "Money=40");
		Tank.int_弹药数 = 0;
		Do("wait 0.1");
		Assert.True(Hud.购买炮弹按钮.active);
		Assert.False(Hud.购买支援按钮.active);
		Assert.Equal("50", Text("炮弹价格"));
		Assert.Equal("200", Text("支援价格"));
		Do("click 购买炮弹\nwait 0.1");
		Assert.Equal(0, Tank.int_弹药数);
		Assert.Equal(40, Quan_Ju.Money);
		Quan_Ju.Money = 60;
		Do("click 购买炮弹\nwait 0.1");
		Assert.Equal(10, Tank.int_弹药数);
		Assert.Equal("10", Text("弹药数"));
		Assert.Equal(10, Quan_Ju.Money);
		Assert.False(Hud.购买炮弹按钮.active);
		Tank.int_空中支援数 = 0;
		Quan_Ju.Money = 200;
		Do("wait 0.1\nclick 购买支援\nwait 0.1");
		Assert.Equal(1, Tank.int_空中支援数);
		Assert.Equal(0, Quan_Ju.Money);
	}
}
