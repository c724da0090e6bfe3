using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The hearts left. One image is shown for each, and losing the last one ends the game.
/// </summary>
public class HeartControl : MonoBehaviour
{
    public static int currentNun;

    public Image[] hearts;

    void Start()
    {
        currentNun = hearts.Length;
    }

    void Update()
    {
        for (int x = 0; x < hearts.Length; x++)
        {
            hearts[x].gameObject.SetActive(x < currentNun);
        }
        if (currentNun <= 0)
        {
            Level1Manager.GameOver("You lost all your hearts, your kid is too upset to go on!");
        }
    }
}
