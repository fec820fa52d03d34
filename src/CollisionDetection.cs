/*
 * While this object's contacts persist, the first contact between its "Collider"-tagged collider
 * and a "bar"-tagged one ends the game as an obstacle crash, through the object tagged "GamePlay",
 * unless the game is already over.
 */
using UnityEngine;

public class CollisionDetection : MonoBehaviour {
	
	private bool collided;
	
	// Use this for initialization
	void Start () {
		collided = false;
	}
	
	void OnCollisionEnter(Collision collision){
	}
	
	void OnCollisionStay(Collision collisionInfo){
		foreach (ContactPoint contact in collisionInfo.contacts){
			Debug.Log(contact.otherCollider.name);
			if ((contact.thisCollider.tag == "Collider" &&
				(contact.otherCollider.tag == "bar") && !GamePlayScript.isGameOver)) {
				GameObject gameController = GameObject.FindGameObjectWithTag ("GamePlay");
				GamePlayScript controllerScript = gameController.GetComponent<GamePlayScript>();
				controllerScript.SetGameOverWithCrash((int)GamePlayScript.StateOfCrash.WithObstacle);
				collided = true;
				// Stops at the first match so the crash is reported once per call.
				break;
			}
		}
	}
}
