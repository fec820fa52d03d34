/*
 * Attaches this object's parent to "boat1" once this object enters a trigger tagged "truckanchor".
 * Entering the trigger pauses gameplay and switches the camera through messages. Two seconds later
 * the parent gets a CharacterJoint and full physics. One second after that, the camera and
 * gameplay are restored, the parking object is shown and this object turns itself off. The joint
 * sound loaded in Start is played by AddJoint.
 */
using UnityEngine;
using System.Collections;

public class joints : MonoBehaviour {

    CharacterJoint cj;


  
    public GameObject parking;

    AudioClip joint;
    AudioSource jointSource;

  public Camera  MainCamera;

    void Start()
    {


        joint = Resources.Load("Sounds/Joint Attach") as AudioClip;
        // PlayOneShot in AddJoint goes through the audio property, which needs this AudioSource on
        // the same object.
        transform.gameObject.AddComponent<AudioSource>();
        jointSource = transform.gameObject.GetComponent<AudioSource>();
        jointSource.rolloffMode = AudioRolloffMode.Linear;
        jointSource.playOnAwake = false;

    }




    void OnTriggerEnter(Collider c)
    {


        if (c.collider.gameObject.tag == "truckanchor")
        {
            Debug.Log("Enter the anchor Point");
            GameObject.FindGameObjectWithTag("GamePlay").SendMessage("StopGameObjects", true);
            GameObject.FindGameObjectWithTag("pivot").SendMessage("SetcameraFlag");
            StartCoroutine("Wait");
        }
    }




    void AddJoint()
    {

        transform.parent.gameObject.AddComponent<CharacterJoint>();
        cj = transform.parent.gameObject.GetComponent<CharacterJoint>();
        cj.connectedBody = GameObject.Find("boat1").rigidbody;
        // The anchor is this child's local position, so the parent swings about the point where
        // this object sits.
        cj.anchor = transform.localPosition;
        cj.axis = new Vector3(1, 0, 0);
        cj.autoConfigureConnectedAnchor = true;
        cj.swingAxis = new Vector3(0, 1, 0);


        // SoftJointLimit is a struct, so each limit is read, changed and written back, or the
        // change would be lost.
        SoftJointLimit limit;

        limit=cj.highTwistLimit;
        limit.limit = 1.5f;
        cj.highTwistLimit=limit;

        limit = cj.swing1Limit;
        limit.limit = 40;
        cj.swing1Limit=limit;

        limit=cj.swing2Limit;
        limit.limit = 5;
        cj.swing2Limit=limit;

        limit=cj.lowTwistLimit;
        limit.limit = 0;
        cj.lowTwistLimit=limit;

      
        // An infinite break force means the joint is never broken by force.
        cj.breakForce = Mathf.Infinity;




        audio.PlayOneShot(joint);
    }




    void Active(bool active)
    {
        transform.gameObject.SetActive(active);
    }



    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2);
        AddJoint();
        // Physics is switched on only after the joint exists, so the parent falls while already
        // held to the boat.
        transform.parent.gameObject.GetComponent<Rigidbody>().isKinematic = false;
        transform.parent.gameObject.GetComponent<Rigidbody>().useGravity = true;
        StopCoroutine("Wait");
        StartCoroutine("cameraRotate");

    }





    IEnumerator cameraRotate()
    {
        yield return new WaitForSeconds(1);
        GameObject.FindGameObjectWithTag("pivot").SendMessage("SetCameraFlagfront");
        GameObject.FindGameObjectWithTag("GamePlay").SendMessage("StopGameObjects", false);

        MainCamera.gameObject.GetComponent<SmoothFollow>().distance = 20;
        MainCamera.gameObject.GetComponent<SmoothFollow>().height = 4;
        
        StopCoroutine("cameraRotate");
        parking.gameObject.SetActive(true);
        // Turning this object off last stops any later trigger from starting the sequence again.
        Active(false);
    }


}
