using UnityEngine;

public class DestroyOnFall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Removes this whole object as soon as it touches a collider tagged DestroySurface.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("DestroySurface"))
        {
            Destroy(gameObject);
        }
    }
}
