/*
 * Runs the main menu as a state machine. Buttons write the static enum_主界面进程, and LateUpdate runs
 * Jc_进程切换, which hides the panels and shows the one for that state. Most states then set 切换完毕 so
 * the switch happens only once. 战车选择 and 战场选择 stay set, so their screen gets Pd_判断显示状态 every frame
 * until another state is chosen. Other states show ads, save and quit, buy the selected tank or
 * load the chosen level. Update fits the UI camera's field of view to the aspect ratio.
 */
using UnityEngine;
using ENUM;

public class ZJM_Guan_Li_Qi : MonoBehaviour {
	
	public static ZJM_Guan_Li_Qi this_主界面管理器; // 主界面管理器，需赋予静态
	
	public static ENUM_主界面进程 enum_主界面进程; // 设置为静态以方便访问及设置
	
	public GameObject game_主选单; // 主选单
	public GameObject game_设置面板;
	public GameObject game_帮助面板;
	public GameObject game_关于面板;
	public GameObject game_游戏教学;
	public GameObject game_退出游戏确认面板;
	public GameObject game_战车选择界面;
	public GameObject game_战场选择界面;
	
	public AudioSource audio_按钮声音;
	
	public Xuan_Che_Ka xck_被选车卡;
	public Xuan_Che_Jie_Mian XuanCheJieMian;
	
	public Camera UiCamera;
    public GameObject HintWin;
	
	void Awake() {
		// A sleepTimeout of −1 is SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;
		this_主界面管理器 = this;
		enum_主界面进程 = ENUM_主界面进程.主选单;
	}
	void Start()
    {
        Adunion4Unity.Instance.showBannerAd(1);
    }
	void LateUpdate() {
		Jc_进程切换();
	}
	
	void Update() {
		// UiCamera
		float AspectRatio = (float)Screen.width/Screen.height;
		if (AspectRatio < 1.6f)	{
			int P_fieldOfView = (int)(115.56 - 31.75f * AspectRatio);
			UiCamera.fieldOfView = P_fieldOfView;
		}
		else {
            UiCamera.fieldOfView = 60f;
		}
	}
	
	void Dj_冻结全部() {
		game_主选单.SetActiveRecursively(false);
		game_设置面板.SetActiveRecursively(false);
		game_帮助面板.SetActiveRecursively(false);
		game_关于面板.SetActiveRecursively(false);
		game_游戏教学.SetActiveRecursively(false);
		game_退出游戏确认面板.SetActiveRecursively(false);
		game_战车选择界面.SetActiveRecursively(false);
		game_战场选择界面.SetActiveRecursively(false);
	}
    /// <summary>
    /// Same as Dj_冻结全部 but leaves the main menu visible, so the exit dialog appears over it.
    /// </summary>
    void Dj_冻结全部butMain()
    {
        game_设置面板.SetActiveRecursively(false);
        game_帮助面板.SetActiveRecursively(false);
        game_关于面板.SetActiveRecursively(false);
        game_游戏教学.SetActiveRecursively(false);
        game_退出游戏确认面板.SetActiveRecursively(false);
        game_战车选择界面.SetActiveRecursively(false);
        game_战场选择界面.SetActiveRecursively(false);
    }
	void Jc_进程切换() {
		switch (enum_主界面进程) {
			case ENUM_主界面进程.主选单:
				Dj_冻结全部();
				game_主选单.SetActiveRecursively(true);
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
			case ENUM_主界面进程.设置:
				Dj_冻结全部();
				game_设置面板.SetActiveRecursively(true);
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
			case ENUM_主界面进程.帮助:
				Dj_冻结全部();
				game_帮助面板.SetActiveRecursively(true);
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
			case ENUM_主界面进程.关于:
                
                Adunion4Unity.Instance.showInterstitialAd("gamescore");
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
            case ENUM_主界面进程.更多游戏:
                Adunion4Unity.Instance.linkTo("moregame");
                enum_主界面进程 = ENUM_主界面进程.切换完毕;
                break;
			case ENUM_主界面进程.退出游戏:
				// Saves progress first, because Application.Quit ends the game.
				Quan_Ju.Set_存储记录();
				Application.Quit(); // 退出整个游戏
				break;
			case ENUM_主界面进程.确定退出游戏:
                Adunion4Unity.Instance.showInterstitialAd("gameexit");
                Dj_冻结全部butMain();
				game_退出游戏确认面板.SetActiveRecursively(true);
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
			case ENUM_主界面进程.战车选择:
				Dj_冻结全部();
				game_战车选择界面.SetActiveRecursively(true);
				game_战车选择界面.SendMessage("Pd_判断显示状态");
				break;
			case ENUM_主界面进程.战场选择:
				Dj_冻结全部();
				game_战场选择界面.SetActiveRecursively(true);
				game_战场选择界面.SendMessage("Pd_判断显示状态");
				break;
			case ENUM_主界面进程.确定购买:
				// The price is checked here because CostMoney would skip a cost larger than Money
				// without any notice.
				if(Quan_Ju.Price_Tank[XuanCheJieMian.int_选车卡ID] <= Quan_Ju.Money)
				{
					BuyTank();
					Quan_Ju.CostMoney(Quan_Ju.Price_Tank[XuanCheJieMian.int_选车卡ID]);
				}else{
                    HintWin.SetActiveRecursively(true);
				}
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
			case ENUM_主界面进程.进入关卡:
				// On the first entry the tutorial is queued instead and the first-run flag is
				// saved, so the next 进入关卡 loads scene index level ID + 1.
				if (Quan_Ju.bool_非第一次) {
					Application.LoadLevel(Quan_Ju.int_所选关卡ID + 1);
					enum_主界面进程 = ENUM_主界面进程.切换完毕;
				} else {
					enum_主界面进程 = ENUM_主界面进程.游戏教学;
					Quan_Ju.bool_非第一次 = true;
					Quan_Ju.Set_存储记录();
				}
				break;
			case ENUM_主界面进程.游戏教学:
				Dj_冻结全部();
				game_游戏教学.SetActiveRecursively(true);
				enum_主界面进程 = ENUM_主界面进程.切换完毕;
				break;
		}
		
		// Escape goes back one step: level select to tank select, other panels to the main menu,
		// and from the main menu to the exit confirmation.
		if (Input.GetKeyDown("escape")) {
			if (game_战场选择界面.active) {
				enum_主界面进程 = ENUM_主界面进程.战车选择;
			} else {
				if (game_战车选择界面.active || game_关于面板.active || game_设置面板.active || game_帮助面板.active || game_退出游戏确认面板.active) {
					enum_主界面进程 = ENUM_主界面进程.主选单;
				} else {
					if (game_主选单.active) {
						enum_主界面进程 = ENUM_主界面进程.确定退出游戏;
					}
				}
			}
		}
	}
	
    void BuyTank()
    {
        // Marks the selected tank as unlocked both in Quan_Ju and on its card, saves, and swaps
        // the buy button for the enter button.
        Quan_Ju.bool_选车卡开启_sz[Xuan_Che_Jie_Mian.this_选车界面.int_选车卡ID] = true;
        xck_被选车卡.bool_可用 = true;
        xck_被选车卡.Cs_初始化();
        Quan_Ju.Set_存储记录();
        XuanCheJieMian.game_进入战场按钮.SetActiveRecursively(true);
        XuanCheJieMian.game_购买战车按钮.active = false;
    }
	
}
