/*
 * Spins the object about Y at float_转速 degrees per second. In random mode it eases toward a target
 * angle between float_角度a and float_角度b instead. Whenever no pick is pending, a new target is
 * scheduled 1 or 2 seconds later, since Random.Range with ints excludes 3.
 */
using UnityEngine;

public class Zhi_Zhuan : MonoBehaviour {
	
	public float float_转速;
	public bool bool_随机模式; // bool variable
	public float  float_角度a;
	private float float_目标角度; // 转动到的角度targetAngle
	private Vector3 v3_角度;
	public float float_角度b = 360;

	void Update () {
		if(bool_随机模式) {
			if (!IsInvoking("Sj_随机角度")) {
				Invoke ("Sj_随机角度", Random.Range(1,3)); // 为保证方法不被滥用，加入判断
			}
			// Mathf.LerpAngle Mathf.MoveTowardsAngle 皆为缓动
			transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(transform.localEulerAngles.y, Mathf.MoveTowardsAngle(transform.localEulerAngles.y, float_目标角度, float_转速 * Time.deltaTime), 0.1f), 0);
		} else {
			transform.Rotate(Vector3.up * Time.deltaTime * float_转速);
		}	
	}

	void Sj_随机角度() { // 随机角度方法
		float_目标角度 = Random.Range(float_角度a, float_角度b);
	}
}
