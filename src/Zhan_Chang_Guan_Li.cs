/*
 * Runs the battle scene as a state machine driven by the static enum_战场进程. Awake sets the enemy
 * count and loads the save, and Start switches the state to in-game. Each Update runs the step for
 * the current state, and most steps then park the state in 切换完毕 so they run only once. Other
 * scripts, the Escape key and switching away from the app change the state. The panels and buttons
 * live on the She_Xian_Ji camera object and are shown or hidden for each state.
 */
using UnityEngine;

public class Zhan_Chang_Guan_Li : MonoBehaviour { //这个脚本放置在战场0里
	/// <summary>
	/// Static so other scripts can ask for a transition by assigning it; Update acts on the new
	/// value in the next frame.
	/// </summary>
	public static ENUM_战场进程 enum_战场进程;
	
	public int int_敌人残量; //敌方平民攻击共测试		 主要数据计算基础
	public int int_敌人总数; //主要数据计算基础
	public int int_过关条件; //通关经典存在判定0=击毁全部敌人，1=达成任意击毁条件
	public Transform[] trans_敌方坦克_sz; //主要数据计算基础
	public Transform[] trans_敌方复活锚点_sz; //主要数据计算基础
	public AudioSource audio_界面音效;
	
	public bool bool_坦克控制许可 = true;//加载进此脚本中
	/// <summary>
	/// Cleared while a pause, win or lose panel is up; it gates both the Escape-opened pause and
	/// the pause on switching away.
	/// </summary>
	public bool bool_暂停许可 = true;//加载进此脚本中
		
	private She_Xian_Ji sxj_主摄像机;
	/// <summary>
	/// Set in Awake so other scripts can reach the single instance in the scene.
	/// </summary>
	public static Zhan_Chang_Guan_Li this_战场管理器=null ;
	void Awake() {
		this_战场管理器 = this;
		if(int_过关条件 == 0) {
			// Clear-all mode needs ten kills per scene index, so scene 3 gives 30; any other mode
			// wins after one kill.
			int_敌人残量 = 10 * Application.loadedLevel;
		} else {
			int_敌人残量 = 1;
		}
		int_敌人总数 = int_敌人残量;
		Quan_Ju.Gat_读取存档();
	}
	
	void Start () {		
		Adunion4Unity.Instance.showBannerAd(1);
		sxj_主摄像机 = She_Xian_Ji.this_主摄像机;
		enum_战场进程 = ENUM_战场进程.进入游戏中;
	}
	
