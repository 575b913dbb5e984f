using UnityEngine;

public class HitSound : MonoBehaviour
{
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
    /// Plays the attached clip on every collision, restarting it if it is already playing.
    /// </summary>
    private void OnCollisionEnter()
    {
        audio.Play();
    }
}
