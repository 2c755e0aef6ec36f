/*
 * Adds to Quan_Ju.Money the integer parsed from the string that Adunion4Unity's linkTo returns.
 */
using UnityEngine;

public class Libao_Anniu : MonoBehaviour {
	
	public void Jf_激发() {
        string aadion = Adunion4Unity.Instance.linkTo("gaincoins");
        Quan_Ju.AddMoney(System.Int32.Parse(aadion));
	}
}
