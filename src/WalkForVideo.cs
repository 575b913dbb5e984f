/*
 * Walks the pet's NavMeshAgent to the waypoint when GoToWaypoint is called, stops it once timer
 * seconds have counted down, and feeds the agent's relative speed to the Animator every frame.
 */
using UnityEngine;

public class WalkForVideo : MonoBehaviour {
    public GameObject pet;
    public GameObject waypoint;
    public float petspeed;
    private float starttimer;
    public float timer = 10;
    private bool walking;
    private NavMeshAgent nav;
    private Animator anim;
    // Use this for initialization
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        starttimer = timer;
    }
    // Update is called once per frame
    void Update()
    {
        anim.SetFloat("Speed", petspeed);
        // This is the share of the agent's maximum speed it currently wants, and the Animator only
        // receives it on the next frame because SetFloat runs first.
        petspeed = nav.desiredVelocity.magnitude / nav.speed;
        
        if (walking)
        {
            if (timer <= 0)
            {
                nav.Stop();
                walking = false;
                // Restores the countdown captured in Start so the next walk lasts just as long.
                timer = starttimer;
            }
            timer -= Time.deltaTime;
        }
       
    }
    public void GoToWaypoint()
    {
        nav.SetDestination(waypoint.transform.position);
        nav.Resume();
        walking = true;
    }

}
