/*
 * Ends the game with an obstacle crash when something tagged "luggage" hits this object, but only
 * while the level is neither achieved nor over. It then plays the crash sound and raises the
 * static rotateCam flag.
 */
using UnityEngine;

public class luggageColl : MonoBehaviour
{
    /// <summary>
    /// Static, so the flag is shared by every instance. Nothing here sets it back to false.
    /// </summary>
    public static bool rotateCam=false;
    bool temp;
    AudioClip crash;
    // Use this for initialization
    void Start()
    {
        crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
        transform.gameObject.AddComponent<AudioSource>();
        transform.gameObject.GetComponent<AudioSource>().playOnAwake = false;
        transform.gameObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        temp = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnCollisionEnter(Collision coll)
    {
        if (coll.collider.tag == "luggage")
        {



            // Without this guard, luggage hits after a win or a game over would report another
            // crash.
            if (!Detection.achieve && !GamePlayScript.isGameOver)
            {
                GameObject p = GameObject.FindGameObjectWithTag("GamePlay");
                GamePlayScript s = p.GetComponent<GamePlayScript>();
                s.SetGameOverWithCrash((int)GamePlayScript.StateOfCrash.WithObstacle);
              audio.PlayOneShot(crash);
              rotateCam = true;
            }

        }
    }
}
