/*
 * Latching switch that drives a DeviceTrigger: it turns on when the child's capsule collider
 * enters or when the player presses E inside it. From then on every frame it shows the on visual
 * and calls StartDevice.
 */
using UnityEngine;

public class SwitchController : MonoBehaviour
{
    public GameObject on;
    public GameObject off;
    public DeviceTrigger controlledDevice;
    /// <summary>
    /// This class never sets isOn back to false, so the switch stays on once triggered;
    /// TriggersDetection reads it.
    /// </summary>
    public bool isOn = false;
    bool canExecute;

    // Start is called before the first frame update
    void Start()
    {
        on.SetActive(false);
        off.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        if(canExecute && Input.GetKeyDown(KeyCode.E)){
            isOn = true;
        }

        if(isOn){
            TurnOn();
            controlledDevice.StartDevice();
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
        // The child switches it by contact alone, while the player's contact only enables the E
        // key.
        if (other.CompareTag("ChildController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
			isOn = true;
        }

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
