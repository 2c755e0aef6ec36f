/*
 * Moves a shell along its forward axis at 推进力 units per second and tests each frame's path with a
 * raycast. A hit on a collider named 敌方坦克 or 我方坦克 sends Bg_被攻击 with int_攻击力 and spawns the armor
 * explosion. Other hits spawn the plain explosion. The shell is destroyed on any hit or after 1
 * second.
 */
using UnityEngine;


public class Pao_Dan : MonoBehaviour {

    public int int_攻击力;

    public float float_推进力;

    public Transform tran_爆炸;

    public Transform trans_穿甲爆炸;

    void Start()
    {
        Invoke("Xh_销毁自己", 1);
    }

    void Update () {

        float f_当前距离;

        Vector3 v3_前一位置 = transform.position;

        RaycastHit rh;

        Vector3 v3_当前向量;

        transform.Translate(Vector3.forward * Time.deltaTime * float_推进力);

        v3_当前向量 = transform.position - v3_前一位置;

        f_当前距离 = v3_当前向量.magnitude;

        if (Physics.Raycast(v3_前一位置, v3_当前向量, out rh, f_当前距离))
        {
            if (rh.collider.name == "敌方坦克" || rh.collider.name == "我方坦克")
            {
                rh.collider.SendMessage("Bg_被攻击", int_攻击力, SendMessageOptions.DontRequireReceiver);

                Instantiate(trans_穿甲爆炸, rh.point, transform.rotation);
            }
            else
            {
                Instantiate(tran_爆炸, rh.point, transform.rotation);
            }

            Destroy(gameObject);
        }
	}

    void Xh_销毁自己()
    {
        Destroy(gameObject);
    }
}
