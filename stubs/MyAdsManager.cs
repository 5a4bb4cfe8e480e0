// Stand-in for the ad service, not the real one: it shows no ad and only logs that one was asked for.
using UnityEngine;

public class MyAdsManager : MonoBehaviour
{
	//межстраничная реклама без награды
	public void playAdsNoAdmobNoReward()
	{
		Debug.Log("ads stand-in: an interstitial ad was asked for, none is shown");
	}
}
