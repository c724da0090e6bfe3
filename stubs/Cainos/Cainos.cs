// Stand-in for the Cainos character pack's scripts: only the members the game reads. The host
// moves the player; these hold what the pack would report.
using UnityEngine;

namespace Cainos
{
    public class PixelCharacter : MonoBehaviour
    {
        // 1 faces right, -1 faces left.
        public int Facing { get; set; } = 1;
    }

    public class NewPlayerController : MonoBehaviour
    {
        public bool isClimbing;
    }
}
