/*
 * Activates the assigned gun object whenever ShootBall is invoked.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuforia;

public class Shoot : MonoBehaviour
{
    public GameObject gun;

    public void ShootBall()
    {
        gun.SetActive(true);
    }
}
