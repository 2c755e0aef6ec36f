/*
 * Turns this object every frame so it faces the transform held in She_Xiang_Ji.tran_主摄像机.
 */
using UnityEngine;

public class Zhi_Xiang : MonoBehaviour {
	void Update () {
		transform.LookAt(She_Xiang_Ji.tran_主摄像机);
	}
}
