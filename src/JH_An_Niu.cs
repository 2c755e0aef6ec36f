/*
 * Exposes a public Jf_激发 method that does nothing.
 */
using UnityEngine;


public class JH_An_Niu : MonoBehaviour {

    public void Jf_激发()
    {

    }
}
