/*
 * Drives the AILevel2 character through the third level's stop points in the same way as
 * Level2Movement. It waits at each point until StartMove releases it, follows the player
 * otherwise, and then plays the point's staged move. This level has two scripted moves and a 0.1
 * tolerance, and point 1 also checks height. On reaching the end it sets all three emotions to 1
 * through Level1Manager.
 */
using UnityEngine;

public class Level3Movement : MonoBehaviour
{
    public Vector2[] waitPositions;
    /// <summary>
    /// Indexed by waitIndex alongside waitPositions, so it needs at least as many entries.
    /// </summary>
    public bool[] canMove;

    public bool[] move0;
    public float[] move0Wait;
    public bool[] move1;
    public float[] move1Wait;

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
        // The ground check runs ahead of the early returns, so it happens every frame.
        aic.GroundCheck();
        if (Level1Manager.IsFinished())
        {
            aic.FollowPlayer();
            return;
        }
        if (Level1Manager.IsFinal())
        {
            aic.Stop();
            return;
        }
        // Raising the final flag makes later frames return at the IsFinal check, so this block
        // runs once unless that flag is cleared.
        if (end)
        {
            // end task, amount check
            Level1Manager.SetFinal(true);
            Level1Manager.SetDialog(checkText);
            Level1Manager.SetEmotions(1, 1, 1);
        }

        // Point 1 also requires y within 0.1, so the character must be at that height too before
        // it waits there.
        if (Mathf.Abs(transform.position.x - waitPositions[waitIndex].x) <= 0.1f && !canMove[waitIndex])
        {
            if (waitIndex == 1)
            {
                if (Mathf.Abs(transform.position.y - waitPositions[waitIndex].y) <= 0.1f)
                {
                    wait = true;
                }
                else
                {
                    wait = false;
                }
            } else
            {
                wait = true;
            }
        }
        else
        {
            wait = false;
        }

        if (!wait)
        {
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
        // Indices above 1 have no scripted move and finish at once.
        return true;
    }

    public void StartMove()
    {
        canMove[waitIndex] = true;
    }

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
    /// Walks to x 2.68, climbs for move0Wait[0] seconds, and walks to x 10.94; move0 needs three
    /// flags. SetFollowXLeft(4.05f) is called on every call that reaches the end.
    /// </summary>
    private bool Move0()
    {
        if (!move0[0])
        {
            if (aic.MovingToX(2.68f)) return false;
            else
            {
                aic.Stop();
                move0[0] = true;
            }
        }

        if (!move0[1])
        {
            move0Wait[0] -= Time.deltaTime;
            if (move0Wait[0] > 0)
            {
                aic.MovingToY(1);
                return false;
            }
            else
            {
                aic.StopClimbing();
                move0[1] = true;
            }
        }
        if (!move0[2])
        {
            if (aic.MovingToX(10.94f)) return false;
            else
            {
                aic.Stop();
                move0[2] = true;
            }
        }
        aic.SetFollowXLeft(4.05f);
        aic.Stop();
        return true;
    }

    /// <summary>
    /// Walks to x 21.01 and jumps on arrival, walks to x 18.37, waits move1Wait[0] seconds, jumps
    /// once more, then walks to x 30.11. The jump stages call no Stop first, and move1 needs four
    /// flags.
    /// </summary>
    private bool Move1()
    {
        if (!move1[0])
        {
            if (aic.MovingToX(21.01f)) return false;
            else
            {
                aic.Jump();
                move1[0] = true;
            }
        }
        if (!move1[1])
        {
            if (aic.MovingToX(18.37f)) return false;
            else
            {
                move1[1] = true;
            }
        }

        // Counts down on every call from here on; only whether it is above zero matters.
        move1Wait[0] -= Time.deltaTime;
        if (move1Wait[0] > 0) return false;
        if (!move1[2])
        {
            aic.Jump();
            move1[2] = true;
        }
        if (!move1[3])
        {
            if (aic.MovingToX(30.11f)) return false;
            else
            {
                aic.Stop();
                move1[3] = true;
            }
        }
        aic.Stop();
        return true;
    }
}
