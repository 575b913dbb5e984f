/*
 * Drives the pet's NavMeshAgent, animator and audio from command markers that the virtual-button
 * handler activates. The handler turns a marker on and sets pointactivity; the next Update runs
 * that command's one-time setup and clears the flag, and follow-type commands keep retargeting
 * every frame while their marker stays active. Trigger contacts end commands and start timed
 * states (sleeping, eating, fainting), which Update counts down with Time.deltaTime. Fainting
 * suspends all command handling until its timer runs out. Every speed is multiplied by the
 * ScaleButtons factor, so the agent moves in step with the resized model.
 */
using UnityEngine;

public class PetMovement : MonoBehaviour
{
    public float idlespeed = 3.2f;
    public float walkspeed = 3.5f;
    public float runspeed = 10;
    public GameObject point1;
    public GameObject point2;
    public GameObject findball;
    public GameObject come;
    public GameObject play;
    public GameObject mice;

    /// <summary>
    /// Ball being fetched. It is set once when a fetch begins and is targeted every frame until the
    /// pet touches a Ball-tagged trigger.
    /// </summary>
    GameObject ballpos;
    public GameObject stars;

    public GameObject ball;
    public GameObject gun;
    /// <summary>
    /// Spot the pet returns to. GameObject.Find only finds active objects, so it must be active
    /// when Start runs; each command that ends here shows it again.
    /// </summary>
    GameObject playerpos;

    /// <summary>
    /// Hits left before fainting; refilled from ballsquantity at Start and after each recovery.
    /// </summary>
    int qballs;
    public int ballsquantity;
    public Rigidbody rigid;

    public float petspeed;
    public float desvelo;
    /// <summary>
    /// One-shot flag set by the button handler or PointActive. The first command block in Update
    /// that sees its marker active clears it, so that block's setup runs once.
    /// </summary>
    public bool pointactivity;
    /// <summary>
    /// Scales the animator Speed value: 0.5 while walking, 1 while running.
    /// </summary>
    public float motionmulti;

    public bool eat;
    public bool sleep;
    public bool fainted;
    public bool shooting;

    public float eatingtime;
    public float sleepingtime;
    float faintcount;
    public float faintedtime = 10f;
    public float shootingtime;

    GameObject shootbutton;
    public GameObject eventmanager;
    ScaleButtons scalebuttons;
    public bool search;

    public float deep = 100;

    AudioSource audio;
    public AudioClip sleepsound;
    public AudioClip meowsound;
    public AudioClip eatingsound;
    public AudioClip eatendsound;
    public AudioClip walksound;
    public AudioClip runsound;
    public AudioClip idlesound;

    // Start is called before the first frame update
    void Start()
    {
        playerpos = GameObject.Find("PlayerPos").gameObject;
        shootbutton = GameObject.Find("ShootButton").gameObject;
        // eventmanager must carry a ScaleButtons component; its scalemulti is read each time a
        // speed is set.
        scalebuttons = eventmanager.GetComponent<ScaleButtons>();

        // All command markers start hidden, so no command is pending at launch.
        point1.SetActive(false);
        point2.SetActive(false);
        findball.SetActive(false);
        come.SetActive(false);
        play.SetActive(false);
        mice.SetActive(false);
        stars.SetActive(false);

        qballs = ballsquantity;
        faintcount = faintedtime;
        audio = GetComponent<AudioSource>();
    }

