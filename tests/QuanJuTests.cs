/*
 * Calls the Quan_Ju statics directly, with PlayerPrefs.path set to the test's temp file, to check
 * save and load round trips, money persistence and number padding.
 */
using UnityEngine;
using Xunit;

public class QuanJuTests : Play
{
	[Fact]
	public void SaveSurvivesALoadAndPricesAreRebuilt()
	{
		PlayerPrefs.path = prefs;
		// The temp file starts empty, so loading gives defaults with only index 0 unlocked.
		Quan_Ju.Gat_读取存档();
		Assert.Equal(0, Quan_Ju.Money);
		Assert.Equal(new[] { true, false, false, false, false }, Quan_Ju.bool_关卡开启_sz);
		Assert.Equal(new[] { true, false, false, false, false }, Quan_Ju.bool_选车卡开启_sz);
		Assert.False(Quan_Ju.bool_非第一次);

		Quan_Ju.Money = 300;
		Quan_Ju.int_激活 = 1;
		Quan_Ju.bool_关卡开启_sz[2] = true;
		Quan_Ju.bool_选车卡开启_sz[4] = true;
		Quan_Ju.bool_非第一次 = true;
		Quan_Ju.Set_存储记录();
		// Clearing each field makes the reload prove it restores them.
		Quan_Ju.Money = 0;
		Quan_Ju.int_激活 = 0;
		Quan_Ju.bool_关卡开启_sz[2] = false;
		Quan_Ju.bool_选车卡开启_sz[4] = false;
		Quan_Ju.bool_非第一次 = false;
		PlayerPrefs.path = prefs;
		Quan_Ju.Gat_读取存档();

		Assert.Equal(300, Quan_Ju.Money);
		Assert.Equal(1, Quan_Ju.int_激活);
		Assert.True(Quan_Ju.bool_关卡开启_sz[2]);
		Assert.True(Quan_Ju.bool_选车卡开启_sz[4]);
		Assert.True(Quan_Ju.bool_非第一次);
		// The prices follow the index i: the tank costs 1000 × i², bullets 50 × (i + 1), air 200 ×
		// (i + 1).
		Assert.Equal(new[] { 0, 1000, 4000, 9000, 16000 }, Quan_Ju.Price_Tank);
		Assert.Equal(new[] { 50, 100, 150, 200, 250 }, Quan_Ju.Price_Bullets);
		Assert.Equal(new[] { 200, 400, 600, 800, 1000 }, Quan_Ju.Price_Air);
	}

	[Fact]
	public void MoneyIsSavedAndACostAboveItIsIgnored()
	{
		PlayerPrefs.path = prefs;
		Quan_Ju.Money = 0;
		Quan_Ju.AddMoney(100);
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		// Costing 150 against 100 is ignored and leaves the money unchanged.
		Quan_Ju.CostMoney(150);
		Assert.Equal(100, Quan_Ju.Money);
		Quan_Ju.CostMoney(100);
		Assert.Equal(0, Quan_Ju.Money);
		Assert.Equal(0, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void Xs_写数PadsToTheDigitsAndKeepsLongerNumbers()
	{
		Assert.Equal("0042", Quan_Ju.Xs_写数(42, 4));
		// A number longer than the digit count is kept whole.
		Assert.Equal("12345", Quan_Ju.Xs_写数(12345, 3));
		Assert.Equal("000", Quan_Ju.Xs_写数(0, 3));
	}
}
