/*
 * A pedestrian that the player or a cop knocks down by entering its trigger. A player hit also
 * feeds the GameManager counters and then calls WantedLevel.Stars, which reads those counters to
 * decide on stars and cops. Every trigger entry, whatever its tag, ends with EnemySpawn recounting
 * the persons in the scene.
 */
using UnityEngine;

public class SmallSpore : MonoBehaviour
{
    SphereCollider trigger;
    public GameObject car;
    private float mealSmallSpore = 10f;
    public float range = 50f;
    public float force = 200f;
    public float upwardsModifier = 1f;

    void Start()
    {
        trigger = GetComponent<SphereCollider>();
    }

    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
      
        if(other.gameObject.tag == "Player")
        {         
            // Knock-down runs before the counting, so the person is already down and its trigger
            // off when the counters change.
            KnockDown();
            CountMeal();
            SoundManager.Instance.soundManager.PlayOneShot(SoundManager.Instance.playerEat);
        }
        if (other.gameObject.tag == "Cop")
        {
            KnockDown();
        }
        EnemySpawn.Instance.CountPersonsInScene();
    }

    void KnockDown()
    {
        car.GetComponent<RagdollPerson>().ActivateRagdoll();
        GetComponent<NavMeshAgent>().enabled = false;
        GetComponent<NavAI>().enabled = false;
        // Disabling this script and the agent, NavAI and Animator leaves the ragdoll free to fall.
        enabled = false;
        GetComponent<Animator>().enabled = false;
        Destroy(gameObject, 5);
        // With the trigger off, later contacts during the five seconds before destruction are not
        // counted again.
        trigger.enabled = false;
    }

    void CountMeal()
    {
        GameManager.Instance.fullness += mealSmallSpore;
        // breakDown must be incremented before Stars runs, because Stars tests it for a multiple
        // of five.
        GameManager.Instance.breakDown += 1;
        GameManager.Instance.accidentCount += 1;
        Debug.Log(GameManager.Instance.breakDown);
        Debug.Log("TAKE CAR");
        WantedLevel.Instance.Stars();
    }
}
