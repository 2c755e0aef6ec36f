/*
 * Runs air support through two static fields shared with KZZY_An_Niu: zhuangdanzhi charges for 10
 * seconds. Once zhiyuan is set, three Dao_Dan spawn within 10 units of this object every 0.5 s.
 * After the third volley times exceeds 2, so 9 missiles fly before both fields reset.
 */
using UnityEngine;

public class Kong_Zhong_Zhi_Yuan : MonoBehaviour
{

    public Dao_Dan daodan;
    private int times = 0;
    private float senttimer = 0;

    public static float zhuangdanzhi=0;
    public static bool zhiyuan = false;

    void Start()
    {
        // Static fields outlive scene loads, so Start resets them.
        zhiyuan = false;
        zhuangdanzhi = 0;
    }

    void Update()
    {
        if (zhuangdanzhi < 10)
        {
            zhiyuan = false;
            zhuangdanzhi += Time.deltaTime;
        }


        else if (zhiyuan&&WF_Tan_Ke.this_我方坦克.int_空中支援数>=0)
        {
            zhuangdanzhi = 10;
            
          
            senttimer += Time.deltaTime;
            if (senttimer > .5){
                for (int i = 0; i < 3; i++)
                {

                    Instantiate(daodan, transform.position + Random.insideUnitSphere * 10, Random.rotation);
                    
                }
                
            senttimer = 0;
            times ++;
            if (times > 2)
            {
                times = 0;
                zhiyuan = false;
                zhuangdanzhi = 0f;
            }
            }

        }
        
    }
}
