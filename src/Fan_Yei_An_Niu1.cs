/*
 * Plays the click sound and sends Fy_翻页 with this button's page value to the target object.
 */
using UnityEngine;

public class Fan_Yei_An_Niu1 : MonoBehaviour {
	
	public int int_翻页值; // 翻页值
	public GameObject game_目标物体; // 翻页目标对象
	
	public void Jf_激发 () {
		ZJM_Guan_Li_Qi.this_主界面管理器.audio_按钮声音.Play();
		game_目标物体.SendMessage("Fy_翻页", int_翻页值); // 翻页目标方法 - 参数
	}
}
