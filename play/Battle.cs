/*
 * Builds a battle scene for levels 1 to 5 from plain objects and the game's scripts. Static
 * scenery comes first. Then come the shared templates (shell, two explosions, muzzle flash, tank
 * wreck), which Prefab flags so the engine never updates them and which every tank receives by
 * reference; level 5 adds the mecha before the battle manager. A camera anchor then gets five
 * player tank templates, the camera with its HUD and the air-support point, and last come the
 * minimap camera and two enemy tanks. Each template must be complete, children included, before
 * Prefab flags it.
 */
using System.Linq;
using UnityEngine;
using static ENUM_战场进程;

public static partial class Scenes
{
	// Scenes 1 to 4 ask for 10 kills a level (mission 0), scene 5 for the special mecha (mission 1).
	static void Battle(int level)
	{
		// The box is one unit thick and centred half a unit down, so its top face lies at y = 0.
		O("地面", null, 0, -0.5f).AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);
		// Centred at y = 2 with height 4, the wall spans y 0 to 4 and 60 units of z at x = -20.
		O("墙", null, -20, 2, 0).AddComponent<BoxCollider>().size = new Vector3(2, 4, 60);
		GameObject ramp = O("坡道", null, -20, 1, 40);
		ramp.AddComponent<BoxCollider>().size = new Vector3(2, 2, 10);
		// Only the ramp gets this tag; ground and wall keep the default "Untagged".
		ramp.tag = "CanMove";

		// Blast already flags its own result as a template, so only the flash needs Prefab here.
		Transform boom = Blast("爆炸"), pierce = Blast("穿甲爆炸"), flash = Prefab(Particles("开火火花", null, 0.1f));
		// Prefab only flags objects and hands the same component back, so the fields set
		// afterwards still land on the template that every clone copies.
		var shell = Prefab(O("炮弹").AddComponent<Pao_Dan>());
		shell.float_推进力 = 80;
		shell.tran_爆炸 = boom;
		shell.trans_穿甲爆炸 = pierce;
		var wreck = O("坦克废墟").AddComponent<Fei_Xu>();
		// Two debris boxes, each with its own Rigidbody, at z = -1 and z = +1 (2 * i - 1 for i = 0
		// and 1).
		for (int i = 0; i < 2; i++) {
			GameObject piece = O("残骸", wreck.gameObject, 0, 0, 2 * i - 1);
			piece.AddComponent<Rigidbody>();
			piece.AddComponent<BoxCollider>().size = new Vector3(3, 1, 2);
		}
		// Flagged after the loop, so both debris pieces, already children by then, are flagged
		// with it.
		Prefab(wreck);
		if (level == 5) Mecha(shell, flash, wreck);

		var m = O("战场管理器").AddComponent<Zhan_Chang_Guan_Li>();
		m.int_过关条件 = level == 5 ? 1 : 0;
		m.audio_界面音效 = m.gameObject.AddComponent<AudioSource>();
		m.gameObject.AddComponent<Yin_Xiao_Kong_Zhi>();
		// Three respawn points hung under the manager: two 60 units either side of the centre line
		// at z = 100, one at z = 150.
		m.trans_敌方复活锚点_sz = new[] { O("复活锚点", m.gameObject, -60, 1, 100).transform, O("复活锚点", m.gameObject, 60, 1, 100).transform, O("复活锚点", m.gameObject, 0, 1, 150).transform };

		GameObject anchor = O("摄像机锚点", null, 0, 1, 0);
		// PlayerTank builds one template per card index from 0 to 4, so the anchor holds all five,
		// each sharing the same shell, blast, flash and wreck templates.
		anchor.AddComponent<SXJ_Mao_Dian>().wftk_我方坦克_sz = Enumerable.Range(0, 5).Select(i => PlayerTank(i, shell, boom, flash, wreck)).ToArray();
		// Five up and twelve behind the anchor; the 12 degree turn about x tilts the camera down
		// towards it.
		GameObject cam = O("Main Camera", anchor, 0, 5, -12);
		cam.transform.localEulerAngles = new Vector3(12, 0, 0);
		cam.AddComponent<Camera>();
		// Game.Click finds the battle camera through the She_Xian_Ji that Hud adds, so the Camera
		// must already be on this same object.
		Hud(cam);
		var missile = O("导弹").AddComponent<Dao_Dan>();
		missile.tran_爆炸 = boom;
		GameObject mark = O("攻击坐标");
		mark.AddComponent<ParticleAnimator>();
		// The marker is flagged as a template of its own and stored on the missile as a transform.
		missile.tran_攻击坐标 = Prefab(mark.transform);
		// Made a child before the missile is flagged, so the smoke belongs to the template and to
		// each clone.
		GameObject smoke = O("Smoke", missile.gameObject);
		smoke.AddComponent<ParticleEmitter>();
		smoke.AddComponent<ParticleAnimator>();
		// Twenty units above the anchor; its daodan field holds the missile template.
		O("空中支援点", anchor, 0, 20, 0).AddComponent<Kong_Zhong_Zhi_Yuan>().daodan = Prefab(missile);

