// Stand-in for the Adunion4Unity ad service SDK: no ad network runs here. Each call prints one
// line, such as "ad: showInterstitialAd gamestart"; linkTo answers with the coins granted, which
// are "0" unless a test sets Coins.
using System;

public class Adunion4Unity
{
	public static readonly Adunion4Unity Instance = new Adunion4Unity();
	public static string Coins = "0";

	public void showBannerAd(int place) { Console.WriteLine("ad: showBannerAd " + place); }
	public void showInterstitialAd(string place) { Console.WriteLine("ad: showInterstitialAd " + place); }
	public string linkTo(string link)
	{
		Console.WriteLine("ad: linkTo " + link);
		return Coins;
	}
}
