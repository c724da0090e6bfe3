using UnityEngine;

public class FallingPlatform : MonoBehaviour
{
    public bool isOn;
}