    NavMeshAgent nav;
    Animator anim;
    /// <summary>
    /// Awake caches the agent and animator before Start runs.
    /// </summary>
    private void Awake()
    {
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // While fainted none of these blocks run, so commands and the eat and sleep timers are
        // suspended. A marker activated meanwhile keeps pointactivity set and is handled after
        // recovery.
        if(fainted == false)
        {
            if (point1.activeSelf == true && pointactivity == true)
            {
                nav.Resume();

                // Clears any ongoing sleep so the walk replaces it; sleep is set again when a
                // Point-tagged trigger is reached.
                sleep = false;

                audio.Stop();
                audio.clip = walksound;
                audio.Play();

                // For example, walkspeed 3.5 with scalemulti 2 gives an agent speed of 7.
                nav.speed = walkspeed * scalebuttons.scalemulti;
                motionmulti = 0.5f;
                nav.SetDestination(point1.transform.position);
                pointactivity = false;
            }

            // Checked after point1, whose block clears pointactivity, so if both markers are
            // active only point1 starts from that flag.
            if (point2.activeSelf == true && pointactivity == true)
            {
                nav.Resume();

                eat = false;

                audio.Stop();
                audio.clip = walksound;
                audio.Play();

                nav.speed = walkspeed * scalebuttons.scalemulti;
                motionmulti = 0.5f;
                nav.SetDestination(point2.transform.position);
                pointactivity = false;
            }

            // With no shot ball in the scene the fetch command ends before it starts.
            if (findball.activeSelf == true && pointactivity == true && GameObject.Find("Ball 1(Clone)") == null)
            {
                findball.SetActive(false);
                pointactivity = false;
            }

            // Fetch: setup runs once, then the destination tracks the ball every frame so a moving
            // ball is followed.
            if (findball.activeSelf == true)
            {
                if (pointactivity == true)
                {
                    // The ball is found by its clone name; the check above ends the command when
                    // none is active.
                    ballpos = GameObject.Find("Ball 1(Clone)").gameObject;

                    nav.Resume();

                    audio.Stop();
                    audio.clip = runsound;
                    audio.Play();

                    eat = false;
                    sleep = false;
                    nav.speed = runspeed * scalebuttons.scalemulti;
                    motionmulti = 1;
                    // Re-shows the return spot, which the PlayerPos trigger hides on arrival, so
                    // the pet can head back to it after picking up the ball.
                    playerpos.SetActive(true);
                    search = true;
                    pointactivity = false;
                }

                nav.SetDestination(ballpos.transform.position);
            }

            // Come: walks to the player spot, retargeting every frame until the PlayerPos trigger
            // clears this marker.
            if (come.activeSelf == true)
            {
                if (pointactivity == true)
                {
                    nav.Resume();

                    eat = false;
                    sleep = false;

                    audio.Stop();
                    audio.clip = walksound;
                    audio.Play();

                    nav.speed = walkspeed * scalebuttons.scalemulti;
                    motionmulti = 0.5f;
                    playerpos.SetActive(true);
                    pointactivity = false;
                }

                nav.SetDestination(playerpos.transform.position);

            }

            if (play.activeSelf == true)
            {
                if (pointactivity == true)
                {
                    // Play re-shows the mice, which was hidden when last caught, and chases it at
                    // run speed every frame until the Mice trigger ends the command.
                    mice.SetActive(true);
                    nav.Resume();

                    audio.Stop();
                    audio.clip = runsound;
                    audio.Play();

                    eat = false;
                    sleep = false;
                    nav.speed = runspeed * scalebuttons.scalemulti;
                    motionmulti = 1;
                    playerpos.SetActive(true);
                    pointactivity = false;
                }

                nav.SetDestination(mice.transform.position);
            }

            if (eat == true)
            {
                // In the last second of the 30 s meal the clip switches to eatendsound; comparing
                // the clip keeps it from restarting every frame.
                if (eatingtime < 1 && audio.clip != eatendsound)
                {
                    audio.Stop();
                    audio.clip = eatendsound;
                    audio.Play();
                }


                // The check uses the value from before this frame's decrement, so eating ends one
                // frame after the timer drops below zero.
                if (eatingtime < 0)
                {
                    eat = false;
                    audio.Stop();
                }
                eatingtime -= Time.deltaTime;
            }

            // Sleep lasts 30 s from the Point trigger, then the sleep audio stops.
            if (sleep == true)
            {
                if (sleepingtime < 0)
                {
                    sleep = false;
                    audio.Stop();
                }
                sleepingtime -= Time.deltaTime;
            }
        }

        if(fainted == true)
        {
            // Audio is stopped every frame while fainted.
            audio.Stop();

            // After faintedtime seconds the pet recovers: the stars are hidden and the hit count
            // is refilled.
            if (faintcount < 0)
            {
                fainted = false;
                stars.SetActive(false);
                qballs = ballsquantity;
            }
            faintcount -= Time.deltaTime;
        }

        // shooting stays true for 0.5 s after ShootingActive; only Ball hits inside that window
        // count toward fainting.
        if (shooting == true)
        {
            if(shootingtime < 0)
            {
                shooting = false;
            }

            shootingtime -= Time.deltaTime;
        }

        // The animator receives the value computed on the previous frame, before petspeed is
        // refreshed below.
        anim.SetFloat("Speed", petspeed);
        // Normalised agent speed times motionmulti: walking at full agent speed gives 1 × 0.5 =
        // 0.5, running gives 1, and standing gives 0.
        petspeed = nav.desiredVelocity.magnitude / nav.speed * motionmulti;

        anim.SetBool("Eating", eat);
        anim.SetBool("Sleeping", sleep);
        anim.SetBool("Fainted", fainted);

        desvelo = nav.desiredVelocity.magnitude;
        
    }

