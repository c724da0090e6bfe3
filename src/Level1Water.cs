/*
 * Ends the game when this object falls below y -6.98, then pins it at that height so the check
 * stops firing.
 */
using UnityEngine;

public class Level1Water : MonoBehaviour
{
    void Update()
    {
        if (gameObject.transform.position.y < -6.98f)
        {
            Level1Manager.GameOver("You fell into the water, please don't do that!");
            gameObject.transform.position = new Vector2(gameObject.transform.position.x, -6.98f);
        }
    }
}
