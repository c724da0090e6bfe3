/*
 * Loads scene scenceIndex when the player stands in this trigger, presses Up, and
 * Level1Manager.IsFinished() holds. Entering and leaving the trigger switch canNext and the
 * nextLevelBox prompt together.
 */
using Cainos;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LevelTrigger : MonoBehaviour
{
    public int scenceIndex = 1;
    public GameObject nextLevelBox;

    private bool canNext;
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            if(canNext&&Level1Manager.IsFinished())
                {
                SceneManager.LoadScene(scenceIndex);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController"))
        {
            // Comparing the runtime type name means only the player's CapsuleCollider2D counts, so
            // other colliders on the same tagged object leave the prompt alone.
            if (other.GetType().ToString() =="UnityEngine.CapsuleCollider2D")
            {
                canNext = true;
                nextLevelBox.SetActive(true);

            }
           
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController"))
        {
            if (other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
            {
                canNext = false;
                nextLevelBox.SetActive(false);
            }
        }
    }
}
