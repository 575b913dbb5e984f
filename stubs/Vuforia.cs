// Stand-in for Vuforia's virtual buttons, which cannot be had here: no camera sees a button covered,
// so the host presses and releases them.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface IVirtualButtonEventHandler
    {
        void OnButtonPressed(VirtualButtonAbstractBehaviour vb);
        void OnButtonReleased(VirtualButtonAbstractBehaviour vb);
    }

    public abstract class VirtualButtonAbstractBehaviour : MonoBehaviour
    {
        readonly List<IVirtualButtonEventHandler> handlers = new List<IVirtualButtonEventHandler>();

        public string VirtualButtonName;

        public void RegisterEventHandler(IVirtualButtonEventHandler eventHandler) => handlers.Add(eventHandler);

        // Stands for the camera seeing the button covered, then uncovered.
        public void Press() => handlers.ForEach(handler => handler.OnButtonPressed(this));
        public void Release() => handlers.ForEach(handler => handler.OnButtonReleased(this));
    }

    public class VirtualButtonBehaviour : VirtualButtonAbstractBehaviour
    {
    }
}
