/*
 * Declares the enums shared by the menu and battle scripts. ENUM_战场进程 is the state read by
 * Zhan_Chang_Guan_Li.Update. Each ENUM_所选坦克 value minus one indexes the price tables, so 不可用 must
 * stay first at 0.
 */
using UnityEngine;
using System;//加载时间

//主界面进程整合
public enum ENUM_主界面进程{
	切换完毕,标题画面,主选单,设置,帮助,关于,更多游戏,退出游戏,
	战车选择,战场选择,购买提示,进入关卡,确定退出游戏,
	关闭购买提示,排行榜, 确定购买, 购买中, 网页开启确认面板,
	退出游戏弹网页确认面板, 弹网页后退出游戏, 游戏教学
}
//战车进程整合
public enum ENUM_所选坦克   { 不可用, T_01, T_02, T_03, T_04, T_05 }
//战斗场景进程
public enum ENUM_战场进程   { 
	进入游戏中, 打开暂停面板, 失败面板, 切换完毕, 再挑战, 返回主菜单, 胜利面板,
	确定胜利, 复活面板, 确定复活, 复活中, 激活面板, 确认激活, 激活中, 复活, 切出式暂停,
	退出游戏,回主菜单, 购买炮弹, 购买支援, 确定购买炮弹, 确定购买支援, 取消购买炮弹,
	取消购买支援	
}
//勾选器枚举
public enum ENUM_勾选器 { 声音勾选, 重力勾选 }

public enum JiFeiType { None, UnlockGame, Tank1, Tank2, Tank3, Tank4, Bullet, Missile }

//枚举命名空间：供 using ENUM; 引用，枚举仍为全局
namespace ENUM { }
