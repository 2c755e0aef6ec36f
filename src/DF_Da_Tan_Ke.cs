/*
 * Drives a stationary enemy with several turrets that aim at the player tank and fire shells once
 * loaded. Start appends this transform to the battle manager's shared enemy array, which Dao_Dan
 * scans for splash damage, and caches the player transform. Each Update refills every turret's
 * load and then runs Gj_攻击行为, which turns turrets and barrels and calls Kh_开火 with a muzzle index.
 * The per-turret arrays must be at least as long as trans_炮塔_sz, and trans_炮口_sz needs two muzzles
 * per turret.
 */
using UnityEngine;


public class DF_Da_Tan_Ke : MonoBehaviour {

    public int AddMoney;

    /// <summary>
    /// Left at 0 with an upper bound of 360, the yaw clamp in Gj_攻击行为 covers the whole turn.
    /// </summary>
    float float_转塔下限;

    float float_转塔上限 = 360;

    float float_仰角上限 = 330;

    float float_仰角下限 = 30;

    float float_炮塔转速 = 50;

    float float_警觉半径 = 50;

    public int int_HP;

    public int[] int_攻击力;

    public Pao_Dan[] pd_炮弹;

    public float[] float_装弹值;

    public float[] float_装弹速度;

    public float[] float_装弹总量;

    public Transform[] trans_炮塔_sz;

    public Transform[] trans_炮管_sz;

    public Transform[] trans_炮口_sz;

    public Transform trans_地图坐标;

    public Transform trans_开火火花;

    public Transform trans_坦克废墟;

    bool bool_攻击状态;

    Vector3 v3_当前角度;

    Vector3 v3_目标角度;
    
    Transform trans_我方坦克;

    Transform[] trans_敌方坦克临时_sz;

	void Start () {

        // Reward grows with the stage index: with 关卡ID 2 and a roll of 320 it is 320 * 3 / 2 = 480
        // in integer math.
        AddMoney = Random.Range(300, 350) * (Quan_Ju.int_所选关卡ID + 1) / 2;

        name = "敌方坦克";

        trans_敌方坦克临时_sz = Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz;

        // Arrays cannot grow, so a copy one slot longer replaces the shared array and this
        // transform fills the last slot; slots of destroyed tanks stay in place and compare equal
        // to null.
        Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz = new Transform[trans_敌方坦克临时_sz.Length + 1];

        for (int i = 0; i < trans_敌方坦克临时_sz.Length; i++)
        {
            Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz[i] = trans_敌方坦克临时_sz[i];
        }

        Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz[trans_敌方坦克临时_sz.Length] = transform;

        trans_地图坐标.parent = null;

        trans_地图坐标.position = new Vector3(transform.position.x, -45, transform.position.z);

        trans_地图坐标.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        trans_我方坦克 = WF_Tan_Ke.this_我方坦克.transform;
        
	}
	
	void Update () {

        for (int i = 0; i < trans_炮塔_sz.Length; i++)
        {
            // The <= test lets the load overshoot 装弹总量 by one frame's step, which is what the >
            // test in Gj_攻击行为 waits for.
            if (float_装弹值[i] <= float_装弹总量[i])
            {
                float_装弹值[i] += float_装弹速度[i] * Time.deltaTime;
            }
        }

        Gj_攻击行为();
	}

