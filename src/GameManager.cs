using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public float fullness;
    // Meals so far; every fifth adds a star (WantedLevel).
    public int breakDown;
    public int accidentCount;

    void Awake()
    {
        Instance = this;
    }
}
