/*
 * Plays a three-stage dump animation driven by flags. Update rotates the lifter, then the shutter,
 * then the body around the local right axis, at the inspector's degrees-per-second values. It
 * moves to the next stage once that part's Euler X leaves its range. Start arms all three stages,
 * and the public methods set the flags again.
 */
using UnityEngine;

public class GarbageTruckAnimation : MonoBehaviour
{
	public GameObject lifter;

	public GameObject shutter;

	public GameObject body;

	public float lifterAngle;

	public float shutterAngle;

	public float truckBodyAngle;

	private bool lowerLifterStand;

	private bool lifterStandLowered;

	private bool lowerShutter;

	private bool shutterLowered;

	private bool lowerTruckBody;

	private bool truckBodyLowered;

	private void Start()
	{
		this.lowerLifterStand = true;
		this.lowerShutter = true;
		this.lowerTruckBody = true;
	}

	private void Update()
	{
		if (this.lowerLifterStand)
		{
			// Gives the degrees to turn this frame. A lifterAngle of 45 with a deltaTime of 0.02
			// gives -0.9°, moving X down from about 350 toward 270.
			float lifterStep = -Time.deltaTime * this.lifterAngle;
			if (this.lifter.transform.rotation.eulerAngles.x > 270f)
			{
				this.lifter.transform.Rotate(Vector3.right, lifterStep);
			}
			else
			{
				this.lowerLifterStand = false;
				this.lifterStandLowered = true;
			}
		}
		else if (this.lifterStandLowered && this.lowerShutter)
		{
			float shutterStep = Time.deltaTime * this.shutterAngle;
			Debug.Log("Shutter Angle : " + this.shutter.transform.eulerAngles.x);
			// Euler X reads 0–360, so the shutter keeps turning while X wraps through 0 (above 331
			// or below 100). It stops once X lies between 100 and 331.
			if (this.shutter.transform.rotation.eulerAngles.x < 100f || this.shutter.transform.rotation.eulerAngles.x > 331f)
			{
				this.shutter.transform.Rotate(Vector3.right, shutterStep);
			}
			else
			{
				this.lowerShutter = false;
				this.shutterLowered = true;
			}
		}
		else if (this.lowerTruckBody || this.shutterLowered)
		{
			// lowerTruckBody is never cleared, so after X reaches 300 or less this branch still
			// runs each frame but only sets truckBodyLowered.
			float bodyStep = -Time.deltaTime * this.truckBodyAngle;
			Debug.Log("TruckBody Angle : " + this.body.transform.eulerAngles.x);
			if (this.body.transform.rotation.eulerAngles.x > 300f)
			{
				this.body.transform.Rotate(Vector3.right, bodyStep);
			}
			else
			{
				this.truckBodyLowered = true;
			}
		}
	}

	public void lowerTrashCanStand()
	{
		// If the lifter is already at 270 or less, Update ends this stage again on the next frame.
		this.lowerLifterStand = true;
	}

	public void openShutter()
	{
		this.lowerShutter = true;
	}

	public void lowerTrucksBody()
	{
		this.lowerTruckBody = true;
	}
}
