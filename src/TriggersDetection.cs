/*
 * Ends the Level2Movement stage once every listed switch is on and its waitIndex is 4; any switch
 * still off returns early for that frame.
 */
using UnityEngine;

public class TriggersDetection : MonoBehaviour
{
    public SwitchController[] sc;
    public Level2Movement l2m;

    // Update is called once per frame
    void Update()
    {
        for(int x = 0; x < sc.Length; x++){
            if(!sc[x].isOn) return;
        }

        if(l2m.waitIndex == 4){
            l2m.end = true;
        }

    }
}
