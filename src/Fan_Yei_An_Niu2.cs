/*
 * Plays the click sound, then sends Fy_翻页 only when the level at index int_翻页值 is unlocked in
 * Quan_Ju.
 */
using UnityEngine;

public class Fan_Yei_An_Niu2 : MonoBehaviour {
	
	public int int_翻页值; // 翻页值
	public GameObject game_目标物体; // 翻页目标对象
	
	public void Jf_激发 () {
		ZJM_Guan_Li_Qi.this_主界面管理器.audio_按钮声音.Play();
		if (Quan_Ju.bool_关卡开启_sz[int_翻页值]) {
			game_目标物体.SendMessage("Fy_翻页", int_翻页值); // 翻页目标方法 - 参数
		}
	}
}
