/*
 * Flags a hard fall and reacts once the body comes to rest. A downward speed past 9 arms
 * outOfSpeed, and climbing disarms it. Landing while screenCheck reports the same screen plays a
 * shock emote and, outside the final stage, shifts three emotion values.
 */
using UnityEngine;
using Cainos;


public class AltitudeCheck : MonoBehaviour
{
    
    
    public Animator emote;
    public ChildEmotion emotionControl;
    public Switch screenCheck;
    public int fear;
    public int anger;
    public int happiness;

    private Rigidbody2D rb2d;
    public bool outOfSpeed;

    Cainos.NewPlayerController pc;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        pc = GetComponent<Cainos.NewPlayerController>();

    }

    void Update()
    {
        // Only downward speed counts: a velocity.y of -10 arms the flag, but -8 or any upward
        // speed does not.
        if (rb2d.velocity.y < -9f)
        {
            outOfSpeed = true; // if we are falling too fast
        }
        if (pc.isClimbing)
        {
            outOfSpeed = false;
        }
        // Under 0.1 in either direction counts as landed. Clearing the flag first makes the
        // reaction fire once per fall.
        if (outOfSpeed&&Mathf.Abs(rb2d.velocity.y)<0.1f&&screenCheck.inSameScreen) // if we stop, apply the fear or angry thing to children
        {
            outOfSpeed = false;
            emote.SetTrigger("Shock");
            if (!Level1Manager.IsFinal())
            {
                emotionControl.EmotionIncrease(fear, 0, false);
                emotionControl.EmotionIncrease(anger, 1, false);
                emotionControl.EmotionIncrease(-happiness, 2, false);
            }
        }
    }
}
