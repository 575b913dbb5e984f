using UnityEngine;
using UnityEngine.UI;
using Vuforia;

/// <summary>
/// scalemulti tracks the pet's size for PetMovement's speeds; each step changes it by scalingSpeed
/// times petmulti, 0.03 * 7.3 = 0.219 by default.
/// </summary>
public class ScaleButtons : MonoBehaviour
{
    public float scalingSpeed = 0.03f; // How fast you scale
    public float petmulti = 7.3f;
    public float scalemulti = 1;

    public GameObject pet;

    private bool repeatScaleUp = false; // If holding down the button will keep increasing the scale
    private bool repeatScaleDown = false; // If holding down the button will keep decreasing the scale

    void Update()
    {
        // Keeps scaling if the button is held
        if (repeatScaleUp)
        {
            // A held button scales once per frame, so the rate depends on the frame rate.
            ScaleUpButton();
        }
        if (repeatScaleDown)
        {
            ScaleDownButton();
        }

        // Keeps scalemulti above zero, since PetMovement multiplies agent speed by it and later
        // divides by that speed.
        if(scalemulti <= 0)
        {
            scalemulti = 0.00001f;
        }
    }

    public void ScaleUpButton()
    {
        pet.transform.localScale += new Vector3(scalingSpeed, scalingSpeed, scalingSpeed); // Add to scale
        scalemulti += scalingSpeed * petmulti;
    }

    public void ScaleUpButtonRepeat()
    {
        repeatScaleUp = true; // Set repeat to true
        Debug.Log("Up"); // Output current status
    }

    public void ScaleDownButtonRepeat()
    {
        repeatScaleDown = true; // Set repeat to true
        Debug.Log("Down"); // Output current status
    }

    public void ScaleUpButtonOff()
    {
        repeatScaleUp = false; // Set repeat to false
        Debug.Log("Off"); // Output current status
    }

    public void ScaleDownButtonOff()
    {
        repeatScaleDown = false; // Set repeat to false
        Debug.Log("Off"); // Output current status
    }

    public void ScaleDownButton()
    {
        // Stops before the scale reaches zero, which would invert the model
        if (pet.transform.localScale.x <= scalingSpeed)
        {
            return;
        }
        pet.transform.localScale += new Vector3(-scalingSpeed, -scalingSpeed, -scalingSpeed); // Remove from scale
        scalemulti -= scalingSpeed * petmulti;
    }
}
