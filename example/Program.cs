/*
 * Reads commands from standard input until it ends, passes each line to a single Scene and prints
 * the status line that comes back. Scene builds the managers, the player, six people and a tree,
 * and every object lands in GameObject.all, which both the Awake/Start pass and Frame walk. Each
 * command either sends OnTriggerEnter with a short-lived tagged collider, runs frames or calls a
 * script directly. Run then reads the singletons that Awake set, together with static Time and
 * PlayerMovement fields.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

Scene scene = new Scene();
string line;
// ReadLine gives null only at end of input; an empty line still reaches Run and comes back as an
// unknown command.
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Run(line));
}

// Plays the engine's part: builds the objects a scene would hold, sends Awake, Start and Update,
// and turns typed commands into trigger messages and button presses.
public class Scene
{
    public GameObject player, tree;
    public GameObject[] people;
    public TimeStopScript timeStop;
    public AdsManager ads;
    public Wasted wasted;
    public ParticleSystem particles;

    public Scene()
    {
        // Objects from an earlier Scene are destroyed before the list is emptied, so references
        // kept from then read as null. Time.time is not reset, and destruction timers keep
        // counting from it.
        GameObject.all.ForEach(g => UnityEngine.Object.Destroy(g));
        GameObject.all.Clear();
        // An earlier scene may have left time slowed.
        Time.timeScale = 1;

        GameObject managers = new GameObject("Managers");
        managers.AddComponent<AudioSource>();
        SoundManager sound = managers.AddComponent<SoundManager>();
        sound.playerEat = Art<AudioClip>("playerEat");
        sound.copsAudioSource = Add<AudioSource>("CopsRadio");
        sound.copsRadioAudioClips = new[] { Art<AudioClip>("radio1"), Art<AudioClip>("radio2") };
        sound.tree = Add<AudioSource>("TreeSound");
        managers.AddComponent<GameManager>();
        managers.AddComponent<MApplication>();
        // The prefab is inactive, so the status line's cop count skips it and counts only copies
        // made by Instantiate, which start active.
        managers.AddComponent<EnemySpawn>().copPrefab = new GameObject("Cop") { tag = "Cop", activeSelf = false };
        WantedLevel wanted = managers.AddComponent<WantedLevel>();
        wanted.stars = Add<Image>("Stars");
        // Sprites are named 0 to 5, so the status line's stars value is the name of whichever
        // sprite sits on the Stars image.
        wanted.starsSprites = Enumerable.Range(0, 6).Select(n => Art<Sprite>(n.ToString())).ToArray();
        ads = Add<AdsManager>("Ads");
        // Set before the Awake/Start pass; once construction ends, the tests expect Appodeal to
        // hold this key.
        ads.AppKey = "example-app-key";

        player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Renderer>();
        timeStop = managers.AddComponent<TimeStopScript>();
        timeStop.sun = Add<Light>("Sun");
        timeStop.player = player;
        // One material object is both the renderer's starting material and oldPlayerMaterial, so
        // the status line reads player at normal speed.
        timeStop.oldPlayerMaterial = player.GetComponent<Renderer>().material = Art<Material>("player");
        timeStop.newPlayerMaterial = Art<Material>("slowedPlayer");
        timeStop.oldPersonMaterial = Art<Material>("person");
        timeStop.newPersonMaterial = Art<Material>("slowedPerson");
        timeStop.backMusic = Add<AudioSource>("Music");
        timeStop.particlesHandler = new GameObject("Particles");
        // The same ParticleSystem feeds UnscaledTimeParticles and the status line.
        particles = timeStop.particlesHandler.AddComponent<UnscaledTimeParticles>().particleSystem =
            timeStop.particlesHandler.AddComponent<ParticleSystem>();

        people = Enumerable.Range(0, 6).Select(n => new GameObject("Person" + n) { tag = "SmallSpore" }).ToArray();
        foreach (GameObject person in people)
        {
            // Each person gets three kinematic parts. RagdollPerson finds their Rigidbodies
            // through the children, and GetChild(2) is the third part, made last, because children
            // follow creation order in GameObject.all.
            for (int i = 0; i < 3; i++)
            {
                GameObject part = new GameObject("Part" + i);
                part.transform.parent = person.transform;
                part.AddComponent<Rigidbody>().isKinematic = true;
            }
            person.transform.GetChild(2).gameObject.AddComponent<Renderer>().material = timeStop.oldPersonMaterial;
            // This collider's enabled flag is what Standing counts as still up.
            person.AddComponent<SphereCollider>();
            person.AddComponent<NavMeshAgent>();
            person.AddComponent<NavAI>();
            person.AddComponent<Animator>();
            person.AddComponent<RagdollPerson>();
            person.AddComponent<SmallSpore>().car = person;
        }

        tree = new GameObject("Tree");
        tree.AddComponent<BoxCollider>();
        tree.AddComponent<RagdollPerson>();
        tree.AddComponent<Rigidbody>().isKinematic = true;
        tree.AddComponent<Tree>();
        wasted = Add<Wasted>("Wasted");

        // Every object gets Awake before any gets Start, so singletons exist when Start runs. The
        // ToList copy lets scripts create objects meanwhile, but objects made during a pass miss
        // that pass's message.
        foreach (string message in new[] { "Awake", "Start" })
        {
            GameObject.all.ToList().ForEach(g => { if (g) g.SendMessage(message); });
        }
    }

    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
    // Missing art is a blank placeholder with a name.
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// A person counts while alive and while its SphereCollider is enabled; destroyed people drop
    /// out through the bool conversion first.
    /// </summary>
    public GameObject[] Standing() => people.Where(p => p && p.GetComponent<SphereCollider>().enabled).ToArray();

    // One frame of 0.1 s real time: Update goes to every enabled script of every live, active object.
    public void Frame()
    {
        // Real time per frame is fixed at 0.1 s, whatever the time scale.
        Time.unscaledDeltaTime = 0.1f;
        // Game time is scaled: at timeScale 0.2 a frame adds 0.02 s, so timers set with Destroy
        // run five times slower.
        Time.time += 0.1f * Time.timeScale;
        // The snapshot skips inactive or destroyed objects and lets Update spawn new objects,
        // which get their first Update in the next frame.
        foreach (GameObject g in GameObject.all.Where(g => g && g.activeSelf).ToList())
        {
            foreach (MonoBehaviour script in g.GetComponents<MonoBehaviour>().Where(s => s.enabled))
            {
                // Only a non-public instance Update is looked up; scripts without one are passed
                // over.
                script.GetType().GetMethod("Update", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
            }
        }
    }

    public string Run(string line)
    {
        // Splits at the first space only, so "person Player" gives the command person and the
        // argument Player, and an argument may hold spaces.
        string[] words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // Takes the first standing person in array order; when none is left, Enter gets null
            // and does nothing.
            case "person": Enter(Standing().FirstOrDefault(), arg); break;
            case "tree": Enter(tree, arg); break;
            case "time": timeStop.StopTime(); break;
            // An argument that does not parse fails the when guard and falls to the default case.
            case "wait" when float.TryParse(arg, out float seconds):
                // Rounded to whole frames: wait 4.9 runs 49 frames and wait 0.2 runs two.
                for (int i = 0; i < Math.Round(seconds * 10); i++)
                {
                    Frame();
                }
                break;
            case "pause": MApplication.instance.pause = true; break;
            case "resume": MApplication.instance.pause = false; break;
            case "startad": ads.ShowAtStart(); break;
            case "reward": ads.ShowRewardedVideo(); break;
            case "wasted": wasted.YouWasted(); break;
            default: return "unknown command: " + line;
        }
        // Only known commands reach this line. Before any star the null sprite prints as an empty
        // stars value, and cops counts active, live Cop-tagged objects.
        GameManager game = GameManager.Instance;
        return $"fullness {game.fullness}, breakDown {game.breakDown}, accidents {game.accidentCount}, " +
            $"stars {WantedLevel.Instance.stars.sprite?.name}, standing {Standing().Length}, cops {GameObject.FindGameObjectsWithTag("Cop").Length}, " +
            $"timeScale {Time.timeScale}, pitch {timeStop.backMusic.pitch}, timeMultiply {PlayerMovement.timeMultiply}, sun {timeStop.sun.enabled}, " +
            $"particles {particles.time:0.0}, player {player.GetComponent<Renderer>().material.name}, level {Application.loadedLevel}";
    }

    // Something tagged TAG enters the target's trigger.
    void Enter(GameObject target, string tag)
    {
        if (target)
        {
            // Named and tagged with the argument, for example Player, which is what the target's
            // trigger code gets to see.
            GameObject other = new GameObject(tag) { tag = tag };
            target.SendMessage("OnTriggerEnter", other.AddComponent<SphereCollider>());
            // Destroyed at once, so a Cop-tagged visitor is not counted among the cops in the
            // status line.
            UnityEngine.Object.Destroy(other);
        }
    }
}
