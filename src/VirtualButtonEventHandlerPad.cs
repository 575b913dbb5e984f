using UnityEngine;
using Vuforia;

public class VirtualButtonEventHandlerPad : MonoBehaviour, IVirtualButtonEventHandler
{
    public GameObject gun;

    // Called when the scene is loaded
    void Start()
    {
        // Register with the virtual buttons TrackableBehaviour
        VirtualButtonBehaviour[] virtualButtonBehaviours = GetComponentsInChildren<VirtualButtonBehaviour>();
        // Only buttons nested under this object are registered, so others raise no events here.
        foreach (VirtualButtonBehaviour vb in virtualButtonBehaviours)
        {
            vb.RegisterEventHandler(this);
        }
    }

    // Called when the virtual button has just been pressed:
    public void OnButtonPressed(VirtualButtonAbstractBehaviour vb)
    {
        Debug.Log("Button pressed!");
        switch (vb.VirtualButtonName)
        {
            // Only btn3 acts; any other button name is just logged.
            case "btn3":
                gun.SetActive(true);
                break;

        }
    }

    // Called when the virtual button has just been released:
    public void OnButtonReleased(VirtualButtonAbstractBehaviour vb)
    {
        Debug.Log("Button released!");
    }
}