    private void OnTriggerEnter(Collider other)
    {
        // A Point-tagged trigger halts the agent, starts a 30 s sleep and hides that trigger
        // object, so it fires once per command.
        if (other.gameObject.CompareTag("Point"))
        {
            nav.Stop();

            audio.Stop();
            sleep = true;
            sleepingtime = 30;

            audio.clip = sleepsound;
            audio.Play();

            other.gameObject.SetActive(false);
        }

        // An Eat-tagged trigger follows the same pattern with a 30 s meal.
        if (other.gameObject.CompareTag("Eat"))
        {
            nav.Stop();

            audio.Stop();
            eat = true;
            eatingtime = 30;

            audio.clip = eatingsound;
            audio.Play();

            other.gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("Ball"))
        {
            // Hits count only while shooting and not fetching. The hit that finds qballs at 1
            // makes the pet faint; for example, with ballsquantity 3 the third hit faints it and
            // leaves qballs at 0.
            if(search == false && shooting == true)
            {
                if(qballs == 1)
                {
                    nav.Stop();

                    audio.Stop();

                    eat = false;
                    sleep = false;
                    fainted = true;
                    faintcount = faintedtime;
                    stars.SetActive(true);
                }

                qballs--;
            }

            // While fetching, touching a ball destroys the ball being fetched (ballpos), ends the
            // fetch command and walks the pet back to the player spot.
            if (search == true)
            {
                Destroy(ballpos.gameObject);
                findball.SetActive(false);

                audio.Stop();

                nav.speed = walkspeed * scalebuttons.scalemulti;
                motionmulti = 0.5f;
                nav.SetDestination(playerpos.transform.position);
                search = false;
            }
        }

        // Arrival at the player spot ends come and play and hides the spot until a command shows
        // it again.
        if (other.gameObject.CompareTag("PlayerPos"))
        {
            nav.Stop();

            audio.Stop();

            come.SetActive(false);
            play.SetActive(false);
            other.gameObject.SetActive(false);
        }

        // Catching the mice ends play, hides the mice and walks the pet back to the player spot.
        if (other.gameObject.CompareTag("Mice"))
        {
            play.SetActive(false);

            audio.Stop();

            nav.speed = walkspeed * scalebuttons.scalemulti;
            motionmulti = 0.5f;

            nav.SetDestination(playerpos.transform.position);

            other.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the 0.5 s window in which Ball contacts count as hits.
    /// </summary>
    public void ShootingActive()
    {
        shooting = true;
        shootingtime = 0.5f;
    }

    /// <summary>
    /// Flags a newly activated marker for handling in the next Update.
    /// </summary>
    public void PointActive()
    {
        pointactivity = true;
    }

}
