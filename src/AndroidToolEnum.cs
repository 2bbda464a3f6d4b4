using UnityEngine;

/// <summary>
/// None is the first value and therefore the default.
/// </summary>
public enum AndroidToolEnum
{
	None,
 
	VideoClick
};
