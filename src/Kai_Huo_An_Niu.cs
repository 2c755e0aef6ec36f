/*
 * Plays the interface sound and fires the player tank when 暂停许可 is set.
 */
using UnityEngine;


public class Kai_Huo_An_Niu : MonoBehaviour {

    public void Jf_击发()
    {
        if (Zhan_Chang_Guan_Li.this_战场管理器.bool_暂停许可)
        {
            Zhan_Chang_Guan_Li.this_战场管理器.audio_界面音效.Play();

            WF_Tan_Ke.this_我方坦克.Kh_开火();
        }
    }
}
