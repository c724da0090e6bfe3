/*
 * Shuttles the platform between MovePos[0] and MovePos[1], pausing waitTime seconds at each end.
 * While the player's box collider touches it, the player object is parented to the platform so it
 * rides along.
 */
using UnityEngine;
public class MovingPlatform : MonoBehaviour
{
    public float speed;
    public float waitTime;

    public Transform playerTransform;
    public Transform[] MovePos;

    private int index;
    private float timeCount;
    private Transform playerDefTransform;
    // Start is called before the first frame update
    void Start()
    {
        // Starting at 1 sends the platform toward MovePos[1] first; only indices 0 and 1 are ever
        // used.
        index=1;
        timeCount=waitTime;
        // Remembers the player's original parent, so leaving the platform restores it rather than
        // unparenting the player.
        playerDefTransform=playerTransform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position=Vector2.MoveTowards(transform.position,MovePos[index].position,speed*Time.deltaTime);

        // Within 0.1 units of the target, timeCount counts down. With waitTime 2, the platform
        // waits about two seconds, then index flips and the timer resets.
        if(Vector2.Distance(transform.position,MovePos[index].position)<0.1f)
        {
            if(timeCount<=0f)
            {
                if(index==0)
                {
                    index=1;
                }
                else
                {
                    index=0;
                }
                timeCount=waitTime;
            }
            else
            {
                timeCount-=Time.deltaTime;
            }

        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("PlayerController"))
        {
            if(other.GetType().ToString()=="UnityEngine.BoxCollider2D")
            {
                other.gameObject.transform.parent=this.gameObject.transform;
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.CompareTag("PlayerController"))
        {
            if(other.GetType().ToString()=="UnityEngine.BoxCollider2D")
            {
                other.gameObject.transform.parent=playerDefTransform;
            }
        }
    }
}
