/*
 * Loads the scene named Garage when YouWasted is called.
 */
using UnityEngine;

public class Wasted : MonoBehaviour
{
    public void YouWasted()
    {
        Application.LoadLevel("Garage");
    }
}
