/*
 * Builds the game's whole scene in code. It clears the shared object list, creates every object
 * with its colliders and scripts, and wires the scripts' fields to one another, so each new
 * PetScene starts from the same setup. Objects enter the scene as they are constructed, but no
 * script's Awake, Start or Update runs until Run plays a frame. Run advances time in fixed steps,
 * and Touch plays an arrival by moving one object onto another and delivering OnTriggerEnter.
 */
using UnityEngine;
using Vuforia;

/// <summary>
/// Creates the game's objects with the scripts from src/ and sets their fields as the scene does, on a
/// fresh stand-in scene; Run and Touch play the engine's frames and physics' contacts.
/// </summary>
public class PetScene
{
    /// <summary>
    /// These objects are kept in fields because GameObject.Find returns only active objects still
    /// in the scene, so a hidden one, such as the inactive gun, can be reached only through its
    /// field.
    /// </summary>
    public readonly GameObject pet, point1, point2, findball, come, play, mice, stars, playerPos;
    public readonly GameObject unicorn, dragon, gun, ballPrefab, floor;
    /// <summary>
    /// These are the command button objects that the pet's handler points to, and are separate from
    /// petButtons, the pressable virtual buttons btn1 to btn5.
    /// </summary>
    public readonly GameObject[] buttons = new GameObject[5];
    public readonly GameObject[] waypoints = new GameObject[8];
    public readonly VirtualButtonBehaviour[] petButtons = new VirtualButtonBehaviour[5];
    public readonly VirtualButtonBehaviour padButton;
    public readonly PetMovement petMovement;
    public readonly MiceMovement miceMovement;
    public readonly ScaleButtons scaleButtons;
    public readonly SwitchManager switchManager;
    public readonly EventManager eventManager;
    public readonly Shoot shoot;
    public readonly BallShoot ballShoot;

