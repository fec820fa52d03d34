/*
 * Turns the object −1° about its Y axis every frame, so its speed depends on frame rate: at 60 fps
 * it turns 60° per second.
 */
using UnityEngine;

public class CarRotationScript : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.Rotate(0f, -1f, 0f);
	}
}
