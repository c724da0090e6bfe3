/*
 * Waits until every linked FallingPlatform is on, then locks all linked switches and, once more
 * than triggerCD seconds have passed, lets Level3Movement move by setting canMove[0].
 */
using UnityEngine;

public class PlateformDetection : MonoBehaviour
{
    public FallingPlatform[] fps;
    public NewSwitch[] nss;
    public float triggerCD = 0;
    public Level3Movement l3m;
    private float counter = 0;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(CheckIfFinished()){
            for(int x = 0; x < nss.Length; x++){
                nss[x].isFinished = true;
            }  
            counter += Time.deltaTime;
        }

        // counter only grows while all platforms are on and is never reset, so the flag stays set;
        // with an empty fps array the check passes at once.
        if(counter > triggerCD)  l3m.canMove[0] = true;;
        
        
    }

    private bool CheckIfFinished(){
        for(int x = 0; x < fps.Length; x++){
            if(!fps[x].isOn) return false;
        }
        return true;
    }
}
