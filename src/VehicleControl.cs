using UnityEngine;

public class VehicleControl : MonoBehaviour {

	// Set by the HUD buttons each frame they are held.
	public float hudSpeed;
	public bool hudBrake;
	public bool hudNitro;
	private SimpleDriveScript driveScript;

	void Start () {
		driveScript = GetComponent<SimpleDriveScript>();
	}

	// Hands the HUD's inputs to the truck's drive script.
	void Update () {
		driveScript.accelerator = hudNitro ? hudSpeed * 2f : hudSpeed;
		if (hudBrake) {
			driveScript.applyBreak();
		} else {
			driveScript.releaseBreak();
		}
	}
}
