/*
 * Copies Quan_Ju's tank flags, payment fields, activation and selected level into public fields
 * every frame so they can be inspected. When SetGuanQia is ticked, it replaces the level-unlock
 * array with SetGuan once and clears the tick.
 */
using UnityEngine;

public class QJdebug : MonoBehaviour {

	public bool[] TankOpen;
	public bool[] GuanOpen;
	public bool SetGuanQia;
	public bool[] SetGuan = new bool[5] ;
	public bool IsPaying;
	public JiFeiType JFtype;
	public int TestPayResult;
	
	public int Int所选关卡;
	public int Jihuo;
	
	// Use this for initialization
	void Start () {
		TankOpen = new bool[Quan_Ju.bool_选车卡开启_sz.Length];

	}
	
	// Update is called once per frame
	void Update () {
		for (int i=0;i<Quan_Ju.bool_选车卡开启_sz.Length;i++)
		{
			TankOpen[i] = Quan_Ju.bool_选车卡开启_sz[i];
		}
		IsPaying = Quan_Ju.IsPaying;
		JFtype = Quan_Ju.JFtype;
		TestPayResult = Quan_Ju.TestPayResult;
		Jihuo = Quan_Ju.int_激活;
		Int所选关卡 = Quan_Ju.int_所选关卡ID;
		if (SetGuanQia)
		{
			// This assigns the array itself, so SetGuan, GuanOpen and Quan_Ju share one array from
			// then on.
			Quan_Ju.bool_关卡开启_sz = SetGuan;
			SetGuanQia = false;
		}
		GuanOpen = Quan_Ju.bool_关卡开启_sz;
		
	}
}
