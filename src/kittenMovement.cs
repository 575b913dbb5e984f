using UnityEngine;

/// <summary>
/// Only sets animator parameters from keyboard input; this script moves nothing itself.
/// </summary>
public class kittenMovement : MonoBehaviour
{
    Animator animator;
    float vertical;
    float horizontal;

    // Hashing our strings for use later.
    int jumpHash = Animator.StringToHash("Jump");

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Forward movement
        vertical = Input.GetAxis("Vertical");
        // Axis values run from -1 to 1, so a negative Speed means backward input.
        animator.SetFloat("Speed", vertical);

        // Turning movement
        horizontal = Input.GetAxis("Horizontal");
        animator.SetFloat("Direction", horizontal);

        // Jump movement
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Uses the hash computed once at field initialisation instead of passing the name each
            // press.
            animator.SetTrigger(jumpHash);
        }

    }
}
