/*
 * Scripts a companion character through a list of stop points, driving the AILevel2 component
 * fetched in Start. It waits at the current point until StartMove sets that point's canMove.
 * Otherwise it follows the player, and once released it plays the point's staged move and advances
 * waitIndex. After the last point it sets the final flag, loads checkText and applies one of three
 * random emotion sets, all through Level1Manager's static methods, whose finished and final flags
 * also override this script.
 */
using UnityEngine;

public class Level2Movement : MonoBehaviour
{
    /// <summary>
    /// Only the x of each point is used. canMove is indexed by the same waitIndex, so it needs at
    /// least as many entries.
    /// </summary>
    public Vector2[] waitPositions;
    public bool[] canMove;

    /// <summary>
    /// Stage flags and countdown timers for each scripted move. A set flag skips its stage on later
    /// frames, and the timers are spent as they count down, so each move plays once. move0 needs
    /// four flags and move0Wait two timers, while move2 and move3 need two flags and one timer
    /// each.
    /// </summary>
    public bool[] move0;
    public float[] move0Wait;
    public bool[] move1;
    public float[] move1Wait;
    public bool[] move2;
    public float[] move2Wait;

    public bool[] move3;
    public float[] move3Wait;

    private AILevel2 aic;


    public int waitIndex;
    public bool end;
    public bool wait;

    public TextAsset checkText;

    // Start is called before the first frame update
    void Start()
    {
        aic = GetComponent<AILevel2>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the early returns, so the ground check happens every frame in every state.
        aic.GroundCheck();
        if (Level1Manager.IsFinished()) {
            aic.FollowPlayer();
            return;
        }
        if (Level1Manager.IsFinal())
        {
            aic.Stop();
            return;
        }
        // SetFinal(true) makes the next frame return at the IsFinal check, so this block runs for
        // one frame unless that flag is cleared. The integer Random.Range(0, 3) yields 0, 1 or 2,
        // picking one of the three sets with equal chance.
        if (end)
        {
            // end task, amount check
            Level1Manager.SetFinal(true);
            Level1Manager.SetDialog(checkText);
            int index = UnityEngine.Random.Range(0, 3);
            if (index == 0)
            {
                Level1Manager.SetEmotions(2, 1, 1);
            }
            if (index == 1)
            {
                Level1Manager.SetEmotions(1, 2, 1);
            }
            if (index == 2)
            {
                Level1Manager.SetEmotions(1, 1, 0);
            }
        }

        // The character waits only within 0.25 units of the point's x and only while the point is
        // not released.
        if (Mathf.Abs(transform.position.x - waitPositions[waitIndex].x) <= 0.25f && !canMove[waitIndex])
        {
            wait = true;
        }
        else
        {
            wait = false;
        }

        if (!wait)
        {
            // Not yet at the point and not released, so the character follows the player until it
            // comes within range.
            if (!canMove[waitIndex])
            {
                aic.FollowPlayer();
                return;
            }
            if (FinishCurrentMove())
            {
                NextMove();
            }
        }
        else if (wait)
        {
            aic.Stop();
        }
    }

    /// <summary>
    /// An index above 3 has no scripted move and reports done at once, so NextMove steps straight
    /// past it.
    /// </summary>
    public bool FinishCurrentMove()
    {
        if (waitIndex == 0)
        {
            return Move0();
        }
        if (waitIndex == 1)
        {
            return Move1();

        }
        if (waitIndex == 2)
        {
            return Move2();
        }
        if (waitIndex == 3)
        {
            return Move3();
        }
        return true;
    }

    public void StartMove()
    {
        canMove[waitIndex] = true;
    }

    /// <summary>
    /// At the last index it raises end instead, which Update handles on the next frame.
    /// </summary>
    public void NextMove()
    {
        if (waitIndex < waitPositions.Length - 1)
        {
            waitIndex++;
        }
        else
        {
            
            end = true;
        }
    }

    /// <summary>
    /// Each stage returns false while MovingToX still reports true, so the move resumes at the
    /// first unfinished stage next frame. This one walks to x 4.44, waits move0Wait[0] seconds,
    /// walks to x 11.77, climbs for move0Wait[1] seconds, then walks to x 14.2.
    /// </summary>
    private bool Move0()
    {
        if (!move0[0])
        {
            if (aic.MovingToX(4.44f)) return false;
            else
            {
                aic.Stop();
                move0[0] = true;
            }
        }
        // Decremented on every call after the first stage, even past zero; only whether it is
        // above zero is tested.
        move0Wait[0] -= Time.deltaTime;
        if (move0Wait[0] > 0) return false;
        if (!move0[1])
        {
            if (aic.MovingToX(11.77f)) return false;
            else
            {
                aic.Stop();
                move0[1] = true;
            }
        }
        if (!move0[2])
        {
            move0Wait[1] -= Time.deltaTime;
            if (move0Wait[1] > 0)
            {
                aic.MovingToY(1);
                return false;
            } else
            {
                aic.StopClimbing();
                move0[2] = true;
            }
        }
        if (!move0[3])
        {
            if (aic.MovingToX(14.2f)) return false;
            else
            {
                aic.Stop();
                move0[3] = true;
            }
        }
        aic.Stop();
        return true;
    }

    private bool Move1()
    {
        if (!move1[0])
        {
            if (aic.MovingToX(23.4789f)) return false;
            else
            {
                aic.Stop();
                move1[0] = true;
            }
        }
        aic.Stop();
        return true;
    }

    /// <summary>
    /// Walks to x 26.54, waits move2Wait[0] seconds, then walks back to x 24.4.
    /// </summary>
    private bool Move2()
    {
        if (!move2[0])
        {
            if (aic.MovingToX(26.54f)) return false;
            else
            {
                aic.Stop();
                move2[0] = true;
            }
        }
        move2Wait[0] -= Time.deltaTime;
        if (move2Wait[0] > 0) return false;
        if (!move2[1])
        {
            if (aic.MovingToX(24.4f)) return false;
            else
            {
                aic.Stop();
                move2[1] = true;
            }
        }
        aic.Stop();
        return true;
    }

    /// <summary>
    /// Walks to x 22.85, waits move3Wait[0] seconds, then walks on to x 40.55.
    /// </summary>
    private bool Move3()
    {
        if (!move3[0])
        {
            if (aic.MovingToX(22.85f)) return false;
            else
            {
                aic.Stop();
                move3[0] = true;
            }
        }
        move3Wait[0] -= Time.deltaTime;
        if (move3Wait[0] > 0) return false;
        if (!move3[1])
        {
            if (aic.MovingToX(40.55f)) return false;
            else
            {
                aic.Stop();
                move3[1] = true;
            }
        }
        aic.Stop();
        return true;
    }

}
