// Plain stand-ins for the two Unity standard assets that the scripts call, not the assets themselves:
// MouseLook is only switched on and off; CharacterMotor's canControl says whether the player may move.
using UnityEngine;

public class MouseLook : MonoBehaviour
{
}

public class CharacterMotor : MonoBehaviour
{
	bool control = true;
	public bool canControl { get => control; set => Engine.Change(ref control, value, "control", value ? "on" : "off"); }
}
