/*
 * Turns presses on Vuforia virtual buttons into pet commands. Each press plays a sound, hides all
 * five buttons, resets the cooldown timer, activates the matching command marker and sets
 * PetMovement.pointactivity, so the pet starts that command on its next Update. Update shows every
 * button again once counter reaches 5, giving a five-second lockout after each press.
 */
using UnityEngine;
using Vuforia;

public class VirtualButtonEventHandlerPet : MonoBehaviour, IVirtualButtonEventHandler
{

    public GameObject ball;
    AudioSource audio;

    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public GameObject button4;
    public GameObject button5;

    public GameObject point1;
    public GameObject point2;
    public GameObject findball;
    public GameObject come;
    public GameObject play;

    /// <summary>
    /// Seconds since the last press; Update keeps adding to it every frame.
    /// </summary>
    public float counter;
    public float counter2;
    public float counter3;

    public GameObject pet;
    public PetMovement petmovscript;

    // Called when the scene is loaded
    void Start()
    {
        // Register with the virtual buttons TrackableBehaviour
        VirtualButtonBehaviour[] virtualButtonBehaviours = GetComponentsInChildren<VirtualButtonBehaviour>();
        // Registers this handler with every virtual button under this object so their press
        // callbacks arrive here.
        foreach (VirtualButtonBehaviour vb in virtualButtonBehaviours)
        {
            vb.RegisterEventHandler(this);
        }

        audio = GetComponent<AudioSource>();
        // The pet must have a PetMovement component; its pointactivity flag is how commands are
        // handed over.
        petmovscript = pet.GetComponent<PetMovement>();

        // These states last only until counter first reaches 5, after which all buttons are shown.
        button1.SetActive(true);
        button2.SetActive(false);
    }

    private void Update()
    {
        // Runs every frame once 5 s have passed since the last press; for example, a press at 12 s
        // hides the buttons until about 17 s.
        if (counter >= 5)
        {
            button1.SetActive(true);
            button2.SetActive(true);
            button3.SetActive(true);
            button4.SetActive(true);
            button5.SetActive(true);

        }

        counter += Time.deltaTime;
    }

    // Called when the virtual button has just been pressed:
    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
        Debug.Log("Button pressed!");

        switch (vb.VirtualButtonName)
        {
            // Sleep
            case "btn1":
                audio.Play();

                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                button4.SetActive(false);
                button5.SetActive(false);
                counter = 0;

                // PetMovement acts only when the marker is active and the flag is set, so both are
                // set together.
                point1.SetActive(true);
                petmovscript.pointactivity = true;
                break;

            // Eat
            case "btn2":
                audio.Play();

                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                button4.SetActive(false);
                button5.SetActive(false);
                counter = 0;

                point2.SetActive(true);
                petmovscript.pointactivity = true;
                break;

            // Play
            case "btn3":
                audio.Play();
                // Fetch proceeds only if a shot ball exists; otherwise PetMovement hides this
                // marker on its next Update.
                findball.SetActive(true);

                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                button4.SetActive(false);
                button5.SetActive(false);
                counter = 0;

                petmovscript.pointactivity = true;
                break;

            // Come
            case "btn4":
                audio.Play();

                come.SetActive(true);

                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                button4.SetActive(false);
                button5.SetActive(false);
                counter = 0;

                petmovscript.pointactivity = true;
                break;

            // Follow Mouse
            case "btn5":
                audio.Play();

                // PetMovement then re-shows the mice and chases it.
                play.SetActive(true);

                button1.SetActive(false);
                button2.SetActive(false);
                button3.SetActive(false);
                button4.SetActive(false);
                button5.SetActive(false);
                counter = 0;

                petmovscript.pointactivity = true;
                break;

        }
    }

    // Called when the virtual button has just been released:
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
        
    }
}