    void Gj_攻击行为()
    {
        // At exactly the alert radius neither branch runs and the previous state is kept; a flag
        // set by Bg_被攻击 is cleared here on the next frame if the player is farther than the
        // radius.
        if (Vector3.Distance(transform.position, trans_我方坦克.position) < float_警觉半径)
        {
            bool_攻击状态 = true;
        }
        else if (Vector3.Distance(transform.position, trans_我方坦克.position) > float_警觉半径)
        {
            bool_攻击状态 = false;
        }

        if (bool_攻击状态)
        {
            foreach (Transform t in trans_炮塔_sz)
            {
                v3_当前角度 = t.localEulerAngles;

                t.LookAt(trans_我方坦克);

                // Only the LookAt yaw, turned half a turn, is kept as the target; MoveTowards
                // works on raw degrees, so going from 350 toward 10 the turret sweeps down through
                // 180 rather than across 0.
                t.localEulerAngles = new Vector3(0, t.localEulerAngles.y + 180);

                v3_目标角度 = t.localEulerAngles;

                t.localEulerAngles = new Vector3(0, Mathf.Clamp(Mathf.MoveTowards(v3_当前角度.y, v3_目标角度.y, float_炮塔转速 * Time.deltaTime), float_转塔下限, float_转塔上限));
            }

            foreach (Transform t in trans_炮管_sz)
            {
                v3_当前角度 = t.localEulerAngles;

                t.LookAt(trans_我方坦克);

                v3_目标角度 = t.localEulerAngles;

                // Pitch uses MoveTowardsAngle, so it takes the short way across 0/360; y is pinned
                // at 180.
                t.localEulerAngles = new Vector3(Mathf.MoveTowardsAngle(v3_当前角度.x, v3_目标角度.x, float_炮塔转速 * Time.deltaTime), 180);

                // Euler x reads 0..360: a value from 180 up to 330 becomes 330, and one above 30
                // but under 180 becomes 30. For example, 300 becomes 330 and 45 becomes 30, so
                // only [330, 360) and [0, 30] remain.
                if (t.localEulerAngles.x < float_仰角上限)
                {
                    if (t.localEulerAngles.x >= 180)
                    {
                        t.localEulerAngles = new Vector3(float_仰角上限, t.localEulerAngles.y);
                    }
                }
                if (t.localEulerAngles.x > float_仰角下限)
                {
                    if (t.localEulerAngles.x < 180)
                    {
                        t.localEulerAngles = new Vector3(float_仰角下限, t.localEulerAngles.y);
                    }
                }
            }

            for (int i = 0; i < trans_炮塔_sz.Length; i++)
            {
                if (float_装弹值[i] > float_装弹总量[i])
                {
                    // Random.Range with ints excludes 2, so turret i uses muzzle 2i or 2i+1, e.g.
                    // turret 1 uses muzzle 2 or 3.
                    int j = i*2+ Random.Range(0, 2);
                    Ray r = new Ray(trans_炮管_sz[i].position, (trans_炮口_sz[j].position - trans_炮管_sz[i].position));
                    RaycastHit rh;
                    // Fires only when no collider lies on the segment from the barrel to the
                    // chosen muzzle.
                    if (!Physics.Raycast(r, out rh, Vector3.Distance(trans_炮口_sz[j].position, trans_炮管_sz[i].position)))
                    {
                        Kh_开火(j);
                    }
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
            if (Zhan_Chang_Guan_Li.this_战场管理器.int_过关条件 == 1)
            {
                Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量 -= 1;
            }
            
            She_Xian_Ji.this_主摄像机.text_歼敌数.text = "Kills：" + (Zhan_Chang_Guan_Li.this_战场管理器.int_敌人总数 - Zhan_Chang_Guan_Li.this_战场管理器.int_敌人残量) + "/" + Zhan_Chang_Guan_Li.this_战场管理器.int_敌人总数;

            Quan_Ju.AddMoney(AddMoney);

            Destroy(trans_地图坐标.gameObject);

            Destroy(gameObject);
        }
    }

    void Kh_开火(int i)
    {
        Ray r = new Ray(trans_炮口_sz[i].position, trans_炮口_sz[i].forward);

        RaycastHit rh;

        // A shot is spent only when the first collider along the muzzle's forward axis is named
        // 我方坦克, so a blocked line keeps the load.
        if (Physics.Raycast(r, out rh))
        {
            if (rh.collider.name == "我方坦克")
            {
                // i / 2 maps a muzzle back to its turret, e.g. muzzle 3 to turret 1; each shot
                // costs 1 load.
                float_装弹值[i / 2] -= 1;

                Instantiate(trans_开火火花, trans_炮口_sz[i].position, trans_炮口_sz[i].rotation);

                v3_当前角度 = trans_炮口_sz[i].localEulerAngles;

                // The muzzle tilts by up to ±5° and ±7° only while the shell spawns, giving it
                // spread, and is then restored.
                trans_炮口_sz[i].localEulerAngles = new Vector3(Random.Range(-5f, 5f), Random.Range(-7f, 7f));

                Pao_Dan pao_Dan = (Pao_Dan)Instantiate(pd_炮弹[i / 2], trans_炮口_sz[i].position, trans_炮口_sz[i].rotation);

                pao_Dan.int_攻击力 = int_攻击力[i / 2];

                trans_炮口_sz[i].localEulerAngles = v3_当前角度;
            }
        }
    }

}
