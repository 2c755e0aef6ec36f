/*
 * Keeps this object above the player tank at height -25, turning with its yaw only.
 */
using UnityEngine;


public class DT_She_Xian_Ji : MonoBehaviour {

	void Update () {

        transform.position = new Vector3(WF_Tan_Ke.this_我方坦克.transform.position.x, -25, WF_Tan_Ke.this_我方坦克.transform.position.z);

        transform.eulerAngles = new Vector3(0, WF_Tan_Ke.this_我方坦克.transform.eulerAngles.y, 0);

	}
}
