/*
 * Bobs the object up and down at 0.1 units per second, turning around when local y leaves the 0.07
 * to 0.09 band.
 */
using UnityEngine;

public class Jian_Tou_Yun_Dong : MonoBehaviour {

	bool dir; // Direction确定沿Y轴上下移动方向的变量
	
	// Update is called once per frame
	void Update () {
		// Between the two thresholds dir keeps its last value, so the motion does not flip every
		// frame.
		if (transform.localPosition.y > 0.09) {
			dir = false;
		}
		if (transform.localPosition.y < 0.07) {
			dir = true;
		}
		if (dir) {
			transform.Translate(0.1f * Vector3.up * Time.deltaTime);
		} else {
			transform.Translate(-0.1f * Vector3.up * Time.deltaTime);
		}
	}
}
