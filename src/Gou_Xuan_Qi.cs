/*
 * Checkbox for either the sound or the gravity flag in Quan_Ju. Update copies the current flag
 * onto the tick mark every frame. Jf_激发 plays the click and flips the flag, so the tick follows on
 * the next Update.
 */
using UnityEngine;
using ENUM;

public class Gou_Xuan_Qi : MonoBehaviour {
	public ENUM_勾选器 enum_勾选器;
	
	public GameObject game_对勾;
	
	void Update () {
		Gx_勾选判断();
	}
	
	void Gx_勾选判断() {
		switch(enum_勾选器) {
		case ENUM_勾选器.声音勾选:
			if (Quan_Ju.bool_声音开启) {
				game_对勾.active = true;
			} else {
				game_对勾.active = false;
			}
			break;
		case ENUM_勾选器.重力勾选:
			if (Quan_Ju.bool_重力开启) {
				game_对勾.active = true;
			} else {
				game_对勾.active = false;
			}
			break;
		}
	}
	
	public void Jf_激发 () {
		ZJM_Guan_Li_Qi.this_主界面管理器.audio_按钮声音.Play();
		switch(enum_勾选器) {
		case ENUM_勾选器.声音勾选:
			if (Quan_Ju.bool_声音开启) {
				Quan_Ju.bool_声音开启 = false;
			} else {
				Quan_Ju.bool_声音开启 = true;
			}
			break;
		case ENUM_勾选器.重力勾选:
			if (Quan_Ju.bool_重力开启) {
				Quan_Ju.bool_重力开启 = false;
			} else {
				Quan_Ju.bool_重力开启 = true;
			}
			break;
		}
	}
}
