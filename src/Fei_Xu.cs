/*
 * Removes a wreck in two steps unless bool_不灭 is set: three seconds in, child rigidbodies get drag
 * and lose their colliders, and one second later the object is destroyed.
 */
using UnityEngine;


public class Fei_Xu : MonoBehaviour {

    public bool bool_不灭;

    bool bool_消除;

	void Start () {
	    
        if (!bool_不灭)
        {
            InvokeRepeating("Xy_消隐", 3f, 1);
        }
	}
	
	void Xy_消隐()
    {
        if (bool_消除)
        {
            Destroy(gameObject);
        }

        bool_消除 = true;

        foreach (Rigidbody r in GetComponentsInChildren<Rigidbody>())
        {
            r.drag = 1;

            r.collider.enabled = false;
        }
    }
}
