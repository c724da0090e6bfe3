/*
 * Touching the rock with a Player-tagged object unlocks canMove[1] on Level2Movement and destroys
 * the rock, so it fires once.
 */
using UnityEngine;

public class Rock : MonoBehaviour
{
    public Level2Movement l2m;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            l2m.canMove[1] = true;
            Destroy(this.gameObject);
        }
        
    }
}
