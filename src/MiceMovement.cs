/*
 * Moves an object around a loop of eight waypoints with a NavMeshAgent: Update sends the agent to
 * the waypoint matching number every frame, and entering a Waypoint-tagged trigger advances number
 * to the next one.
 */
using UnityEngine;

public class MiceMovement : MonoBehaviour
{
    public GameObject waypoint1;
    public GameObject waypoint2;
    public GameObject waypoint3;
    public GameObject waypoint4;
    public GameObject waypoint5;
    public GameObject waypoint6;
    public GameObject waypoint7;
    public GameObject waypoint8;
    public int number;
    NavMeshAgent nav;

    // Start is called before the first frame update
    void Start()
    {
        nav = GetComponent<NavMeshAgent>();
        // Start overrides any inspector value, so the loop always begins at waypoint1.
        number = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Values below 1 match no branch, so no destination is set and the agent keeps its
        // previous one.
        if (number == 1)
        {
            nav.SetDestination(waypoint1.transform.position);
        }

        if (number == 2)
        {
            nav.SetDestination(waypoint2.transform.position);
        }

        if (number == 3)
        {
            nav.SetDestination(waypoint3.transform.position);
        }

        if (number == 4)
        {
            nav.SetDestination(waypoint4.transform.position);
        }

        if (number == 5)
        {
            nav.SetDestination(waypoint5.transform.position);
        }

        if (number == 6)
        {
            nav.SetDestination(waypoint6.transform.position);
        }

        if (number == 7)
        {
            nav.SetDestination(waypoint7.transform.position);
        }

        if (number == 8)
        {
            nav.SetDestination(waypoint8.transform.position);
        }

        // After the eighth waypoint's trigger, number becomes 9. No destination is set in that
        // frame, and this reset makes the next frame head back to waypoint1.
        if (number >= 9)
        {
            number = 1;
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        // Any Waypoint-tagged trigger advances the index, not only the one currently targeted.
        if (other.gameObject.CompareTag("Waypoint"))
        {
            number++;
            Debug.Log("Collide!");
        }
    }
}
