/*
 * Reports an obstacle crash to GamePlayScript when a contact on a collider tagged "Collider"
 * touches anything not tagged "back". The enter handler reports on every new collision. The stay
 * handler reports only once, guarded by collided.
 */
using UnityEngine;
public class truckColission : MonoBehaviour {
	bool collided;
	// Use this for initialization
	void Start () {
	collided = false;
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	 void OnCollisionEnter(Collision collision) {
         
         // The break ends the scan at the first matching contact, so each event sends at most one
         // report.
         foreach (ContactPoint contact in collision.contacts) {				
						if(contact.thisCollider.tag == "Collider" && contact.otherCollider.tag != "back"  ){
                  
                        Debug.Log(contact.otherCollider.name);
						      GameObject p = GameObject.FindGameObjectWithTag("GamePlay");
									GamePlayScript s = p.GetComponent<GamePlayScript>();
                  s.SetGameOverWithCrash((int)GamePlayScript.StateOfCrash.WithObstacle);
                   break;
                }
				}
 }

 void OnCollisionStay(Collision collisionInfo)
    {

        foreach (ContactPoint contact in collisionInfo.contacts)
        {

            // collided is set only here, so this path fires once in the component's life.
            // OnCollisionEnter neither reads nor sets it.
            if (contact.thisCollider.tag == "Collider" && contact.otherCollider.tag != "back" && !collided)
            {

                GameObject p = GameObject.FindGameObjectWithTag("GamePlay");
                GamePlayScript s = p.GetComponent<GamePlayScript>();
                s.SetGameOverWithCrash((int)GamePlayScript.StateOfCrash.WithObstacle);
                collided = true;
                break;
            }
        }
    }


}
