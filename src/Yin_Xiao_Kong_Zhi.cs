using UnityEngine;

public class Yin_Xiao_Kong_Zhi : MonoBehaviour {
	
	public bool bool_连续监测 = false;
	private float float_初始音量;
	
	void Start () {
		// Does nothing without an AudioSource; without continuous checking the volume is set once.
		if (audio) {
			float_初始音量 = audio.volume;
			if (bool_连续监测) {
				InvokeRepeating("Sz_设置声音", 0f, 0.1f); // Start后每0.1秒设置声音
			} else {
				Sz_设置声音();
			}
		}
	}
	
	void Sz_设置声音() {
		if (Quan_Ju.bool_声音开启) {
			audio.volume = float_初始音量;
		} else {
			audio.volume = 0;		
		}
	}
}
