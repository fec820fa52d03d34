using UnityEngine;

public class stopCars : MonoBehaviour {


    WheelCollider[] colliders;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        colliders = GetComponentsInChildren<WheelCollider>();
        foreach (WheelCollider col in colliders)
        {
            // Brake torque is set every frame from the body mass, so a heavier car is held harder;
            // for example a mass of 1000 gives 900.
            col.brakeTorque = rigidbody.mass * 0.9f;
        }
        
    }
}
