/*
 * Holds the shared audio sources and clips and publishes itself as a static Instance in Awake, so
 * other scripts can play sounds from their Start or event code.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioSource soundManager;
    public AudioClip playerEat, enemyBeat;

    public AudioSource copsAudioSource;

    public AudioClip[] copsRadioAudioClips;
    public AudioClip cops1, cops2, cops3, cops4;


    public AudioSource wastedSource;
    public AudioClip wastedClip;

    public AudioSource backMusic;
    public AudioSource siren;
    public AudioSource tree;

    public static SoundManager Instance;
    void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        // This overwrites any inspector-assigned soundManager with the AudioSource on this object.
        soundManager = GetComponent<AudioSource>();
    }
}
