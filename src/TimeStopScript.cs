/*
 * Toggles a slow-motion mode. StopTime switches between a 0.2 time scale with the sun off,
 * particles on, lowered music pitch and swapped player and person materials, and normal time with
 * the old look restored. The list of persons is gathered on entry and reused on exit, so only the
 * persons that were recoloured are restored.
 */
using UnityEngine;

public class TimeStopScript : MonoBehaviour
{
    public Light sun;
    public bool timeStopped;
    public GameObject particlesHandler;
    public GameObject player;
    Renderer playerRenderer;
    public Material newPlayerMaterial;
    public Material oldPlayerMaterial;
    public Material newPersonMaterial;
    public Material oldPersonMaterial;
    GameObject[] personsInScene;

    public AudioSource backMusic;
    void Start()
    {
        sun.enabled = true;
        playerRenderer = player.GetComponent<Renderer>();
        // This first list is replaced each time slow motion starts.
        personsInScene = EnemySpawn.Instance.personsInScene;
        particlesHandler.SetActive(false);
    }

    void Update()
    {
        
    }

    public void StopTime()
    {
        if (!timeStopped)
        {
            Time.timeScale = .2f;
            backMusic.pitch = 0.3f;
            PlayerMovement.timeMultiply = 4;
            sun.enabled = false;
            timeStopped = true;
            particlesHandler.SetActive(true);

            playerRenderer.material = newPlayerMaterial;
            // A fresh lookup by tag picks up spores spawned since Start.
            personsInScene = GameObject.FindGameObjectsWithTag("SmallSpore");
            ChangePersonMaterial();
        }
        else
        {

            // The chained assignment sets timeScale to 1 and then gives the music pitch the same
            // value.
            backMusic.pitch = Time.timeScale = 1;
            PlayerMovement.timeMultiply = 1;
            sun.enabled = true;
            timeStopped = false;
            particlesHandler.SetActive(false);
            playerRenderer.material = oldPlayerMaterial;
            ChangePersonMaterialBack();

        }
        
    }

    void ChangePersonMaterial()
    {
  
        for (int i = 0; i < personsInScene.Length; i++)
        {
            GameObject person = personsInScene[i];
            // Each person's third child, at index 2, must carry the Renderer to recolour.
            Renderer personRenderer = person.transform.GetChild(2).GetComponent<Renderer>();
            personRenderer.material = newPersonMaterial;
        }
        Debug.Log(personsInScene.Length);
    }

    void ChangePersonMaterialBack()
    {

        for (int i = 0; i < personsInScene.Length; i++)
        {
            GameObject person = personsInScene[i];
            // Persons destroyed during slow motion, for example after a knock-down, come back as
            // null and are skipped.
            if (person == null)
                continue;
            Renderer personRenderer = person.transform.GetChild(2).GetComponent<Renderer>();
            personRenderer.material = oldPersonMaterial;
        }
        Debug.Log(personsInScene.Length);
    }
}
