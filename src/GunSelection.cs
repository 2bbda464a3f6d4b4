using UnityEngine;

/// <summary>
/// BuyGun marks the gun at GunIndex as purchased.
/// </summary>
public class GunSelection : MonoBehaviour {

	public static int GunIndex;
}
