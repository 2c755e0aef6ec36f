/*
 * Turns a scene index into objects: Build resets the menu grid counter and calls Splash for 0,
 * Menu for 6 and Battle for the rest. The small helpers make an object under a parent at a local
 * position, add a button collider or a TextMesh, or flag a finished hierarchy as a template;
 * Battle's part of this class uses the same helpers. In the menu, every button takes the next free
 * slot of one grid in the order it is built, so moving a call also moves the buttons built after
 * it.
 */
using System.Linq;
using UnityEngine;
using static ENUM_主界面进程;

/// <summary>
/// Builds each scene's objects in code with the game's own scripts, their public fields wired as
/// the scene would hold them. Art is a blank placeholder: buttons have a BoxCollider, panels and
/// texts none.
/// </summary>
public static partial class Scenes
{
	/// <summary>
	/// The engine loads only indexes within this array: 0 is the splash, 1 to 5 the battles and 6
	/// the menu.
	/// </summary>
	public static readonly string[] names = { "加载", "战场1", "战场2", "战场3", "战场4", "战场5", "主界面" };

	// Each card's five stats (杀伤, 装甲, 速度, 操控, 载弹); the battle's tanks take their values from them.
	static readonly int[][] stats = { new[] { 1, 2, 2, 2, 1 }, new[] { 2, 2, 3, 2, 2 }, new[] { 3, 3, 3, 3, 3 }, new[] { 4, 4, 3, 4, 4 }, new[] { 5, 5, 4, 4, 5 } };

	/// <summary>
	/// Shared by all menu panels of a scene, so slot numbers keep counting from one panel to the
	/// next.
	/// </summary>
	static int slot;

	public static void Build(int index)
	{
		slot = 0;
		if (index == 0) Splash();
		else if (index == 6) Menu();
		else Battle(index);
	}

	static GameObject O(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		// The parent is set first because setting it keeps the world position; the local position
		// and rotation written after it are then relative to the parent.
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.identity;
		return g;
	}

	static GameObject Button(string name, GameObject parent, float x, float y, float size)
	{
		GameObject g = O(name, parent, x, y);
		// A flat box: size 0.08 gives 0.08 wide, 0.04 tall and 0.008 deep.
		g.AddComponent<BoxCollider>().size = new Vector3(size, size / 2, size / 10);
		return g;
	}

