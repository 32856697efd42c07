using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    // 1 at normal speed; TimeStopScript sets 4 while time is slowed.
    public static float timeMultiply = 1;
}
