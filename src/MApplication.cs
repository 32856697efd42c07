using UnityEngine;

public class MApplication : MonoBehaviour
{
    public static MApplication instance;
    // True while the game is paused; the scene's pause control sets it.
    public bool pause;

    void Awake()
    {
        instance = this;
    }
}
