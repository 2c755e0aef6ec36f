/*
 * Holds one tank card: its unlock flag, five stat ratings read as star counts, its model and its
 * tank type. Cs_初始化 only hides the lock once the card is usable and never shows it again.
 */
using UnityEngine;
using ENUM;

public class Xuan_Che_Ka : MonoBehaviour {
	public bool bool_可用; // bool类型_是否可用
	
	public int int_选车卡ID; // int类型_战车ID
	
	public int int_杀伤;
	public int int_装甲;
	public int int_速度;
	public int int_操控;
	public int int_载弹;
	
	public GameObject game_锁;
	public GameObject game_坦克模型;
	
	public ENUM_所选坦克 enum_所选坦克;

	void Start() {
		Cs_初始化();
	}
	
	public void Cs_初始化() {
		if (bool_可用) {
			game_锁.active = false;
		}
	}
}
