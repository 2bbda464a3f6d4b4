using UnityEngine;

/// <summary>
/// PlayerSelection_Script passes the chosen wolf's price through BIKECost before the popup opens.
/// </summary>
public class buyPopUP : MonoBehaviour {

	public static int BIKECost;
}