	/// <summary>
	/// The zero check runs before the switch every frame, so once no enemies remain the win panel
	/// overrides whatever state was set.
	/// </summary>
	void Update () {		
		//判定任务胜利
		if( int_敌人残量<=0 ) { enum_战场进程 = ENUM_战场进程.胜利面板; }
		//状态机管理
		switch(enum_战场进程) {
			case ENUM_战场进程.进入游戏中 :
				bool_暂停许可 = true;
				Dj_冻结全部();
				Quan_Ju.bool_屏蔽界面操控 = false;
				sxj_主摄像机.game_暂停按钮.active = true;
				sxj_主摄像机.game_炮塔控制盘.active = true;
				sxj_主摄像机.game_炮弹按钮.SetActiveRecursively(true);
				sxj_主摄像机.game_导弹按钮.SetActiveRecursively(true);
				
				// Restores normal time, since the pause states set it to 0.
				Time.timeScale=1;
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.打开暂停面板 :
			 	Adunion4Unity.Instance.showInterstitialAd("gamepause");
				bool_暂停许可 = false;
				Dj_冻结全部();
				sxj_主摄像机.game_暂停面板.SetActiveRecursively(true);
				Time.timeScale=0;
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;

			// This state does not move on to 切换完毕, so its steps run again on every frame until
			// another state is set.
			case ENUM_战场进程.失败面板  :
				bool_暂停许可 = false;
				Dj_冻结全部();
				bool_坦克控制许可 = false;

				sxj_主摄像机.game_失败面板.SetActiveRecursively(true);
				sxj_主摄像机.game_暂停按钮.active = false;
				sxj_主摄像机.game_炮塔控制盘.active = false;
				sxj_主摄像机.game_炮弹按钮.SetActiveRecursively(false);
				sxj_主摄像机.game_导弹按钮.SetActiveRecursively(false);
				
				Quan_Ju.Set_存储记录(); //当场景切换时，自动保存记录存档
			break;
			case ENUM_战场进程.胜利面板  :
			   	Adunion4Unity.Instance.showInterstitialAd("gamegift");
				bool_暂停许可 = false;
				Dj_冻结全部();
				bool_坦克控制许可 = false;
				
				sxj_主摄像机.game_胜利面板.SetActiveRecursively(true);
				sxj_主摄像机.game_暂停按钮.active = false;
				sxj_主摄像机.game_炮塔控制盘.active = false;
				sxj_主摄像机.game_炮弹按钮.SetActiveRecursively(false);
				sxj_主摄像机.game_导弹按钮.SetActiveRecursively(false);
			
				// Resetting the count stops the zero check at the top of Update from re-entering
				// this state in the next frame.
				int_敌人残量 = int_敌人总数;
				// Integer reward of 100 per level number: ID 0 gives 100, and ID 2 gives 200*3/2 =
				// 300.
				int int_关卡获得的钱=200*(Quan_Ju.int_所选关卡ID+1)/2;
				sxj_主摄像机.WinAddMoneyMesh.text =int_关卡获得的钱 .ToString();	
				Quan_Ju.AddMoney(int_关卡获得的钱);
				
				foreach(Transform tran in trans_敌方坦克_sz) {
					if(tran != null) {	tran.gameObject.SetActiveRecursively(false);	}
					
				}
				//给关卡开启数组赋值
				if(Application.loadedLevel < Quan_Ju.int_关卡数) {
					// Set only when the scene index is below Quan_Ju.int_关卡数; the entry at that
					// index is the one that gets set.
					Quan_Ju.bool_关卡开启_sz[Application.loadedLevel] = true;
				}
				Quan_Ju.Set_存储记录();
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.确定胜利 :
				Time.timeScale=1;
				Quan_Ju.Set_存储记录();//新增 新增保存记录
				// The record is saved first, then the next scene by build index is loaded.
				Application.LoadLevel(Application.loadedLevel + 1);		
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.再挑战 :
				Time.timeScale=1;
				Application.LoadLevel(Application.loadedLevel);
			break;
			case ENUM_战场进程.回主菜单 :
				Time.timeScale=1;
				Application.LoadLevel("主界面");
			break;
				
			case ENUM_战场进程.返回主菜单 :
				Time.timeScale=1;
				Application.LoadLevel("主界面");
			break;
			
			case ENUM_战场进程.激活面板 :
				Dj_冻结全部();
				sxj_主摄像机.game_激活面板.SetActiveRecursively(true);
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.激活中 :
				
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.退出游戏:
				Application.Quit();
			break;
			case ENUM_战场进程.切出式暂停:
				bool_暂停许可 = false;
				Dj_冻结全部();
				sxj_主摄像机.game_切出式暂停面板.SetActiveRecursively(true);
				Time.timeScale=0;
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.购买炮弹 :
				// The selected tank minus one indexes the price table, so T_01 reads entry 0. With
				// too little money nothing is bought, but the state still returns to idle.
				int	购买所需价格=Quan_Ju.Price_Bullets[(int)Quan_Ju.enum_所选坦克-1];
				if(购买所需价格 <= Quan_Ju.Money){
					Quan_Ju.CostMoney(购买所需价格);
					// Refills ammo to its starting value and updates the on-screen count to match.
					WF_Tan_Ke.this_我方坦克.int_弹药数=WF_Tan_Ke.this_我方坦克.int_弹药初始值;
					sxj_主摄像机.text_弹药数.text=string .Empty +WF_Tan_Ke.this_我方坦克.int_弹药数;
				}
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			
			case ENUM_战场进程.购买支援:
				int	购买所需价格1=Quan_Ju.Price_Air[(int)Quan_Ju.enum_所选坦克-1];
				if(购买所需价格1 <= Quan_Ju.Money){
					Quan_Ju.CostMoney(购买所需价格1);
					WF_Tan_Ke.this_我方坦克.int_空中支援数=WF_Tan_Ke.this_我方坦克.int_支援初始值;
					
				}
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			
			case ENUM_战场进程.确定购买支援 :
				
				sxj_主摄像机.购买支援窗口.SetActiveRecursively(false);
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.确定购买炮弹 :
				sxj_主摄像机.购买炮弹窗口.SetActiveRecursively(false);
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.取消购买支援 :
				
				sxj_主摄像机.购买支援窗口.SetActiveRecursively(false);
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			case ENUM_战场进程.取消购买炮弹 :
				sxj_主摄像机.购买炮弹窗口.SetActiveRecursively(false);
				enum_战场进程 = ENUM_战场进程.切换完毕;
			break;
			
			}
		//游戏中按Esc后的操控
		if(Input.GetKeyDown("escape") ) {

			// Pause, win and lose panels set bool_暂停许可 false, so they are listed here to keep
			// Escape working on those screens.
			if(bool_暂停许可 || sxj_主摄像机.game_切出式暂停面板.active || sxj_主摄像机.game_暂停面板.active || sxj_主摄像机.game_胜利面板.active || sxj_主摄像机.game_失败面板.active) {
				// A pause panel takes priority over the lose panel, and the lose panel over the
				// win panel. With none of them shown, Escape opens the pause panel.
				if(sxj_主摄像机.game_切出式暂停面板.active || sxj_主摄像机.game_暂停面板.active) { //退出暂停界面
					enum_战场进程 = ENUM_战场进程.进入游戏中;
				}
				else if(sxj_主摄像机.game_失败面板.active) { //退出当前战场
					enum_战场进程 = ENUM_战场进程.返回主菜单;
				}else if(sxj_主摄像机.game_胜利面板.active){
					enum_战场进程 = ENUM_战场进程.确定胜利;
				} else { //打开暂停面板
					enum_战场进程 = ENUM_战场进程.打开暂停面板;
				}
			}
		}
	}
	
	//切出游戏时进入切出式暂停（暂停、胜利、失败面板上不切换）
	void OnApplicationPause(bool bool_切出) {
		// Switches only when pausing is allowed, so an open pause, win or lose panel is left as it
		// is.
		if (bool_切出 && bool_暂停许可) { enum_战场进程 = ENUM_战场进程.切出式暂停; }
	}
	
	//全部冻结
	private void Dj_冻结全部() {
		sxj_主摄像机.game_暂停面板.SetActiveRecursively(false);
		sxj_主摄像机.game_失败面板.SetActiveRecursively(false);
		sxj_主摄像机.game_胜利面板.SetActiveRecursively(false);
		sxj_主摄像机.game_激活面板.SetActiveRecursively(false);
		sxj_主摄像机.game_切出式暂停面板.SetActiveRecursively(false);		
	}
}