    public PetScene()
    {
        // The object list, input axes, held keys and deltaTime are static for the process, so
        // without clearing them a new scene would still contain and run the previous scene's
        // objects.
        EngineHost.Clear();

        // The pet is named Kitten and carries every component its scripts look up; GetComponent
        // returns null for any type that was not added.
        pet = new GameObject("Kitten", typeof(NavMeshAgent), typeof(Animator), typeof(AudioSource), typeof(Collider));
        point1 = Target("Point1", "Point", 4, 6);
        point2 = Target("Point2", "Eat", -4, 6);
        findball = Target("FindBall", "Untagged", 0, 0);
        come = Target("Come", "Untagged", 0, 0);
        play = Target("Play", "Untagged", 0, 0);
        stars = Target("Stars", "Untagged", 0, 0);
        playerPos = Target("PlayerPos", "PlayerPos", 0, -3);
        // The floor is tagged DestroySurface and placed ten units behind the origin; touching it
        // is what makes a ball no longer found in the tests and the example.
        floor = Target("Floor", "DestroySurface", 0, -10);
        // This object is not kept in a field, so it exists only for lookups by name.
        new GameObject("ShootButton");

        mice = new GameObject("Mouse", typeof(NavMeshAgent), typeof(Collider)) { tag = "Mice" };
        mice.transform.position = new Vector3(3, 0, 3);
        for (int i = 0; i < waypoints.Length; i++)
        {
            // The eight waypoints lie on a grid two units apart, with i % 4 giving the column and
            // i / 4 the row, so Waypoint6 (i = 5) sits at (2, 0, 2).
            waypoints[i] = Target("Waypoint" + (i + 1), "Waypoint", i % 4 * 2, i / 4 * 2);
        }
        miceMovement = mice.AddComponent<MiceMovement>();
        miceMovement.waypoint1 = waypoints[0];
        miceMovement.waypoint2 = waypoints[1];
        miceMovement.waypoint3 = waypoints[2];
        miceMovement.waypoint4 = waypoints[3];
        miceMovement.waypoint5 = waypoints[4];
        miceMovement.waypoint6 = waypoints[5];
        miceMovement.waypoint7 = waypoints[6];
        miceMovement.waypoint8 = waypoints[7];

        GameObject events = new GameObject("EventManager");
        unicorn = new GameObject("Unicorn");
        dragon = new GameObject("Dragon");
        scaleButtons = events.AddComponent<ScaleButtons>();
        scaleButtons.pet = pet;
        switchManager = events.AddComponent<SwitchManager>();
        switchManager.kitten = pet;
        switchManager.unicorn = unicorn;
        switchManager.dragon = dragon;
        eventManager = events.AddComponent<EventManager>();

        petMovement = pet.AddComponent<PetMovement>();
        petMovement.point1 = point1;
        petMovement.point2 = point2;
        petMovement.findball = findball;
        petMovement.come = come;
        petMovement.play = play;
        petMovement.mice = mice;
        petMovement.stars = stars;
        petMovement.eventmanager = events;
        // This is the number of hits the fainting tests need, and the example fires exactly this
        // many shots.
        petMovement.ballsquantity = 3;
        // Each clip has a distinct name because callers tell which sound is set by
        // audio.clip.name.
        petMovement.sleepsound = new AudioClip { name = "sleep" };
        petMovement.meowsound = new AudioClip { name = "meow" };
        petMovement.eatingsound = new AudioClip { name = "eating" };
        petMovement.eatendsound = new AudioClip { name = "eat end" };
        petMovement.walksound = new AudioClip { name = "walk" };
        petMovement.runsound = new AudioClip { name = "run" };
        petMovement.idlesound = new AudioClip { name = "idle" };

        GameObject imageTarget = new GameObject("ImageTarget", typeof(AudioSource));
        VirtualButtonEventHandlerPet petHandler = imageTarget.AddComponent<VirtualButtonEventHandlerPet>();
        // Each virtual button btn1 to btn5 is made a child of the image target, next to a plain
        // Button object with the same number.
        for (int i = 0; i < 5; i++)
        {
            buttons[i] = new GameObject("Button" + (i + 1));
            petButtons[i] = VirtualButton("btn" + (i + 1), imageTarget);
        }
        petHandler.button1 = buttons[0];
        petHandler.button2 = buttons[1];
        petHandler.button3 = buttons[2];
        petHandler.button4 = buttons[3];
        petHandler.button5 = buttons[4];
        petHandler.point1 = point1;
        petHandler.point2 = point2;
        petHandler.findball = findball;
        petHandler.come = come;
        petHandler.play = play;
        petHandler.pet = pet;

        // Prefab takes the ball out of the scene, so frames never run it and Find never returns
        // it; only the copies made by Instantiate, named "Ball 1(Clone)", take part.
        ballPrefab = EngineHost.Prefab(new GameObject("Ball 1", typeof(Rigidbody), typeof(Collider), typeof(AudioSource)) { tag = "Ball" });
        // These scripts are copied into every ball with their awoken and started flags cleared, so
        // each copy's Awake and Start run on its own first frame.
        ballPrefab.AddComponent<ForceAtStart>();
        ballPrefab.AddComponent<HitSound>();
        ballPrefab.AddComponent<DestroyOnFall>();

        // The gun stands at the player facing the pet, and is hidden until the pad's btn3 shows it.
        gun = new GameObject("Gun", typeof(AudioSource));
        gun.transform.position = new Vector3(0, 1, -3);
        gun.transform.rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));
        // An inactive object's scripts get no Awake, Start or Update until something activates it.
        gun.SetActive(false);
        shoot = gun.AddComponent<Shoot>();
        shoot.gun = gun;
        ballShoot = gun.AddComponent<BallShoot>();
        // This points at the prefab's Rigidbody; Instantiate on a component copies the whole
        // object it belongs to and returns the copy's Rigidbody.
        ballShoot.rigid = ballPrefab.GetComponent<Rigidbody>();

        GameObject pad = new GameObject("Pad");
        pad.AddComponent<VirtualButtonEventHandlerPad>().gun = gun;
        // This btn3 has the same name as the image target's btn3, but it is a separate object
        // under Pad, reached through padButton.
        padButton = VirtualButton("btn3", pad);
    }

    static GameObject Target(string name, string tag, float x, float z)
    {
        // Every target gets a Collider because Touch passes the target's Collider to
        // OnTriggerEnter, and without one the scripts would receive null.
        GameObject target = new GameObject(name, typeof(Collider)) { tag = tag };
        target.transform.position = new Vector3(x, 0, z);
        return target;
    }

    static VirtualButtonBehaviour VirtualButton(string name, GameObject parent)
    {
        GameObject button = new GameObject(name);
        // Parenting lets the parent's GetComponentsInChildren find the button, and makes the
        // button inactive in the hierarchy whenever the parent is.
        button.transform.SetParent(parent.transform);
        VirtualButtonBehaviour behaviour = button.AddComponent<VirtualButtonBehaviour>();
        behaviour.VirtualButtonName = name;
        return behaviour;
    }

    /// <summary>Runs frames of step seconds for about seconds in all.</summary>
    public void Run(float seconds, float step = 0.1f)
    {
        // The frame count is seconds / step rounded, and never less than one: Run(31) plays 310
        // frames of 0.1 s, Run(0.2f) plays two, and Run(0.01f) rounds to zero but still plays one.
        int frames = System.Math.Max(1, (int)System.MathF.Round(seconds / step));
        for (int frame = 0; frame < frames; frame++)
        {
            EngineHost.RunFrame(step);
        }
    }

    /// <summary>Moves mover onto target and reports the trigger contact to mover's scripts.</summary>
    public void Touch(GameObject mover, GameObject target)
    {
        // The mover is placed first so the scripts handling the contact see it already on the
        // target; no frame runs in between, so Update waits for the next Run.
        mover.transform.position = target.transform.position;
        // SendMessage calls OnTriggerEnter on every script of the mover, public or not, and skips
        // any script without that method.
        mover.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
    }
}
