/*
 * Spawns the player tank chosen in Quan_Ju.enum_所选坦克 and keeps this anchor trailing it. Awake maps
 * T_01 to T_05 onto indexes 0 to 4 of wftk_我方坦克_sz, so the array needs five prefabs, and any other
 * value leaves index 0. Start snaps the anchor to the tank, and FixedUpdate eases its position
 * over about 0.2 s and its angles axis by axis.
 */
using UnityEngine;


public class SXJ_Mao_Dian : MonoBehaviour {

    public WF_Tan_Ke[] wftk_我方坦克_sz;
	
    int int_实例id;

    Transform trans_坦克;

    Vector3 v3_位置反馈_ref;
    Vector3 v3_角度反馈_ref;

	void Awake () {

        switch(Quan_Ju.enum_所选坦克)
        {
            case ENUM_所选坦克.T_01:
                int_实例id = 0;
                break;

            case ENUM_所选坦克.T_02:
                int_实例id = 1;
                break;

            case ENUM_所选坦克.T_03:
                int_实例id = 2;
                break;

            case ENUM_所选坦克.T_04:
                int_实例id = 3;
                break;

            case ENUM_所选坦克.T_05:
                int_实例id = 4;
                break;
        }

        WF_Tan_Ke wftk = (WF_Tan_Ke)Instantiate(wftk_我方坦克_sz[int_实例id], transform.position, transform.rotation);

        trans_坦克 = wftk.transform;
    }

    void Start()
    {
        transform.position = trans_坦克.position;
    }

    void FixedUpdate()
    {
        // SmoothDamp carries its velocity between calls in v3_位置反馈_ref, so that field must persist
        // across frames.
        transform.position = Vector3.SmoothDamp(transform.position, trans_坦克.position, ref v3_位置反馈_ref, 0.2f);

        // Each axis keeps its own velocity in v3_角度反馈_ref; times are 0.1, 0.15 and 0.05 s.
        transform.eulerAngles = new Vector3(Mathf.SmoothDampAngle(transform.eulerAngles.x, trans_坦克.eulerAngles.x, ref v3_角度反馈_ref.x, 0.1f), Mathf.SmoothDampAngle(transform.eulerAngles.y, trans_坦克.eulerAngles.y, ref v3_角度反馈_ref.y, 0.15f), Mathf.SmoothDampAngle(transform.eulerAngles.z, trans_坦克.eulerAngles.z, ref v3_角度反馈_ref.z, 0.05f));
    }
}
