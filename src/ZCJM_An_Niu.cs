using UnityEngine;

//这个脚本挂载到按钮物体上
public class ZCJM_An_Niu : MonoBehaviour
{
  //按键状态决策，按键后的进程枚举
  public ENUM_战场进程 enum_战场进程;

  /// <summary>
  /// 通知函数 Jf_击发 。用于脚本挂载的物体被点击时发送通知信息。
  /// 点击后播放声音，并且进程切换为enum_战场进程（挂载时为加入的变量）。
  /// </summary>
  public void Jf_击发()
  {
    // Sets the battle state that the battlefield manager reacts to; the button's own click sound
    // plays first.
    Zhan_Chang_Guan_Li.this_战场管理器.audio_界面音效.Play();
    Zhan_Chang_Guan_Li.enum_战场进程 = enum_战场进程;
  }
}
