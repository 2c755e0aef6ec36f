/*
 * Runs the tank-selection screen over an array of Xuan_Che_Ka cards. Awake publishes the instance
 * statically. Start copies each card's unlock flag from Quan_Ju and shows the buy button if any
 * card is locked. Fy_翻页 moves the highlight and the visible model to the chosen card. Pd_判断显示状态,
 * sent by ZJM_Guan_Li_Qi while the state is 战车选择, switches between the enter and buy buttons,
 * publishes the chosen tank and lights one star per stat point. Update keeps the money and price
 * text current.
 */
using UnityEngine;
using ENUM;

public class Xuan_Che_Jie_Mian : MonoBehaviour {
	
	public static Xuan_Che_Jie_Mian this_选车界面;	
	public Xuan_Che_Ka[] xck_选车卡_sz;
	public int int_选车卡ID;
	
	public Texture[] texture_灰色选车卡; // 选车卡外皮_灰色
	public Texture[] texture_高亮选车卡; // 选车卡外皮_高亮
	
	public GameObject game_进入战场按钮;
	public GameObject game_购买战车按钮;
	
	public Transform[] trans_杀伤星_sz;
	public Transform[] trans_装甲星_sz;
	public Transform[] trans_速度星_sz;
	public Transform[] trans_操控星_sz;
	public Transform[] trans_载弹星_sz;

    public TextMesh MoneyMesh;
    public TextMesh Price;

	void Awake() {
		this_选车界面 = this;
	}
	
	// Use this for initialization
	void Start () {
		int_选车卡ID = 0; // 默认0号位

		// 判断是否为可用战车
		game_购买战车按钮.active = false;
		for (int i=0; i<xck_选车卡_sz.Length; i++) {
			// Card i reads unlock slot i, so the card array must be no longer than
			// Quan_Ju.bool_选车卡开启_sz.
			xck_选车卡_sz[i].bool_可用 = Quan_Ju.bool_选车卡开启_sz[i];
			if (!xck_选车卡_sz[i].bool_可用) {
				game_购买战车按钮.active = true;
			}
		}
		
		Quan_Ju.enum_所选坦克 = xck_选车卡_sz[int_选车卡ID].enum_所选坦克;
		// 给战车界面管理器供应被选坦克参数
		ZJM_Guan_Li_Qi.this_主界面管理器.xck_被选车卡 = xck_选车卡_sz[int_选车卡ID];
	}
    void Update()
    {
        MoneyMesh.text = Quan_Ju.Money.ToString();
        // The price is looked up by the selected card index; for example, card 2 shows 4000.
        Price.text = Quan_Ju.Price_Tank[int_选车卡ID].ToString() ;
    }

	public void Pd_判断显示状态() { // 在ZJM_Guan_Li_Qi中被调用
		if (xck_选车卡_sz[int_选车卡ID].bool_可用) {
			game_进入战场按钮.SetActiveRecursively(true);
			game_购买战车按钮.active = false;
		} else {
			game_进入战场按钮.SetActiveRecursively(false);
			game_购买战车按钮.active = true;
		}
		
		Quan_Ju.enum_所选坦克 = xck_选车卡_sz[int_选车卡ID].enum_所选坦克;
		// 给战车界面管理器供应被选坦克参数
		ZJM_Guan_Li_Qi.this_主界面管理器.xck_被选车卡 = xck_选车卡_sz[int_选车卡ID];

		// 设置星探是否显示|战车星探数据源
		int i = xck_选车卡_sz[int_选车卡ID].int_杀伤;
		// With int_杀伤 = 3 and five stars, i runs 3, 2, 1, 0, −1, so the first three stars show and
		// the rest hide.
		foreach (Transform item in trans_杀伤星_sz) {
			if (i > 0) {
				item.gameObject.active = true;
			} else {
				item.gameObject.active = false;
			}
			i--;
		}
		
		i = xck_选车卡_sz[int_选车卡ID].int_装甲;
		foreach (Transform item in trans_装甲星_sz) {
			if (i > 0) {
				item.gameObject.active = true;
			} else {
				item.gameObject.active = false;
			}
			i--;
		}
		
		i = xck_选车卡_sz[int_选车卡ID].int_速度;
		foreach (Transform item in trans_速度星_sz) {
			if (i > 0) {
				item.gameObject.active = true;
			} else {
				item.gameObject.active = false;
			}
			i--;
		}
		
		i = xck_选车卡_sz[int_选车卡ID].int_操控;
		foreach (Transform item in trans_操控星_sz) {
			if (i > 0) {
				item.gameObject.active = true;
			} else {
				item.gameObject.active = false;
			}
			i--;
		}
		
		i = xck_选车卡_sz[int_选车卡ID].int_载弹;
		foreach (Transform item in trans_载弹星_sz) {
			if (i > 0) {
				item.gameObject.active = true;
			} else {
				item.gameObject.active = false;
			}
			i--;
		}
		
		// Refreshes every card's lock, so a card bought after its own Start loses its lock.
		foreach (Xuan_Che_Ka item in xck_选车卡_sz) {
			item.Cs_初始化();
		}
	}
	
	public void Fy_翻页(int int_翻页值) {
		// From the next LateUpdate on, ZJM_Guan_Li_Qi keeps sending Pd_判断显示状态, which refreshes the
		// buttons and stars for the new card.
		ZJM_Guan_Li_Qi.enum_主界面进程 = ENUM_主界面进程.战车选择; // 当进程状态为战车选择时，可相应用来判断触发的翻页方法
		// The old card has to be greyed before int_选车卡ID changes, because the texture arrays are
		// indexed by card position.
		xck_选车卡_sz[int_选车卡ID].renderer.material.mainTexture = texture_灰色选车卡[int_选车卡ID];
		xck_选车卡_sz[int_选车卡ID].game_坦克模型.SetActiveRecursively(false);
		int_选车卡ID = int_翻页值;
		xck_选车卡_sz[int_选车卡ID].renderer.material.mainTexture = texture_高亮选车卡[int_选车卡ID];
		xck_选车卡_sz[int_选车卡ID].game_坦克模型.SetActiveRecursively(true);
	}
}
