/*
 * Keeps the last-awakened instance in a static field, lists active SmallSpore-tagged objects on
 * Awake or on a recount, and copies copPrefab on request.
 */
using UnityEngine;

public class EnemySpawn : MonoBehaviour
{
    public static EnemySpawn Instance;
    public GameObject copPrefab;
    public GameObject[] personsInScene;

    void Awake()
    {
        Instance = this;
        CountPersonsInScene();
    }

    public void CountPersonsInScene()
    {
        personsInScene = GameObject.FindGameObjectsWithTag("SmallSpore");
    }

    public void CopsSpawn()
    {
        Instantiate(copPrefab);
    }
}
