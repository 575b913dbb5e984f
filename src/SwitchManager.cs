/*
 * Shows one of three pets according to petnumber and reapplies the choice every frame; SwitchPet
 * advances to the next pet.
 */
using UnityEngine;

public class SwitchManager : MonoBehaviour
{
    public int petnumber = 1;
    public GameObject kitten;
    public GameObject unicorn;
    public GameObject dragon;

    // Start is called before the first frame update
    void Start()
    {
        // The kitten is not hidden here, so it is the pet visible at launch.
        unicorn.SetActive(false);
        dragon.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(petnumber == 1)
        {
            kitten.SetActive(true);
            unicorn.SetActive(false);
            dragon.SetActive(false);
        }

        if (petnumber == 2)
        {
            kitten.SetActive(false);
            unicorn.SetActive(true);
            dragon.SetActive(false);
        }

        if (petnumber == 3)
        {
            kitten.SetActive(false);
            unicorn.SetActive(false);
            dragon.SetActive(true);
        }

        // SwitchPet on the dragon gives 4, which is reset here to 1; the kitten reappears on the
        // next frame.
        if (petnumber == 4)
        {
            petnumber = 1;
        }
    }

    public void SwitchPet()
    {
        petnumber++;
    }
}
