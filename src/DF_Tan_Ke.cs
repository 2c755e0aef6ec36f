/*
 * Drives a mobile enemy tank that patrols around an anchor, engages the player tank within a
 * hysteresis range, fires bursts and respawns at a random anchor when its HP runs out. Start
 * registers the transform in the shared enemy array and records the starting HP and respawn
 * anchors. Each Update charges the load, then Yd_移动行为 steers toward a destination that Dw_定位目地点
 * rerolls every 2 to 5 seconds. Gj_攻击行为 then aims and starts Kh_开火, which re-invokes itself while
 * load remains.
 */
using UnityEngine;


public class DF_Tan_Ke : MonoBehaviour {

    public int AddMoney;

    /// <summary>
    /// Turret yaw is clamped to [35, 325], so it never points within 35° of local 0 on either side.
    /// </summary>
    float float_转塔下限 = 35;

    float float_转塔上限 = 325;

    float float_仰角上限 = 340;

    float float_仰角下限 = 10;

    float float_炮塔转速 = 40;

    float float_移动速度 = 4;

    float float_转向速度 = 40;

    /// <summary>
    /// At 45° of climb the speed factor in xqz_向前走 falls to zero.
    /// </summary>
    float float_最大爬坡仰角 = 45;

    /// <summary>
    /// Attack starts under 30 units and stops only beyond 60 (twice this radius).
    /// </summary>
    float float_警觉半径 = 30;

    float float_巡逻半径 = 150;

    float float_最大移动速度 = 7;

    public int int_HP;

    public int int_攻击力;

    public Pao_Dan pd_炮弹;

    float float_装弹值;

    public float float_装弹速度;

    public float float_装弹总量;

    public Transform trans_炮塔;

    public Transform trans_炮管;

    public Transform trans_炮口;

    public Transform trans_巡逻锚点;

    public Transform trans_地图坐标;

    public Transform trans_开火火花;

    public Transform trans_坦克废墟;

    /// <summary>
    /// Holds the starting HP, which Fh_复活 restores because the tank is reused rather than
    /// destroyed.
    /// </summary>
    int int_HP暂存;

    bool bool_攻击状态;

    Vector3 v3_起点;

    Vector3 v3_目的地;

    Vector3 v3_当前角度;

    Vector3 v3_目标角度;

    Transform trans_我方坦克;

    Transform[] trans_复活锚点_sz;

    Transform[] trans_敌方坦克临时_sz;

    void Start()
    {
        AddMoney = Random.Range(50, 70) * (Quan_Ju.int_所选关卡ID + 1) / 2;

        name = "敌方坦克";

        trans_敌方坦克临时_sz = Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz;

        Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz = new Transform[trans_敌方坦克临时_sz.Length+1];

        for (int i = 0; i < trans_敌方坦克临时_sz.Length; i++)
        {
            Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz[i]= trans_敌方坦克临时_sz[i];
        }

        Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz[trans_敌方坦克临时_sz.Length] = transform;

        // Detached so destinations stay around a fixed point instead of moving with the tank.
        trans_巡逻锚点.parent = null;

        trans_地图坐标.parent = null;

        trans_地图坐标.position = new Vector3(transform.position.x, -45, transform.position.z);

        trans_地图坐标.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        trans_复活锚点_sz = Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方复活锚点_sz;

        int_HP暂存 = int_HP;

        trans_我方坦克 = WF_Tan_Ke.this_我方坦克.transform;

        v3_起点 = transform.position;

        v3_目的地 = v3_起点;

        // Places the rigidbody's center of mass 3 units below the local origin.
        rigidbody.centerOfMass = new Vector3(0, -3, 0);
    }

    void Update()
    {
        if (float_装弹值 <= float_装弹总量)
        {
            // While a burst from Kh_开火 is pending the load does not refill, so the burst drains
            // it.
            if (!IsInvoking("Kh_开火"))
            {
                float_装弹值 += float_装弹速度 * Time.deltaTime;
            }
        }

        Yd_移动行为();

        Gj_攻击行为();
    }