	static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0) => O(name, parent, x, y).AddComponent<TextMesh>();

	// Outside the scene: never updated, only cloned.
	static T Prefab<T>(T part) where T : Component
	{
		// Flags the hierarchy as it stands, so children added later stay unflagged.
		// GetComponentsInChildren skips inactive objects, so those are not flagged either.
		foreach (Transform t in part.GetComponentsInChildren<Transform>()) t.gameObject.prefab = true;
		return part;
	}

	static void Splash()
	{
		GameObject cam = O("Main Camera");
		cam.AddComponent<Camera>();
		var s = cam.AddComponent<ZJM_She_Xian_Ji>();
		s.JiaZaiHint = Text("加载提示", cam);
		GameObject yes = O("是键根轴", cam), no = O("否键根轴", cam);
		s.trans_是键根轴_sz = new[] { yes.transform };
		s.trans_否键根轴_sz = new[] { no.transform };
		// The sound-on button carries bool_开启声音 true; the sound-off button keeps the default.
		Button("声音开", yes, 0.08f, 0.05f, 0.05f).AddComponent<SF_Sheng_Yin>().bool_开启声音 = true;
		Button("声音关", no, -0.08f, 0.05f, 0.05f).AddComponent<SF_Sheng_Yin>();
	}

	// Menu panels stand one unit before the camera; each button takes its own place on a grid.
	static GameObject Panel(string name) => O(name, null, 0, 0, 1);

	static GameObject Slot(string name, GameObject panel)
	{
		int k = slot++;
		// There are nine slots to a row, so slot 10 lands at x = -0.8 + 0.2 * 1 = -0.6 and y =
		// 0.45 - 0.1 * 1 = 0.35.
		return Button(name, panel, -0.8f + 0.2f * (k % 9), 0.45f - 0.1f * (k / 9), 0.08f);
	}

	static GameObject Go(GameObject panel, ENUM_主界面进程 state)
	{
		GameObject b = Slot(state.ToString(), panel);
		b.AddComponent<ZJM_An_Niu>().enum_切换进程 = state;
		return b;
	}

	static Transform[] Stars(string name, GameObject panel) => Enumerable.Range(0, 5).Select(i => O(name, panel).transform).ToArray();

	static void Menu()
	{
		GameObject cam = O("Main Camera");
		var camera = cam.AddComponent<Camera>();
		var audio = cam.AddComponent<AudioSource>();
		cam.AddComponent<ZJM_She_Xian_Ji>();
		var m = cam.AddComponent<ZJM_Guan_Li_Qi>();
		cam.AddComponent<Yin_Xiao_Kong_Zhi>().bool_连续监测 = true;
		m.UiCamera = camera;
		m.audio_按钮声音 = audio;
		O("背景", null, 0, 0, 5).AddComponent<ScreenScale>();
		O("QJdebug").AddComponent<QJdebug>();

		m.game_主选单 = Panel("主选单");
		// Six state buttons take slots 0 to 5, and the gift button after them takes slot 6.
		foreach (var state in new[] { 战车选择, 设置, 帮助, 关于, 更多游戏, 确定退出游戏 }) Go(m.game_主选单, state);
		Slot("礼包", m.game_主选单).AddComponent<Libao_Anniu>();
		m.game_设置面板 = Panel("设置面板");
		foreach (var kind in new[] { ENUM_勾选器.声音勾选, ENUM_勾选器.重力勾选 }) {
			var box = Slot(kind.ToString(), m.game_设置面板).AddComponent<Gou_Xuan_Qi>();
			box.enum_勾选器 = kind;
			box.game_对勾 = O("对勾", box.gameObject);
		}
		Go(m.game_设置面板, 主选单);
		Go(m.game_帮助面板 = Panel("帮助面板"), 主选单);
		m.game_关于面板 = Panel("关于面板");
		Go(m.game_游戏教学 = Panel("游戏教学"), 进入关卡);
		m.game_退出游戏确认面板 = Panel("退出游戏确认面板");
		Go(m.game_退出游戏确认面板, 退出游戏);
		Go(m.game_退出游戏确认面板, 主选单);

		GameObject cars = m.game_战车选择界面 = Panel("战车选择界面");
		var x = m.XuanCheJieMian = cars.AddComponent<Xuan_Che_Jie_Mian>();
		x.xck_选车卡_sz = new Xuan_Che_Ka[5];
		x.texture_灰色选车卡 = new Texture[5];
		x.texture_高亮选车卡 = new Texture[5];
		for (int i = 0; i < 5; i++) {
			x.texture_灰色选车卡[i] = new Texture { name = "灰色选车卡" + i };
			x.texture_高亮选车卡[i] = new Texture { name = "高亮选车卡" + i };
			GameObject card = Slot("车卡" + i, cars);
			// Card 0 starts highlighted and the others grey.
			card.AddComponent<Renderer>().material.mainTexture = i == 0 ? x.texture_高亮选车卡[i] : x.texture_灰色选车卡[i];
			var k = x.xck_选车卡_sz[i] = card.AddComponent<Xuan_Che_Ka>();
			k.int_选车卡ID = i;
			// Card i takes the i-th value counted from T_01.
			k.enum_所选坦克 = ENUM_所选坦克.T_01 + i;
			k.int_杀伤 = stats[i][0];
			k.int_装甲 = stats[i][1];
			k.int_速度 = stats[i][2];
			k.int_操控 = stats[i][3];
			k.int_载弹 = stats[i][4];
			k.game_锁 = O("锁", card);
			// Outside the panel, which its refresh reactivates whole: only the chosen model shows.
			k.game_坦克模型 = O("坦克模型" + i);
			// Only model 0 starts active.
			k.game_坦克模型.active = i == 0;
			var page = card.AddComponent<Fan_Yei_An_Niu1>();
			page.int_翻页值 = i;
			page.game_目标物体 = cars;
		}
		x.trans_杀伤星_sz = Stars("杀伤星", cars);
		x.trans_装甲星_sz = Stars("装甲星", cars);
		x.trans_速度星_sz = Stars("速度星", cars);
		x.trans_操控星_sz = Stars("操控星", cars);
		x.trans_载弹星_sz = Stars("载弹星", cars);
		x.game_进入战场按钮 = Go(cars, 战场选择);
		x.game_购买战车按钮 = Go(cars, 确定购买);
		Go(cars, 主选单);
		x.MoneyMesh = Text("金钱", cars);
		x.Price = Text("价格", cars);

		m.HintWin = Panel("提示窗口");
		Slot("关闭提示", m.HintWin).AddComponent<An_Niu>().Win = m.HintWin;
		// Hides the hint window together with its close button.
		m.HintWin.SetActiveRecursively(false);

		GameObject maps = m.game_战场选择界面 = Panel("战场选择界面");
		var v = maps.AddComponent<Xuan_Guan_Jie_Mian>();
		v.texture_灰色关卡 = new Texture { name = "灰色关卡" };
		v.texture_高亮关卡 = new Texture { name = "高亮关卡" };
		v.game_关卡图_sz = Enumerable.Range(0, 5).Select(i => O("关卡图" + i, maps)).ToArray();
		v.game_关卡地点_sz = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Markers stand in a row at the arrow's height.
			GameObject mark = v.game_关卡地点_sz[i] = Button("关卡地点" + i, maps, -0.6f + 0.3f * i, 0.08f, 0.08f);
			mark.AddComponent<Renderer>();
			var page = mark.AddComponent<Fan_Yei_An_Niu2>();
			page.int_翻页值 = i;
			page.game_目标物体 = maps;
		}
		// The arrow starts over the first marker, at x = -0.6.
		v.tran_箭头 = O("箭头", maps, -0.6f, 0.08f).transform;
		v.tran_箭头.gameObject.AddComponent<Jian_Tou_Yun_Dong>();
		Go(maps, 进入关卡);
		Go(maps, 战车选择);
	}
}
