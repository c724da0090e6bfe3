/*
 * Enemy that, after the player stays detected for chaseCd seconds, runs horizontally toward them
 * and ends the game on contact with their capsule collider.
 */
using UnityEngine;

public class Rino : MonoBehaviour
{
    public Transform playerTrans;
    public PlayerDetection pd;
    public float chaseSpeed;
    public float chaseCd;
    public bool showLeft;
    public Level3Movement l3m;

    private Animator anim;
    private float counter;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        if (pd.plyaerInRange)
        {
            // The delay counts only while the player is in range; leaving resets it, so each new
            // detection waits chaseCd again.
            counter += Time.deltaTime;
            if (counter > chaseCd)
            {
                anim.SetBool("Run", true);
                Chase();
            }
        }
        else
        {
            anim.SetBool("Run", false);
            counter = 0;
        }
        // Runs every frame, chasing or not; being within 0.1 of x 14.44 sets l3m.canMove[1], which
        // is never cleared here.
        if (Mathf.Abs(transform.position.x - 14.44f) <= 0.1f) {
            l3m.canMove[1] = true;
        }
    }

    void Chase()
    {
        // A player at the same x counts as left.
        bool left = true;
        if(playerTrans.position.x > transform.position.x)
        {
            left = false;
        }
        showLeft = left;

        if (left)
        {
            // Zero rotation faces left; the 180° Y turn mirrors it to face right.
            transform.localRotation = Quaternion.Euler(0, 0, 0);
        }
        else
        {
            transform.localRotation = Quaternion.Euler(0, 180, 0);
        }

        Vector2 pos = transform.position;
        if (left)
        {
            pos.x -= chaseSpeed * Time.deltaTime;
        }
        else
        {
            pos.x += chaseSpeed * Time.deltaTime;
        }
        transform.position = pos;

    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Because the type name must match exactly, other collider types on the player never
        // trigger game over.
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
            Level1Manager.GameOver("You are attacked by the rino, plase don't be that!");
        }
    }
}