    void Yd_移动行为()
    {
        // IsInvoking allows only one pending reroll, so a new destination comes 2 to 5 seconds
        // after the last.
        if (!IsInvoking("Dw_定位目地点"))
        {
            Invoke("Dw_定位目地点", Random.Range(2f, 5f));
        }

        v3_当前角度 = transform.eulerAngles;

        transform.LookAt(v3_目的地);

        v3_目标角度 = transform.eulerAngles;

        // Only yaw turns toward the destination, at up to 40°/s by the short way; x and z are kept
        // from before.
        transform.eulerAngles = new Vector3(v3_当前角度.x, Mathf.MoveTowardsAngle(v3_当前角度.y, v3_目标角度.y, float_转向速度 * Time.deltaTime), v3_当前角度.z);

        xqz_向前走();

        trans_地图坐标.position = new Vector3(transform.position.x, -45, transform.position.z);

        trans_地图坐标.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }

    void Dw_定位目地点()
    {
        Vector2 v2_半径 = Random.insideUnitCircle * float_巡逻半径;

        // The point lies within 150 units of the anchor, at the anchor's height.
        v3_目的地 = new Vector3(v2_半径.x,0,v2_半径.y)+ trans_巡逻锚点.position;

        // Farther than 300 units from the anchor, the tank returns at full speed 7; otherwise it
        // gets a random speed from 0 to 7 and may stand still.
        if (Vector3.Distance(transform.position, trans_巡逻锚点.position) > float_巡逻半径 * 2)
        {
            float_移动速度 = float_最大移动速度;
        }
        else
        {
            float_移动速度 = Random.Range(0, float_最大移动速度);
        }
    }

