/*
 * Exits the running player when QuitGame is called; the Editor ignores this.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
}
