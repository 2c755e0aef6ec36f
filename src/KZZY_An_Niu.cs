/*
 * Requests an air strike when 暂停许可 is set, playing the interface sound first. It needs a support
 * charge and spends one only if Kong_Zhong_Zhi_Yuan is charged to 10; below that, its Update
 * clears zhiyuan on every frame.
 */
using UnityEngine;


public class KZZY_An_Niu : MonoBehaviour {
    
    public void Jf_击发()
    {
        if (Zhan_Chang_Guan_Li.this_战场管理器.bool_暂停许可) 
        {
            Zhan_Chang_Guan_Li.this_战场管理器.audio_界面音效.Play();         
            if (WF_Tan_Ke.this_我方坦克.int_空中支援数 <=0)
            {
                return;
            }
            if (!Kong_Zhong_Zhi_Yuan.zhiyuan)
            {
                Kong_Zhong_Zhi_Yuan.zhiyuan = true;
                if (Kong_Zhong_Zhi_Yuan.zhuangdanzhi >= 10 && WF_Tan_Ke.this_我方坦克.int_空中支援数 > 0)
                {
                    WF_Tan_Ke.this_我方坦克.int_空中支援数 -= 1;
                }
            }            
        }     
    }
}