    void Gj_攻击行为()
    {
        // Between 30 and 60 units the state stays as it was, so a hit from Bg_被攻击 keeps the tank
        // engaged in that band.
        if (Vector3.Distance(transform.position, trans_我方坦克.position) < float_警觉半径)
        {
            bool_攻击状态 = true;
        }
        else if (Vector3.Distance(transform.position, trans_我方坦克.position) > float_警觉半径*2)
        {
            bool_攻击状态 = false;
        }

        if (bool_攻击状态)
        {
            v3_当前角度 = trans_炮塔.localEulerAngles;

            trans_炮塔.LookAt(trans_我方坦克);

            // The LookAt yaw is turned half a turn and pitch dropped; MoveTowards on raw degrees
            // then clamps into [35, 325], so a target of 10 stops at 35.
            trans_炮塔.localEulerAngles = new Vector3(0, trans_炮塔.localEulerAngles.y + 180);

            v3_目标角度 = trans_炮塔.localEulerAngles;

            trans_炮塔.localEulerAngles = new Vector3(0, Mathf.Clamp(Mathf.MoveTowards(v3_当前角度.y, v3_目标角度.y, float_炮塔转速 * Time.deltaTime), float_转塔下限, float_转塔上限));

            v3_当前角度 = trans_炮管.localEulerAngles;

            trans_炮管.LookAt(trans_我方坦克);

            v3_目标角度 = trans_炮管.localEulerAngles;

            trans_炮管.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(v3_当前角度.x, v3_目标角度.x, float_炮塔转速 * Time.deltaTime), 180);

            // x from 180 up to 340 becomes 340, and x above 10 but under 180 becomes 10, so pitch
            // stays in [340, 360) or [0, 10].
            if (trans_炮管.localEulerAngles.x < float_仰角上限)
            {
                if (trans_炮管.localEulerAngles.x >= 180)
                {
                    trans_炮管.localEulerAngles = new Vector3(float_仰角上限, trans_炮管.localEulerAngles.y);
                }
            }
            if (trans_炮管.localEulerAngles.x > float_仰角下限)
            {
                if (trans_炮管.localEulerAngles.x < 180)
                {
                    trans_炮管.localEulerAngles = new Vector3(float_仰角下限, trans_炮管.localEulerAngles.y);
                }
            }

            if (float_装弹值 > float_装弹总量)
            {
                // The ray runs from the hull origin to the muzzle, and the shot is taken only if
                // nothing lies on that segment.
                Ray r = new Ray(transform.position, trans_炮口.position - transform.position);
                RaycastHit rh;
                if (!Physics.Raycast(r, out rh, Vector3.Distance(trans_炮口.position, transform.position)))
                {
                    Kh_开火();
                }
            }
        }
    }

    void Bg_被攻击(int int_攻击力)
    {
        int_HP -= int_攻击力;
        bool_攻击状态 = true;

        if (int_HP <= 0)
        {
            Instantiate(trans_坦克废墟, transform.position, transform.rotation);

            //摧毁后，任务减少一个
            if (Zhan_Chang_Guan_Li.this_战场管理器.int_过关条件 == 0)
            {
                Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量 -= 1;
            }

            Quan_Ju.AddMoney(AddMoney);

            She_Xian_Ji.this_主摄像机.text_歼敌数.text = "Kills：" + (Zhan_Chang_Guan_Li.this_战场管理器.int_敌人总数 - Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量) + "/" + Zhan_Chang_Guan_Li.this_战场管理器.int_敌人总数;
            
            // The object is not destroyed; a wreck is spawned and this tank moves to a respawn
            // anchor, so its registry slot stays live.
            Fh_复活();
        }
    }

    void Fh_复活()
    {
        int_HP = int_HP暂存;

        bool_攻击状态 = false;

        // trans_复活锚点_sz must be non-empty; Random.Range excludes the upper bound, so the index
        // stays in range.
        int i = Random.Range(0, trans_复活锚点_sz.Length);
        
        transform.position = trans_复活锚点_sz[i].position;

        transform.eulerAngles = trans_复活锚点_sz[i].eulerAngles;
    }

    void Kh_开火()
    {
        Ray r = new Ray(trans_炮口.position, trans_炮口.forward);

        RaycastHit rh;

        if (Physics.Raycast(r, out rh))
        {
            if (rh.collider.name == "我方坦克")
            {
                float_装弹值 -= 1;

                Instantiate(trans_开火火花, trans_炮口.position, trans_炮口.rotation);

                v3_当前角度 = trans_炮口.localEulerAngles;

                trans_炮口.localEulerAngles = new Vector3(Random.Range(-5f, 5f), Random.Range(-7f, 7f));

                Pao_Dan pao_Dan = (Pao_Dan)Instantiate(pd_炮弹, trans_炮口.position, trans_炮口.rotation);

                pao_Dan.int_攻击力 = int_攻击力;

                trans_炮口.localEulerAngles = v3_当前角度;

                // With 装弹总量 3 and a load of 3.1, the shots leave 2.1 and then 1.1 and repeat every
                // 0.2 s, ending after the third shot leaves 0.1; a miss also ends the burst.
                if (float_装弹值 > 1)
                {
                    Invoke("Kh_开火", 0.2f);
                }
            }
        }
    }

    void xqz_向前走()
    {
        RaycastHit rh;

        // The factor is 1 - clamp(DeltaAngle(x, 0), 0, 45) / 45: x 350 gives 10 and 0.78 of 移动速度,
        // while x 20 gives -20, clamps to 0 and keeps full speed. The ray looks 4 units plus this
        // step ahead.
        if (Physics.Raycast(transform.position, transform.forward, out rh, 4 + Time.deltaTime * float_移动速度*(1-Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x,0),0,float_最大爬坡仰角)/float_最大爬坡仰角)))
        {
            // A hit within range blocks movement unless its tag is CanMove; with nothing ahead the
            // tank moves freely.
            if (rh.collider.tag == "CanMove")
            {
                transform.Translate(Vector3.forward * Time.deltaTime * float_移动速度*(1-Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x,0),0,float_最大爬坡仰角)/float_最大爬坡仰角));
            }
        }
        else
        {
            transform.Translate(Vector3.forward * Time.deltaTime * float_移动速度*(1-Mathf.Clamp(Mathf.DeltaAngle(transform.eulerAngles.x,0),0,float_最大爬坡仰角)/float_最大爬坡仰角));
        }
    }

}
