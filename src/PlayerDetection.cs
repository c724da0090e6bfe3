/*
 * Tracks whether the player is inside this trigger. Only a collider tagged PlayerController whose
 * runtime type is CapsuleCollider2D counts, so the player's other colliders leave the flag alone.
 */
using UnityEngine;

public class PlayerDetection : MonoBehaviour
{
    public bool plyaerInRange;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
            plyaerInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
            plyaerInRange = false;
        }
    }
}
