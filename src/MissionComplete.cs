using UnityEngine;

/// <summary>
/// GuiController shows missionCompleteBonus on the mission complete panel.
/// </summary>
public class MissionComplete : MonoBehaviour {

	public static int missionCompleteBonus;
}
