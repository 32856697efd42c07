/*
 * Each test gets a new JobTests instance and with it a new Scene, but all scenes share static
 * state: GameObject.all, Time, the singletons and Appodeal's fields. In parallel runs one scene's
 * constructor would wipe another's objects, so parallel runs are turned off. Asserts match
 * substrings of the status line, so they depend on the order of its fields.
 */
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a fresh scene, as the example does, and drives it with the example's commands,
// reading what a player would see off the line that each command prints.
public class JobTests
{
    Scene scene = new Scene();

    /// <summary>
    /// Reads the third child part, the only one with a Renderer.
    /// </summary>
    static string Look(GameObject person) => person.transform.GetChild(2).GetComponent<Renderer>().material.name;

    [Fact]
    public void PlayerEatsPersonThatIsGoneFiveSecondsLater()
    {
        GameObject person = scene.people[0];
        // In a fresh scene the first standing person is people[0].
        Assert.Contains("fullness 10, breakDown 1, accidents 1", scene.Run("person Player"));
        Assert.Equal(SoundManager.Instance.playerEat, SoundManager.Instance.soundManager.lastClip);
        Assert.All(person.transform.GetComponentsInChildren<Rigidbody>(), body => Assert.False(body.isKinematic));
        Assert.False(person.GetComponent<NavMeshAgent>().enabled || person.GetComponent<NavAI>().enabled
            || person.GetComponent<SmallSpore>().enabled || person.GetComponent<Animator>().enabled);
        // 49 frames at timeScale 1 leave game time just short of five seconds after the meal; two
        // more frames cross it.
        scene.Run("wait 4.9");
        Assert.True(person);
        scene.Run("wait 0.2");
        Assert.False(person);
        // Dog goes to the next standing person; by now EnemySpawn's list is expected to hold six
        // people minus the eaten one.
        scene.Run("person Dog");
        Assert.Equal(5, EnemySpawn.Instance.personsInScene.Length);
    }

    [Fact]
    public void CopKnocksDownWithoutMealAndOtherTagsChangeNothing()
    {
        scene.Run("person Cop");
        // The Cop left people[0] down, so Dog reached people[1]. With no meal there is no star
        // sprite yet, which prints as an empty stars value.
        Assert.Contains("fullness 0, breakDown 0, accidents 0, stars , standing 5", scene.Run("person Dog"));
        Assert.False(scene.people[0].transform.GetComponentsInChildren<Rigidbody>()[0].isKinematic);
        Assert.Equal(0, SoundManager.Instance.soundManager.plays);
    }

    [Fact]
    public void EveryFifthMealAddsStarCallsRadioAndCop()
    {
        // 13 meals hold two full fives, so after Start is sent again and one frame runs, two stars
        // are expected.
        GameManager.Instance.breakDown = 13;
        WantedLevel.Instance.gameObject.SendMessage("Start");
        Assert.Contains("stars 2", scene.Run("wait 0.1"));
        // The 14th meal adds nothing; the 15th adds a star, a radio clip and one cop.
        Assert.Contains("stars 2, standing 5, cops 0", scene.Run("person Player"));
        Assert.Equal(0, SoundManager.Instance.copsAudioSource.plays);
        Assert.Contains("stars 3, standing 4, cops 1", scene.Run("person Player"));
        Assert.Contains(SoundManager.Instance.copsAudioSource.lastClip, SoundManager.Instance.copsRadioAudioClips);

        // 30 meals would make six fives, yet five stars are expected, which is the last sprite.
        // Then 34 plus one meal is 35, which still brings a cop.
        GameManager.Instance.breakDown = 30;
        WantedLevel.Instance.gameObject.SendMessage("Start");
        Assert.Contains("stars 5", scene.Run("wait 0.1"));
        GameManager.Instance.breakDown = 34;
        Assert.Contains("stars 5, standing 3, cops 2", scene.Run("person Player"));
    }

    [Fact]
    public void TimeSlowsAndComesBackSkippingPersonGoneMeanwhile()
    {
        Assert.Contains("timeScale 0.2, pitch 0.3, timeMultiply 4, sun False, particles 0.0, player slowedPlayer", scene.Run("time"));
        Assert.All(scene.people, p => Assert.Equal("slowedPerson", Look(p)));
        scene.Run("person Player");
        // A person eaten while time is slowed is gone before time comes back: 260 frames at 0.02 s
        // make 5.2 s of game time, so the restore leaves that person on slowedPerson.
        scene.Run("wait 26");
        Assert.Contains("timeScale 1, pitch 1, timeMultiply 1, sun True, particles 26.0, player player", scene.Run("time"));
        Assert.Equal("slowedPerson", Look(scene.people[0]));
        Assert.All(scene.Standing(), p => Assert.Equal("person", Look(p)));
    }

    [Fact]
    public void ParticlesRunInRealTimeOnlyWhileSlowed()
    {
        Assert.Contains("particles 0.0", scene.Run("wait 1"));
        scene.Run("time");
        // Ten slowed frames of 0.1 s real time add 1.0; the second at normal speed before them
        // added nothing.
        Assert.Contains("particles 1.0", scene.Run("wait 1"));
    }

    [Fact]
    public void TreeFallsForThePlayerOnly()
    {
        scene.Run("tree Cop");
        Assert.True(scene.tree.GetComponent<BoxCollider>().enabled);
        scene.Run("tree Player");
        Assert.False(scene.tree.GetComponent<BoxCollider>().enabled || scene.tree.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, SoundManager.Instance.tree.plays);
        // 5.1 s at normal speed is 51 frames, past the five seconds the fallen tree is expected to
        // last.
        scene.Run("wait 5.1");
        Assert.False(scene.tree);
    }

    [Fact]
    public void WastedLoadsGarageKeepingOnlyTheAdsManager()
    {
        // Loading Garage destroys every object not kept, so only the ads object survives.
        Assert.Contains("level Garage", scene.Run("wasted"));
        Assert.True(scene.ads);
        Assert.False(scene.player || scene.wasted || GameManager.Instance);
    }

    [Fact]
    public void AdsShowOncePerPauseAndFallBack()
    {
        // The scene's constructor has already run initialize with its key.
        Assert.Equal(("example-app-key", 131), (Appodeal.appKey, Appodeal.loaded));
        // Two separate pauses give exactly two ads, however many frames each pause lasts.
        foreach (string command in new[] { "pause", "wait 0.3", "resume", "wait 0.1", "pause", "wait 0.1" })
        {
            scene.Run(command);
        }
        Assert.Equal(2, Appodeal.shown.Count);

        // A show counts only if its type is loaded at that moment. The reward shows type 2, the
        // start ad shows nothing, and the two load callbacks together add one interstitial.
        Appodeal.loaded = 2;
        scene.Run("reward");
        Appodeal.loaded = 0;
        scene.Run("startad");
        Appodeal.loaded = 1;
        scene.ads.onInterstitialLoaded();
        scene.ads.onInterstitialLoaded();
        Assert.Equal(new[] { 2, 1 }, Appodeal.shown.Skip(2));

        // A second AdsManager woken later destroys itself, and Instance stays the scene's.
        AdsManager copy = new GameObject().AddComponent<AdsManager>();
        copy.gameObject.SendMessage("Awake");
        Assert.False(copy);
        Assert.Equal(scene.ads, AdsManager.Instance);
    }
}
