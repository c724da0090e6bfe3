/*
 * Lever the player toggles with E while inside its trigger: each accepted press flips isOn on
 * every linked FallingPlatform and swaps the on and off visuals. Presses are spaced by triggerCD
 * seconds and ignored once isFinished is set, which PlateformDetection does when all platforms are
 * on.
 */
using UnityEngine;

public class NewSwitch : MonoBehaviour
{
  
    
    public GameObject on;
    public GameObject off;
    public FallingPlatform[] fp;
    public bool isOn = false;
    public float triggerCD = 0;
    public bool isFinished = false;
    private bool canExecute;
    private float counter = 0;

    // Start is called before the first frame update
    void Start()
    {
        on.SetActive(false);
        off.SetActive(true);

        // Starting the counter at triggerCD lets the first press work at once; after that, with
        // triggerCD 1, a press is accepted only a second after the last one.
        counter = triggerCD;
    }

    // Update is called once per frame
    void Update()
    {
        counter += Time.deltaTime;
        if(canExecute && Input.GetKeyDown(KeyCode.E) && !isFinished && counter >= triggerCD){
            for(int x = 0; x < fp.Length; x++){
                // Each platform flips its own state, so platforms that start in different states
                // stay opposite.
                fp[x].isOn = !fp[x].isOn;
            }
            isOn = !isOn;
            if(isOn) TurnOn();
            else TurnOff();
            counter = 0;
        }
    }

    public void TurnOn(){
        on.SetActive(true);
        off.SetActive(false);
    }

    public void TurnOff(){
        on.SetActive(false);
        off.SetActive(true);
    }

    void OnTriggerEnter2D(Collider2D other){
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			canExecute = true;
        }
    }

     void OnTriggerExit2D(Collider2D other){
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			canExecute = false;
        }

    }
    
}
