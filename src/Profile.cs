/*
 * Adds the given amount to the coin total stored under Money.
 */
using UnityEngine;

public class Profile
{
	public static void MoneyCheat(int money){
		PlayerPrefs.SetInt ("Money", PlayerPrefs.GetInt ("Money", 0) + money);
	}
}
