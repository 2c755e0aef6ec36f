/*
 * Flies a homing missile toward a random ground point near the player tank's attack anchor. It
 * deals splash damage to registered enemy tanks when it hits something or when its 3-second timer
 * runs out. Start picks the point and spawns a marker 40 units below it. Both the hit in Update
 * and Xh_销毁自己 release the smoke children, spawn the explosion and let the marker's particles
 * finish.
 */
using UnityEngine;


public class Dao_Dan : MonoBehaviour {

    public Transform tran_爆炸;

    public Transform tran_攻击坐标;

    Transform tran_当前攻击坐标;

    public int int_攻击力=10;

    public float float_转角速度=100;

    public float float_飞行速度=20;

    Vector3 v3_目标位置;

	void Start () {

        Vector2 v2_半径= Random.insideUnitCircle * 5;

        // The target is within 5 units of the anchor in x/z, at y 0.
        v3_目标位置 = new Vector3(WF_Tan_Ke.this_我方坦克.trans_攻击锚点.position.x+v2_半径.x, 0, WF_Tan_Ke.this_我方坦克.trans_攻击锚点.position.z + v2_半径.y);

        tran_当前攻击坐标 = (Transform)Instantiate(tran_攻击坐标, v3_目标位置 - Vector3.up * 40, transform.rotation);

        Invoke("Xh_销毁自己", 3);
	}
	
	void Update () {

        int i = 0;
        
        float f_当前距离;

        RaycastHit rh;

        Vector3 v3_前一位置 = transform.position;

        Vector3 v3_当前向量;

        Vector3 v3_前一角度 = transform.eulerAngles;

        transform.LookAt(v3_目标位置);

        Vector3 v3_目标角度 = transform.eulerAngles;

        // Each Euler component turns toward the LookAt angles at up to 100°/s, then the missile
        // advances 20 units/s along its new forward.
        transform.eulerAngles = new Vector3(Mathf.MoveTowardsAngle(v3_前一角度.x, v3_目标角度.x, float_转角速度 * Time.deltaTime), Mathf.MoveTowardsAngle(v3_前一角度.y, v3_目标角度.y, float_转角速度 * Time.deltaTime), Mathf.MoveTowardsAngle(v3_前一角度.z, v3_目标角度.z, float_转角速度 * Time.deltaTime));

        transform.Translate(Vector3.forward * float_飞行速度 * Time.deltaTime);

        v3_当前向量= transform.position - v3_前一位置;

        f_当前距离= v3_当前向量.magnitude;

        // The ray covers exactly this frame's movement, so the whole path is tested rather than
        // only the end point.
        if (Physics.Raycast(v3_前一位置, v3_当前向量, out rh, f_当前距离))
        {
            // Damages every registered enemy tank within 10 units of the hit point; the null check
            // skips slots of destroyed tanks.
            foreach (Transform t in Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz)
            {
                if (t != null)
                {
                    if (Vector3.Distance(t.position, rh.point) < 10)
                    {
                        t.SendMessage("Bg_被攻击", int_攻击力, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            // Detaching a child shifts the next one into index i, so i advances only past children
            // that stay.
            while (i < transform.childCount)
            {
                Transform t1 = transform.GetChild(i);

                if (t1.name == "Smoke")
                {
                    t1.parent = null;

                    // Smoke stops emitting and destroys itself once its particles fade, outliving
                    // the missile.
                    t1.particleEmitter.emit = false;

                    t1.GetComponent<ParticleAnimator>().autodestruct = true;
                }
                else
                {
                    i++;
                }
            }

            Instantiate(tran_爆炸, rh.point, transform.rotation);

            tran_当前攻击坐标.GetComponent<ParticleAnimator>().autodestruct = true;

            Destroy(gameObject);
        }
	}

    void Xh_销毁自己()
    {
        int i = 0;

        foreach (Transform t in Zhan_Chang_Guan_Li.this_战场管理器.trans_敌方坦克_sz)
        {
            if (t != null)
            {
                // Applies the same blast, centered on the missile itself when the timer ends.
                if (Vector3.Distance(t.position, transform.position) < 10)
                {
                    t.SendMessage("Bg_被攻击", int_攻击力, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        while (i < transform.childCount)
        {
            Transform t = transform.GetChild(i);

            if (t.name == "Smoke")
            {
                t.parent = null;

                t.particleEmitter.emit = false;

                t.GetComponent<ParticleAnimator>().autodestruct = true;
            }
            else
            {
                i++;
            }
        }
       
        Instantiate(tran_爆炸, transform.position, transform.rotation);

        tran_当前攻击坐标.GetComponent<ParticleAnimator>().autodestruct = true;

        Destroy(gameObject);
    }


}
