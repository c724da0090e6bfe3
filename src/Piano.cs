/*
 * Plays the music object while the player's capsule collider stands in the trigger, and reports
 * the same on or off state to Level1Manager on entering and leaving.
 */
using UnityEngine;

public class Piano : MonoBehaviour
{
    public GameObject music;

  

     void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			music.SetActive(true);
            Level1Manager.SetMusic(true);
        }
    }

     void OnTriggerExit2D(Collider2D other){
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			music.SetActive(false);
            Level1Manager.SetMusic(false);

        }

    }
}
