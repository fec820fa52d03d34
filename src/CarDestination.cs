/*
 * Turns this object to face target every frame, hides its sprite within 5 units of the target, and
 * shows it again farther away.
 */
using UnityEngine;

public class CarDestination : MonoBehaviour
{
	public Transform target;

	public SpriteRenderer sp;

	private void Start()
	{
		// Overrides any inspector value with the first SpriteRenderer on this object or its
		// children.
		this.sp = base.transform.GetComponentInChildren<SpriteRenderer>();
	}

	private void Update()
	{
		base.transform.LookAt(this.target);
		if (Vector3.Distance(this.target.position, base.transform.position) < 5f)
		{
			this.sp.enabled = false;
		}
		else
		{
			this.sp.enabled = true;
		}
	}
}
