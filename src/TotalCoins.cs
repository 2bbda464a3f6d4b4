using UnityEngine;

/// <summary>
/// Spends coins from the "TotalCoins" preference that GuiController and PlayerSelection_Script read.
/// </summary>
public class TotalCoins : MonoBehaviour {

	public static TotalCoins staticInstance;

	void Awake () {
		staticInstance = this;
	}

	public void deductCoins(int coins)
	{
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") - coins);
	}
}
