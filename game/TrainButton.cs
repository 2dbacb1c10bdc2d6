using UnityEngine;

public class TrainButton : MonoBehaviour
{
	// The pilot chosen for training (PilotInfoTag sets it).
	public static Pilot pilot;
}
