/*
 * Shows this NPC's inputText in a dialog box when the player presses E inside its trigger. The box
 * hides when the player's capsule collider leaves.
 */
using Cainos;
using UnityEngine;
using UnityEngine.UI;
public class NPC : MonoBehaviour
{
    public Image dialogBox;
    public Text dialogBoxText;
    public string inputText;
    private bool isPlayerInSign;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<PixelCharacter>().Facing=-1;
    }

    // Update is called once per frame
    void Update()
    {
        // Pressing E again while inside only rewrites the same text; leaving the trigger is the
        // only way the box closes.
        if(Input.GetKeyDown(KeyCode.E)&&isPlayerInSign)
        {
            dialogBoxText.text=inputText;
            dialogBox.gameObject.SetActive(true);
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController"))
        {
            // Only the capsule collider counts, matching the check in OnTriggerExit2D so that
            // enter and exit pair up.
            if (other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
            {
                isPlayerInSign=true;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController"))
        {
            if (other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
            {
               isPlayerInSign = false;
               dialogBox.gameObject.SetActive(false);
            }
        }
    }

}
