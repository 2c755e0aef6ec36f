/*
 * Keeps the game's global state in static fields and saves or loads it through PlayerPrefs.
 * Gat_读取存档 rebuilds the price tables, then reads money, activation, the level and tank unlock
 * flags and the first-run flag. It then forces the first level and the first tank open. Set_存储记录
 * writes the same keys back, storing each bool as 0 or 1. AddMoney and CostMoney change Money and
 * save only that key at once.
 */
using UnityEngine;
using ENUM;

public class Quan_Ju : MonoBehaviour {
	public static int int_激活 = 0;
	
	public static int int_关卡数 = 5; // int类型_关卡数
	public static ENUM_所选坦克 enum_所选坦克; // enum类型_玩家所选坦克
	public static int int_所选关卡ID = 0; // int类型_所选关卡
	public static bool bool_屏蔽界面操控; // 于Start()中打开
	
	
	// int - PlayerPrefs
	public static bool bool_声音开启 = true; // bool类型_启用声音
	public static bool bool_重力开启 = false;
	public static bool bool_非第一次 = false; // bool类型_是否是第一次进入游戏
	
	
	// bool - PlayerPrefs
	public static bool[] bool_选车卡开启_sz = new bool[5]; // bool数组类型_选车卡开启实例
	/// <summary>
	/// Sized from int_关卡数 when the class is initialized, so a later change to int_关卡数 does not
	/// resize it.
	/// </summary>
	public static bool[] bool_关卡开启_sz = new bool[int_关卡数]; // bool类型_关卡开启实例
	
	
	// explict - PlayerPrefs's value
	public static int Money = 0;
	public static int[] Price_Tank;
	public static int[] Price_Bullets;
	public static int[] Price_Air;
	public static bool IsPaying = false;
	public static JiFeiType JFtype;
	
	public static int TestPayResult = 0;
	
	public static void Set_存储记录() {
		PlayerPrefs.SetInt("Money", Money);
		PlayerPrefs.SetInt("激活", int_激活);
		for (int i=0; i<bool_关卡开启_sz.Length; i++) {
			// Keys are the name plus the index, for example 关卡开启0 through 关卡开启4.
			PlayerPrefs.SetInt("关卡开启" + i, System.Convert.ToInt32(bool_关卡开启_sz[i]));
		}
		for (int i=0; i<bool_选车卡开启_sz.Length; i++) {
			PlayerPrefs.SetInt("选车卡开启" + i, System.Convert.ToInt32(bool_选车卡开启_sz[i]));
		}
		PlayerPrefs.SetInt("非第一次", System.Convert.ToInt32(bool_非第一次));
	}
	
	public static void Gat_读取存档() {
		GetPrice();
		Money = PlayerPrefs.GetInt("Money", 0);
		int_激活 = PlayerPrefs.GetInt("激活", 0);
		for (int i=0; i<bool_关卡开启_sz.Length; i++) {
			bool_关卡开启_sz[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("关卡开启" + i, 0));
		}
		for (int i=0; i<bool_选车卡开启_sz.Length; i++) {
			bool_选车卡开启_sz[i] = System.Convert.ToBoolean(PlayerPrefs.GetInt("选车卡开启" + i, 0));
		}
		// 加载时重置默认0值为true，这样以来，第一个关卡和第一辆出厂的战车得以开启
		bool_关卡开启_sz[0] = true;
		bool_选车卡开启_sz[0] = true;
		bool_非第一次 = System.Convert.ToBoolean(PlayerPrefs.GetInt("非第一次", 0));
	}
	
	
	/// <summary>
	/// Writes num in decimal, left-padded with zeros to digit characters; a longer number is kept
	/// whole. Example: num 42, digit 5 builds "42" with i = 2, i becomes 3, and zeros are added for
	/// i = 3, 4, 5, giving "00042". For num 0 the result is digit zeros.
	/// </summary>
	public static string Xs_写数(int num, int digit) {
		int i = 0;
		int temp = num;
		string ss = string.Empty;
		
		for(;temp > 0; temp /= 10) {
			i++;
		}
		
		if (i > digit) {
			digit = i;
		}
		
		i = 0;
		while(num > 0 && i < digit) {
			i++;
			temp = num % 10;
			num /= 10;
			ss = temp + ss;
		}
		
		i++;
		for (; i < digit+1; i++) {
			ss = "0" + ss;
		}
		return ss;
	}
	
	//以进度来设置价格	
	static void GetPrice()
	{
		// Tank prices grow with the square of the index: 0, 1000, 4000, 9000, 16000, so the first
		// tank is free.
		Price_Tank = new int[5];
		for (int i =0;i<Price_Tank.Length;i++)
		{
			Price_Tank[i] = i*i*1000;
		}
		// Bullet prices run 50 to 250, and air prices 200 to 1000, in equal steps.
		Price_Bullets = new int[5];
		for (int i =0;i<Price_Bullets.Length;i++)
		{
			Price_Bullets[i] = (i+1)*50;
		}
		Price_Air = new int[5];
		for (int i =0;i<Price_Air.Length;i++)
		{
			Price_Air[i] = (i+1)*200;
		}
	}
	
	public static void AddMoney(int add)
	{
		Money += add;
		PlayerPrefs.SetInt("Money", Money);
	}
	
	public static void CostMoney(int cost)
	{
		// A cost larger than Money is skipped rather than partly charged, but Money is still
		// saved.
		if (cost <= Money) {
			Money -= cost;
		}
		
		if(Money < 0)
		{
			Money = 0;
		}
		
		PlayerPrefs.SetInt("Money", Money);
	}
}
