/*
 * Loads the save in Awake, shows a start interstitial once per run, and pins the yes and no key
 * anchors to the bottom corners of this camera's view. In scene 0 it cycles a Loading text every
 * 0.2 s and loads 主界面 after one second. Each frame it raycasts taps on Android, or Fire1 clicks
 * elsewhere, and sends Jf_激发 to the hit collider unless Quan_Ju.bool_屏蔽界面操控 is set. This is how
 * the button scripts here are triggered.
 */
using UnityEngine;
using ENUM;

public class ZJM_She_Xian_Ji : MonoBehaviour {
	public Transform[] trans_是键根轴_sz; // 左键根轴
	public Transform[] trans_否键根轴_sz; // 右键根轴
	public TextMesh JiaZaiHint;
	float jiazaiLoop = 0f;
	string[] dot = new string[] { ".",
		".." , "...", "....", ".....", "......" };
	int jiazaiIndex = 0;
	#region Start & Update
	/// <summary>
	/// Static, so it survives scene loads and the ad shows only on the first Start.
	/// </summary>
	static bool AlreadyInGame = false;
	
	void Awake() {
		Quan_Ju.Gat_读取存档();
	}
	
	// Use this for initialization
	void Start () {
		if (AlreadyInGame == false)
		{
			Adunion4Unity.Instance.showInterstitialAd("gamestart");
			AlreadyInGame = true;
		}
		foreach (Transform item in trans_是键根轴_sz) {
			// Viewport (0, 0) is the bottom-left corner, 0.4 units in front of the camera; (1, 0)
			// below is the bottom-right.
			item.position = camera.ViewportToWorldPoint(new Vector3(0, 0, 0.4f)); // 新Vector3为向量值域，摄像头定点至向量摄像头
		}
		foreach (Transform item in trans_否键根轴_sz) {
			item.position = camera.ViewportToWorldPoint(new Vector3(1, 0, 0.4f));
		}
	}
	
	void Update () {
		if (Application.loadedLevel == 0) {
			if (Time.timeSinceLevelLoad > 1) {
				Application.LoadLevel("主界面");
			}
			if (Time.time - jiazaiLoop > 0.2f)
			{
				JiaZaiHint.text = "Loading" + dot[jiazaiIndex];
				jiazaiIndex++;
				jiazaiLoop = Time.time;
				// Wraps after the sixth string, so the text cycles through one to six dots.
				if (jiazaiIndex >= 6)
				{
					jiazaiIndex = 0;
				}
			}	
		}
		
		RaycastHit hit; // 射线点击
		Ray ray;
		
		if (Application.platform == RuntimePlatform.Android) {
			foreach (Touch item in Input.touches) {
				if (item.phase == TouchPhase.Began) {
					ray = camera.ScreenPointToRay(new Vector3(item.position.x, item.position.y, 0)); // 单击为瞬移
					if (Physics.Raycast(ray, out hit) && Quan_Ju.bool_屏蔽界面操控==false) {
						hit.collider.SendMessage("Jf_激发", SendMessageOptions.DontRequireReceiver);
					
					}
				}
			}
		} else {
			if (Input.GetButtonDown("Fire1")) {
				ray = camera.ScreenPointToRay(Input.mousePosition); // 单击为瞬移
				if (Physics.Raycast(ray, out hit) && Quan_Ju.bool_屏蔽界面操控==false) {
					hit.collider.SendMessage("Jf_激发", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
	#endregion
}
