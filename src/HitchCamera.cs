using UnityEngine;

/// <summary>
/// On the pivot: joints.cs switches to the hitch view while it makes the joint and back to the front
/// view once it holds.
/// </summary>
public class HitchCamera : MonoBehaviour
{
	public Camera hitchCamera;

	public Camera frontCamera;

	private void SetcameraFlag()
	{
		this.hitchCamera.enabled = true;
		this.frontCamera.enabled = false;
	}

	private void SetCameraFlagfront()
	{
		this.frontCamera.enabled = true;
		this.hitchCamera.enabled = false;
	}
}
