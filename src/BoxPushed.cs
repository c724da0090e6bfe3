using UnityEngine;

public class BoxPushed : MonoBehaviour
{
    public bool beingPushed;

    // Parenting the box to the pusher makes it carry the box; null releases it.
    public void SetParent(Transform pusher)
    {
        transform.parent = pusher;
    }
}
