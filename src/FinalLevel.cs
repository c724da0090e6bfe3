/*
 * Acts as the exit door: entering its trigger opens a message box whose text depends on the static
 * hasKey flag and on whether Level1Manager reports the level finished. Pressing Up while canNext
 * holds and the level is finished loads the scene at scenceIndex.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FinalLevel : MonoBehaviour
{
    public GameObject nextLevelBox;
    public Text boxText;
    /// <summary>
    /// Static, so every FinalLevel shares one key state; this class only reads it.
    /// </summary>
    public static bool hasKey = false;
    public int scenceIndex = 1;
    private bool canNext = false;

    // Update is called once per frame
    void Update()
    {
        if(hasKey && Level1Manager.IsFinished()){
            boxText.text = "Press \"Up\" to pass this game!";
        }
        // canNext is set only on entering the trigger, so the key and finished checks must both
        // have held at that moment.
        if(Input.GetKeyDown(KeyCode.UpArrow) && canNext && Level1Manager.IsFinished()){
            SceneManager.LoadScene(scenceIndex);
        } 
    }


	void OnTriggerEnter2D(Collider2D other){
        // The type check lets only the player's capsule collider count, so other colliders on the
        // same object don't fire it.
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			nextLevelBox.SetActive(true);
            // If the door is Open
            if(hasKey){
                if(Level1Manager.IsFinished()) canNext = true;
                else{
                    canNext = false;
                    boxText.text = "Try to make your kid happy first?";
                }
                 
            }
            else{
                canNext = false;
                boxText.text = "You should get the key first!";
            }
            
        }
    }

     void OnTriggerExit2D(Collider2D other){
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			canNext = false;
            nextLevelBox.SetActive(false);
        }

    }

    
   
}
