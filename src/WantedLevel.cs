/*
 * Shows the wanted level as a star sprite chosen from the number of knocked-down persons: one
 * level per five, capped at the last sprite. Stars is called after each meal, and on a multiple of
 * five it also plays a random cop radio clip and spawns cops.
 */
using UnityEngine;
using UnityEngine.UI;

public class WantedLevel : MonoBehaviour
{
    public static WantedLevel Instance;
    public Sprite[] starsSprites;

    public Image stars;

    GameManager gameManager;
    SoundManager soundManager;

    int starsCount;
    int countPersonForStar = 5;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        gameManager = GameManager.Instance;
        // For example, breakDown 12 gives 12 / 5 = 2, so starsSprites[2] is shown. With four
        // sprites, breakDown 30 gives 6, which is capped to index 3.
        starsCount = Mathf.Min(gameManager.breakDown / countPersonForStar, starsSprites.Length - 1);

        soundManager = SoundManager.Instance;
    }

    void Update()
    {
        // The sprite is reapplied every frame from the current starsCount.
        stars.sprite = starsSprites[starsCount];
    }

    public void Stars()
    {
        // Only every fifth meal (5, 10, 15…) adds a star and calls cops; the stars stop at
        // the last entry of starsSprites.
        if (gameManager.breakDown % countPersonForStar == 0)
        {  
            Debug.Log("OSTTOK");
            starsCount = Mathf.Min(gameManager.breakDown / countPersonForStar, starsSprites.Length - 1);
            stars.sprite = starsSprites[starsCount];
            
            RandomCopsSound();
            EnemySpawn.Instance.CopsSpawn();
        }
    }

    void RandomCopsSound()
    {
        // The integer Random.Range excludes its upper bound, so the index stays within the clip
        // array.
        int random = Random.Range(0, soundManager.copsRadioAudioClips.Length);
        soundManager.copsAudioSource.PlayOneShot(soundManager.copsRadioAudioClips[random]);
    }
}
