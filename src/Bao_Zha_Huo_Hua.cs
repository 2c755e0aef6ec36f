/*
 * Plays a 5×5 sprite-sheet animation on this object's material and pushes nearby rigidbodies once
 * at Start. Start scales the texture to one cell and puts the offset on the top-left cell. It
 * detaches the smoke and spark particle transforms so they are not destroyed with the effect. Then
 * it runs the coroutine, which steps through all 25 cells and destroys the parent object.
 */
using UnityEngine;
using System.Collections;

public class Bao_Zha_Huo_Hua : MonoBehaviour {
	public Transform trans_烟雾粒子;
	public Transform trans_火星粒子;
	
	private int int_行列数 = 5;
	public float float_播放速度 = 0.033333335f;
	public float float_冲击半径 = 10f;
	public float float_冲击力 = 10f;
	public float float_爆点偏移 = 5f;
	
	void Start () {
		renderer.material.mainTextureScale = new Vector2(1f/int_行列数, 1f/int_行列数);
		// A y offset of 1 − 1/5 = 0.8 selects the top row, because texture v grows upward.
		renderer.material.mainTextureOffset = new Vector2(0, 1f-1f/int_行列数);
		StartCoroutine (Xt_协同程序());
		
		if (trans_火星粒子 != null) {
			trans_火星粒子.parent = null;
		}
		
		if (trans_烟雾粒子 != null) {
			trans_烟雾粒子.parent = null;			
		}
		
		Collider[] hitColliders = Physics.OverlapSphere(transform.position, float_冲击半径); // OverlapSphere = 粒子球碰撞范围
		
		foreach (Collider item in hitColliders) {
			if (item.rigidbody) {
				item.rigidbody.AddExplosionForce(float_冲击力, transform.position, float_冲击半径, float_爆点偏移);
			}
		}
	}
	
	IEnumerator Xt_协同程序() {
		float float_步幅 = 1f / int_行列数;
		float float_相位y = 1f - float_步幅;
		for (int y = 1; y <= int_行列数; y++) {
			float float_相位x = 0.0f;
			
			for (int x = 1; x <= int_行列数; x++) {
				renderer.material.mainTextureOffset = new Vector2(float_相位x, float_相位y);
				// At the default 0.0333 s per cell, the 25 cells take about 0.83 s.
				yield return new WaitForSeconds(float_播放速度);
				
				float_相位x += float_步幅;
			}
			float_相位y -= float_步幅;
		}
		
		Destroy(transform.parent.gameObject);
		
		yield return null;
	}
}
