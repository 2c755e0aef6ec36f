/*
 * Plays the click and switches the main menu to this button's enum_切换进程 state.
 */
using UnityEngine;
using ENUM;

public class ZJM_An_Niu : MonoBehaviour {

	public ENUM_主界面进程 enum_切换进程;
	
	public void Jf_激发() {
		ZJM_Guan_Li_Qi.this_主界面管理器.audio_按钮声音.Play();
		ZJM_Guan_Li_Qi.enum_主界面进程 = enum_切换进程;
	}
}