		GameObject mini = O("小地图摄像机", null, 0, -25, 0);
		mini.AddComponent<Camera>();
		mini.AddComponent<DT_She_Xian_Ji>();
		// Two live enemy tanks at (0, 1, 25) and (40, 1, 70); unlike the player tanks they are
		// scene objects, not templates.
		Enemy(0, 25, shell, flash, wreck);
		Enemy(40, 70, shell, flash, wreck);
	}

	// A turret turned round, as the scripts' models face backwards, and its barrel turned back.
	static void Turret(GameObject hull, float x, float y, out Transform turret, out Transform barrel, out Transform muzzle)
	{
		turret = O("炮塔", hull, x, y).transform;
		turret.localEulerAngles = new Vector3(0, 180);
		barrel = O("炮管", turret.gameObject, 0, 0.3f).transform;
		barrel.localEulerAngles = new Vector3(0, 180);
		// The muzzle sits 3.5 units along the barrel's z. Because the two half turns cancel, that
		// points the same way as the hull's front.
		muzzle = O("炮口", barrel.gameObject, 0, 0, 3.5f).transform;
	}

	/// <summary>
	/// Builds one player tank template from row card of stats. Card 0, {1, 2, 2, 2, 1}, gives
	/// attack 10, HP 100, speed 6, turn speed 30, 10 shells and 1 air strike. Card 4, {5, 5, 4, 4,
	/// 5}, gives attack 50, HP 250, speed 10, turn speed 75, 30 shells and 3 air strikes.
	/// </summary>
	static WF_Tan_Ke PlayerTank(int card, Pao_Dan shell, Transform boom, Transform flash, Fei_Xu wreck)
	{
		int[] s = stats[card];
		GameObject g = O("坦克" + card);
		g.AddComponent<BoxCollider>().size = new Vector3(3, 2, 5);
		g.AddComponent<Rigidbody>();
		g.AddComponent<AudioSource>();
		g.AddComponent<Yin_Xiao_Kong_Zhi>();
		var t = g.AddComponent<WF_Tan_Ke>();
		Turret(g, 0, 1, out t.trans_炮塔, out t.trans_炮管, out t.trans_炮口);
		t.trans_攻击锚点 = O("攻击锚点", g).transform;
		t.int_攻击力 = 10 * s[0];
		t.float_HP = 50 * s[1];
		t.float_移动速度 = 2 + 2 * s[2];
		t.float_转向速度 = 15 + 15 * s[3];
		t.int_弹药数 = 5 + 5 * s[4];
		// This is integer division: a load of 1 gives one strike, 3 gives two and 5 gives three.
		t.int_空中支援数 = 1 + s[4] / 2;
		t.float_装弹时间 = 0.5f;
		t.float_转塔下限 = 90;
		t.float_转塔上限 = 270;
		t.float_炮管仰角下限 = 10;
		t.float_炮管仰角上限 = 330;
		t.ani_引擎音量曲线 = new AnimationCurve(new Keyframe(-1, 1), new Keyframe(1, 1));
		// Engine pitch is 1.3 at both ends of -1 to 1 and dips to 0.8 at 0, while the volume curve
		// stays at 1 throughout.
		t.ani_引擎音调曲线 = new AnimationCurve(new Keyframe(-1, 1.3f), new Keyframe(0, 0.8f), new Keyframe(1, 1.3f));
		t.pd_炮弹 = shell;
		t.trans_爆炸 = boom;
		t.trans_开火火花 = flash;
		t.fei_xu_坦克废墟 = wreck;
		// Flags the whole tank, because turret, barrel, muzzle and attack anchor are all attached
		// by now.
		return Prefab(t);
	}

	/// <summary>
	/// Places an enemy tank straight into the scene at (x, 1, z) with fixed stats; unlike a player
	/// tank it gets no AudioSource or sound script.
	/// </summary>
	static void Enemy(float x, float z, Pao_Dan shell, Transform flash, Fei_Xu wreck)
	{
		GameObject g = O("敌方坦克", null, x, 1, z);
		g.AddComponent<BoxCollider>().size = new Vector3(3, 2, 5);
		g.AddComponent<Rigidbody>();
		var e = g.AddComponent<DF_Tan_Ke>();
		Turret(g, 0, 1, out e.trans_炮塔, out e.trans_炮管, out e.trans_炮口);
		e.trans_巡逻锚点 = O("巡逻锚点", g).transform;
		e.trans_地图坐标 = O("地图坐标", g).transform;
		O("标牌", g, 0, 3).AddComponent<Zhi_Xiang>();
		// The radar child, two up, gets Zhi_Zhuan with float_转速 90; the sign, three up, gets
		// Zhi_Xiang.
		O("雷达", g, 0, 2).AddComponent<Zhi_Zhuan>().float_转速 = 90;
		e.int_HP = 60;
		e.int_攻击力 = 10;
		e.float_装弹速度 = 0.5f;
		e.float_装弹总量 = 3;
		e.pd_炮弹 = shell;
		e.trans_开火火花 = flash;
		// Enemies take the wreck template as a transform, whereas player tanks keep the Fei_Xu
		// component.
		e.trans_坦克废墟 = wreck.transform;
	}

	// Two turrets of two muzzles each; made first, so that `send 敌方坦克` reaches it.
	static void Mecha(Pao_Dan shell, Transform flash, Fei_Xu wreck)
	{
		GameObject g = O("机甲", null, 0, 2, 45);
		g.AddComponent<BoxCollider>().size = new Vector3(6, 4, 8);
		var d = g.AddComponent<DF_Da_Tan_Ke>();
		// The arrays exist before the loop because Turret's out parameters write straight into
		// their elements.
		d.trans_炮塔_sz = new Transform[2];
		d.trans_炮管_sz = new Transform[2];
		d.trans_炮口_sz = new Transform[4];
		for (int i = 0; i < 2; i++) {
			// Turrets stand at x = -2 and +2 (4 * i - 2), 2.5 up. Turret fills muzzle slots 0 and
			// 2, so slots 0 and 1 belong to turret 0 and slots 2 and 3 to turret 1.
			Turret(g, 4 * i - 2, 2.5f, out d.trans_炮塔_sz[i], out d.trans_炮管_sz[i], out d.trans_炮口_sz[2 * i]);
			// Each barrel's second muzzle stands half a unit to the side of its first.
			d.trans_炮口_sz[2 * i + 1] = O("炮口", d.trans_炮管_sz[i].gameObject, 0.5f, 0, 3.5f).transform;
		}
		d.int_HP = 300;
		// These arrays hold one entry per turret, index for index with trans_炮塔_sz.
		d.int_攻击力 = new[] { 15, 15 };
		d.pd_炮弹 = new[] { shell, shell };
		d.float_装弹值 = new float[2];
		d.float_装弹速度 = new[] { 0.5f, 0.5f };
		d.float_装弹总量 = new[] { 2f, 2f };
		d.trans_地图坐标 = O("地图坐标", g).transform;
		d.trans_开火火花 = flash;
		d.trans_坦克废墟 = wreck.transform;
	}

	// An explosion: its sprite sheet on a child, which sets its smoke and sparks free.
	static Transform Blast(string name)
	{
		GameObject root = O(name), fire = O("火花", root);
		fire.AddComponent<Renderer>();
		var b = fire.AddComponent<Bao_Zha_Huo_Hua>();
		// The smoke and spark particles hang under the fire object, with Yan_Shi times of 0.5 and
		// 0.3.
		b.trans_烟雾粒子 = Particles("烟雾", fire, 0.5f);
		b.trans_火星粒子 = Particles("火星", fire, 0.3f);
		// Flagged last, once the fire child and its particles exist.
		return Prefab(root.transform);
	}

	/// <summary>
	/// Makes a particle object under parent with an emitter, an autodestruct animator and a Yan_Shi
	/// holding time. The engine's frame destroys a scene object whose autodestruct animator has no
	/// emitter that is emitting.
	/// </summary>
	static Transform Particles(string name, GameObject parent, float time)
	{
		GameObject g = O(name, parent);
		g.AddComponent<ParticleEmitter>();
		g.AddComponent<ParticleAnimator>().autodestruct = true;
		g.AddComponent<Yan_Shi>().float_延时时间 = time;
		return g.transform;
	}

	/// <summary>
	/// The battle counterpart of the menu's Go in Scenes.cs; the overload is chosen by the enum's
	/// type. The button is named after the state, which ZCJM_An_Niu holds.
	/// </summary>
	static GameObject Go(GameObject parent, ENUM_战场进程 state, float x, float y, float size)
	{
		GameObject b = Button(state.ToString(), parent, x, y, size);
		b.AddComponent<ZCJM_An_Niu>().enum_战场进程 = state;
		return b;
	}

	// Battle panels stand half a unit before the camera.
	static GameObject Panel(GameObject cam, string name, params ENUM_战场进程[] buttons)
	{
		GameObject p = O(name, cam, 0, 0, 0.5f);
		// Buttons stand 0.1 apart from x = -0.15, so the pause panel's four land at -0.15, -0.05,
		// 0.05 and 0.15.
		for (int i = 0; i < buttons.Length; i++) Go(p, buttons[i], 0.1f * i - 0.15f, 0, 0.06f);
		return p;
	}

	// She_Xian_Ji moves the four roots to the screen's corners; the HUD sits on them.
	static void Hud(GameObject cam)
	{
		var s = cam.AddComponent<She_Xian_Ji>();
		GameObject pause = O("暂停根轴", cam), fire = O("开火根轴", cam), map = O("地图根轴", cam), air = O("导弹根轴", cam);
		s.trans_暂停根轴 = pause.transform;
		s.trans_开火根轴 = fire.transform;
		s.trans_地图根轴 = map.transform;
		s.trans_导弹根轴 = air.transform;
		// A box 0.02 wide and 0.01 tall, set 0.012 left of and below its root.
		s.game_暂停按钮 = Go(pause, 打开暂停面板, -0.012f, -0.012f, 0.02f);
		s.game_炮弹按钮 = Button("开火", fire, 0, 0, 0.02f);
		s.game_炮弹按钮.AddComponent<Kai_Huo_An_Niu>();
		// Each buy button stands 0.03 left of its fire or support button, and its price text is a
		// child at the buy button's own position.
		s.购买炮弹按钮 = Go(fire, 购买炮弹, -0.03f, 0, 0.02f);
		s.BulletPrice = Text("炮弹价格", s.购买炮弹按钮);
		s.text_弹药数 = Text("弹药数", fire, 0, 0.015f);
		s.trans_开火指示条 = O("开火指示条", fire, 0, -0.015f).transform;
		s.trans_开火指示条.gameObject.AddComponent<Renderer>();
		s.game_导弹按钮 = Button("空中支援", air, 0, 0, 0.02f);
		s.game_导弹按钮.AddComponent<KZZY_An_Niu>();
		s.购买支援按钮 = Go(air, 购买支援, -0.03f, 0, 0.02f);
		s.AirPrice = Text("支援价格", s.购买支援按钮);
		s.text_支援数 = Text("支援数", air, 0, 0.015f);
		// Ten bombing bars stepping 0.002 to the right, from x = 0 to 0.018, sitting 0.02 above
		// the support root.
		s.trans_轰炸指示条 = Enumerable.Range(0, 10).Select(i => O("轰炸指示条", air, 0.002f * i, 0.02f)).ToArray();
		s.text_任务提示 = Text("任务提示", map, 0.05f, -0.02f);
		// This stands at the same spot as the mission hint.
		s.text_歼敌数 = Text("歼敌数", map, 0.05f, -0.02f);
		s.AddMoneyMesh = Text("金钱", map, 0.05f, -0.04f);
		s.trans_扣血指示条 = O("扣血指示条", map, 0.05f, -0.01f).transform;
		// With an x scale of zero, the damage bar starts with no width.
		s.trans_扣血指示条.localScale = new Vector3(0, 0.7f, 1);
		s.game_炮塔控制盘 = O("炮塔控制盘", cam);
		s.game_炮塔控制盘.AddComponent<GUITexture>();
		cam.AddComponent<She_Xiang_Ji>().gui_准星 = O("准星", cam).AddComponent<GUITexture>();

		// Every panel is created active; only the two buy windows below start inactive.
		s.game_暂停面板 = Panel(cam, "暂停面板", 进入游戏中, 再挑战, 返回主菜单, 激活面板);
		s.game_失败面板 = Panel(cam, "失败面板", 再挑战, 返回主菜单);
		s.game_胜利面板 = Panel(cam, "胜利面板", 确定胜利);
		s.WinAddMoneyMesh = Text("金钱奖励", s.game_胜利面板, 0, 0.05f);
		s.game_激活面板 = Panel(cam, "激活面板", 进入游戏中);
		s.game_切出式暂停面板 = Panel(cam, "切出式暂停面板", 进入游戏中, 退出游戏);
		// Nothing in the scripts opens the two buy windows.
		(s.购买炮弹窗口 = Panel(cam, "购买炮弹窗口")).active = false;
		(s.购买支援窗口 = Panel(cam, "购买支援窗口")).active = false;
	}
}
