using UnityEngine;

public class AIController : MonoBehaviour
{
    public bool isLevel1;
}
