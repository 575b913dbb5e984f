using UnityEngine;

public class ForceAtStart : MonoBehaviour
{
    Rigidbody rigid;
    public float strength = 500;
    // Start is called before the first frame update
    void Start()
    {
        rigid = GetComponent<Rigidbody>();
        // One-off push along the object's local backward direction, scaled by strength; needs a
        // Rigidbody on this object.
        rigid.AddForce(-transform.forward * strength);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
