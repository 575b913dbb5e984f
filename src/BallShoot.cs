using UnityEngine;

public class BallShoot : MonoBehaviour
{
    public Rigidbody rigid;

    AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Spawns a copy of the rigid prefab at this object's position and rotation, then plays the
    /// shot sound.
    /// </summary>
    public void ShootBall()
    {
        Instantiate(rigid, transform.position, transform.rotation);

        audio.Play();
    }
}
