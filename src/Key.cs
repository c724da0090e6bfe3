using UnityEngine;

public class Key : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The player's capsule picks the key up and removes it, so this fires once.
        if (other.CompareTag("PlayerController") && other.GetType().ToString() == "UnityEngine.CapsuleCollider2D")
        {
            FinalLevel.hasKey = true;
            Destroy(this.gameObject);
        }
    }
}
