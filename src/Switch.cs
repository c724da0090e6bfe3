using UnityEngine;

/// <summary>
/// One screen's area. inSameScreen is true while both the player's and the kid's capsules are in it.
/// </summary>
public class Switch : MonoBehaviour
{
    public bool inSameScreen;
    private bool playerIn;
    private bool childIn;

    private void OnTriggerEnter2D(Collider2D other)
    {
        SetInside(other, true);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        SetInside(other, false);
    }

    private void SetInside(Collider2D other, bool inside)
    {
        if (other.GetType().ToString() != "UnityEngine.CapsuleCollider2D") return;
        if (other.CompareTag("PlayerController")) playerIn = inside;
        if (other.CompareTag("ChildController")) childIn = inside;
        inSameScreen = playerIn && childIn;
    }
}
