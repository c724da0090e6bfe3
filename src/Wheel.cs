/*
 * Rotates about z while the inherited runDevice flag is set, stops after turning through degree,
 * then reports to Level2Movement once by setting end and unlocking canMove[index].
 */
using UnityEngine;

public class Wheel : DeviceTrigger
{
    public float rotateSpeed;
    public float degree = 0;
    public int direction;
    public Level2Movement l2m;
    public int index;
    public bool end = false;
    

    private Vector3 defAngles;

    private float angleRotated = 0f;
    

    // Start is called before the first frame update
    void Start()
    {
       defAngles = transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        if(runDevice){
            Rotate(degree, direction);
        }

        if(triggered && l2m != null){
            
            if(end) l2m.end = true;
            // Index 0 unlocks nothing; clearing triggered makes this run once per finished turn.
            if(index > 0) l2m.canMove[index] = true;
            triggered = false;
            
        }
    }

    public void Rotate(float degree, int direction){
        Vector3 angles = transform.eulerAngles;
        
        // Progress is counted as speed times time rather than read from the angle, so it doesn't
        // wrap at 360; with rotateSpeed 90 and degree 180 it stops after about 2 seconds.
        angleRotated += rotateSpeed * Time.deltaTime;
        
        if(angleRotated >= degree){
            runDevice = false;
            triggered = true;
            return;
        }

        angles.z += direction * rotateSpeed * Time.deltaTime;
        transform.eulerAngles = angles;

    }
    
}
