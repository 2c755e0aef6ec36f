/*
 * Hides the Win object and its children when Jf_激发 is called.
 */
using UnityEngine;

public class An_Niu : MonoBehaviour {
	
	public GameObject Win;
	
	public void Jf_激发 () {
		Win.SetActiveRecursively(false);
	}
}
