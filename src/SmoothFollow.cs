using UnityEngine;

/// <summary>
/// On the follow camera: keeps distance behind the target, along its forward, and height above it,
/// looking at it.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;

	public float distance = 6f;

	public float height = 2.6f;

	public void SetTarget(Transform newTarget)
	{
		this.target = newTarget;
	}

	private void LateUpdate()
	{
		if (!this.target)
		{
			return;
		}
		base.transform.position = this.target.position - this.target.forward * this.distance + Vector3.up * this.height;
		base.transform.LookAt(this.target);
	}
}
