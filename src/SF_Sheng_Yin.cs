/*
 * Sets the global sound flag from bool_开启声音 and then loads the 主界面 scene.
 */
using UnityEngine;

public class SF_Sheng_Yin : MonoBehaviour {
	// bool bool_开启声音
	public bool bool_开启声音;
	

	public void Jf_激发() {
		if (bool_开启声音) {
			Quan_Ju.bool_声音开启 = true;
		} else {
			Quan_Ju.bool_声音开启 = false;
		}
		Application.LoadLevel("主界面");
	}
}
