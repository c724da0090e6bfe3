using UnityEngine;

/// <summary>
/// Moves the kid through its Rigidbody2D for Level2Movement and Level3Movement: following the
/// player, walking to a point, climbing and jumping.
/// </summary>
public class AILevel2 : MonoBehaviour
{
    public Transform playerTrans;
    public float speed = 3f;
    public float climbSpeed = 2f;
    public float jumpSpeed = 6f;
    public float followDistance = 1.5f;
    public float groundDistance = 0.1f;
    public LayerMask groundMask;
    public bool isGrounded;

    private Rigidbody2D rb2d;
    private float followXLeft = float.MinValue;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    public void GroundCheck()
    {
        isGrounded = Physics2D.Raycast(transform.position, Vector2.down, groundDistance, groundMask).collider != null;
    }

    // Walks toward the player until near, never left of the limit set by SetFollowXLeft.
    public void FollowPlayer()
    {
        float targetX = playerTrans.position.x;
        if (targetX < followXLeft) targetX = followXLeft;
        if (Mathf.Abs(targetX - transform.position.x) > followDistance) Walk(targetX);
        else Stop();
    }

    public void SetFollowXLeft(float x)
    {
        followXLeft = x;
    }

    public void Stop()
    {
        rb2d.velocity = new Vector2(0, rb2d.velocity.y);
    }

    // Returns true while the kid is still more than 0.1 away from x.
    public bool MovingToX(float x)
    {
        if (Mathf.Abs(x - transform.position.x) <= 0.1f) return false;
        Walk(x);
        return true;
    }

    public void MovingToY(int direction)
    {
        rb2d.velocity = new Vector2(0, direction * climbSpeed);
    }

    public void StopClimbing()
    {
        rb2d.velocity = new Vector2(rb2d.velocity.x, 0);
    }

    public void Jump()
    {
        if (isGrounded) rb2d.velocity = new Vector2(rb2d.velocity.x, jumpSpeed);
    }

    private void Walk(float x)
    {
        float direction = x > transform.position.x ? 1 : -1;
        rb2d.velocity = new Vector2(direction * speed, rb2d.velocity.y);
    }
}
