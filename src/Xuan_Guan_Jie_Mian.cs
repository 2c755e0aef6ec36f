/*
 * Runs the level-selection screen, with one preview object and one map marker per level; each
 * marker is tinted highlighted or grey by Quan_Ju's unlock flags. Start resets the choice to level
 * 0. Fy_翻页 swaps the visible preview, records the choice in Quan_Ju.int_所选关卡ID and moves the arrow
 * onto that level's marker. Pd_判断显示状态, sent by the main menu manager, shows the current preview
 * again and re-tints the markers.
 */
using UnityEngine;

public class Xuan_Guan_Jie_Mian : MonoBehaviour {
	
	public static Xuan_Guan_Jie_Mian this_选图界面;
	
	// int types
	public int int_关卡ID; // 关卡ID
	
	// texutre types
	public Texture texture_灰色关卡; 
	public Texture texture_高亮关卡;
	
	public Transform tran_箭头;
	
	public GameObject[] game_关卡图_sz; // 关卡外观_灰色
	public GameObject[] game_关卡地点_sz; // 关卡外观_高亮
	
	void Start () {
		int_关卡ID = 0; // 给予默认值0号位
		Quan_Ju.int_所选关卡ID = 0;
		foreach (GameObject item in game_关卡图_sz) {
			item.SetActiveRecursively(false);
		}
		game_关卡图_sz[0].SetActiveRecursively(true);
		
		// 初始化 图标显示
		for (int i=0; i<Quan_Ju.int_关卡数; i++) {
			if (Quan_Ju.bool_关卡开启_sz[i] == true) {
				game_关卡地点_sz[i].renderer.material.mainTexture = texture_高亮关卡;
			} else {
				game_关卡地点_sz[i].renderer.material.mainTexture = texture_灰色关卡;
			}
		}
	}

	public void Pd_判断显示状态() { // 在ZJM_Guan_Li_Qi中被调用，以决定该图是否外显
		foreach (GameObject item in game_关卡图_sz) {
			item.SetActiveRecursively(false);
		}
		game_关卡图_sz[int_关卡ID].SetActiveRecursively(true);

		for (int i=0; i<game_关卡地点_sz.Length; i++) {
			if (Quan_Ju.bool_关卡开启_sz[i] == true) {
				game_关卡地点_sz[i].renderer.material.mainTexture = texture_高亮关卡;
			} else {
				game_关卡地点_sz[i].renderer.material.mainTexture = texture_灰色关卡;
			}
		}
	}
	
	public void Fy_翻页(int int_翻页值) { // 翻页方法
		game_关卡图_sz[int_关卡ID].SetActiveRecursively(false);
		int_关卡ID = int_翻页值;
		Quan_Ju.int_所选关卡ID = int_关卡ID; // 给战车界面管理器供应所选关卡的ID
		game_关卡图_sz[int_关卡ID].SetActiveRecursively(true);
		tran_箭头.position = game_关卡地点_sz[int_关卡ID].transform.position;
	}
}
