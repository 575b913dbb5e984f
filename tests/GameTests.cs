/*
 * Checks the scripts other than the pet's commands, each on a fresh PetScene, since xUnit creates
 * a new instance of the class, and so a new scene, for every test. The tests call the scripts'
 * public methods directly, play frames with Run, and read results from transforms, animator
 * values, agent destinations, and the AudioSource and Rigidbody records. Most tests begin with a
 * short Run so that the scripts' Awake and Start have already executed.
 */
using UnityEngine;
using Vuforia;
using Xunit;

/// <summary>
/// The other scripts: scaling, switching, the gun and its ball, the mouse, the video walk, the
/// kitten's input and quitting.
/// </summary>
public class GameTests
{
    readonly PetScene scene = new PetScene();

    [Fact]
    public void Scale_StepsScaleAndScalemultiAndAHeldButtonStepsEachFrame()
    {
        // One press scales the pet from 1 to 1.03 and scalemulti from 1 to 1.219; ScaleDownButton
        // returns both to 1.
        scene.scaleButtons.ScaleUpButton();
        Assert.Equal(1.03f, scene.pet.transform.localScale.x, 4);
        Assert.Equal(1.219f, scene.scaleButtons.scalemulti, 4);
        scene.scaleButtons.ScaleDownButton();
        Assert.Equal(1, scene.pet.transform.localScale.y, 4);
        Assert.Equal(1, scene.scaleButtons.scalemulti, 4);

        scene.scaleButtons.ScaleUpButtonRepeat();
        scene.Run(0.3f);
        scene.scaleButtons.ScaleUpButtonOff();
        // The extra 0.3 s after ScaleUpButtonOff must change nothing, so only the three held
        // frames count: 1 + 3 × 0.219 = 1.657.
        scene.Run(0.3f);
        Assert.Equal(1 + 3 * 0.219f, scene.scaleButtons.scalemulti, 4);

        scene.scaleButtons.ScaleDownButtonRepeat();
        // Holding the down button for 40 frames must not bring scalemulti or the scale to zero or
        // below.
        scene.Run(4);
        Assert.True(scene.scaleButtons.scalemulti > 0);
        Assert.True(scene.pet.transform.localScale.x > 0);
    }

    [Fact]
    public void SwitchPet_CyclesKittenUnicornDragonOneShownAtATime()
    {
        GameObject[] pets = { scene.pet, scene.unicorn, scene.dragon };
        scene.Run(0.1f);
        // The kitten starts shown, so three switches should show the unicorn, then the dragon,
        // then the kitten again.
        foreach (int shown in new[] { 1, 2, 0 })
        {
            scene.switchManager.SwitchPet();
            scene.Run(0.2f);
            for (int i = 0; i < pets.Length; i++)
            {
                Assert.Equal(i == shown, pets[i].activeSelf);
            }
        }
    }

    [Fact]
    public void Gun_ShownByThePadsBtn3AndShootButNotByAnotherButton()
    {
        // A second button named btn1 is placed under the pad before the first frame; pressing it
        // must leave the gun hidden.
        GameObject other = new GameObject("btn1");
        other.transform.SetParent(scene.padButton.transform.parent);
        other.AddComponent<VirtualButtonBehaviour>().VirtualButtonName = "btn1";
        scene.Run(0.1f);
        other.GetComponent<VirtualButtonBehaviour>().Press();
        Assert.False(scene.gun.activeSelf);
        scene.padButton.Press();
        Assert.True(scene.gun.activeSelf);

        // Shoot's ShootBall must show the gun again even after it has been hidden by hand.
        scene.gun.SetActive(false);
        scene.shoot.ShootBall();
        Assert.True(scene.gun.activeSelf);
    }

    [Fact]
    public void BallShoot_SpawnsACopyOfThePrefabAtTheGunAndPlaysTheShot()
    {
        scene.gun.SetActive(true);
        scene.Run(0.1f);
        scene.ballShoot.ShootBall();
        GameObject ball = GameObject.Find("Ball 1(Clone)");
        Assert.NotSame(scene.ballPrefab, ball);
        Assert.True(ball.CompareTag("Ball"));
        Assert.Equal(scene.gun.transform.position, ball.transform.position);
        Assert.Equal(scene.gun.transform.rotation, ball.transform.rotation);
        Assert.True(scene.gun.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void Ball_IsPushedBackwardSoundsOnHitsAndFallsOnlyOnDestroySurface()
    {
        // A 90° turn about y makes the gun's forward (1, 0, 0), so a force of -500 on x and 0 on z
        // means a push of 500 against the gun's forward.
        scene.gun.transform.rotation = Quaternion.AngleAxis(90, new Vector3(0, 1, 0));
        scene.gun.SetActive(true);
        scene.Run(0.1f);
        scene.ballShoot.ShootBall();
        GameObject ball = GameObject.Find("Ball 1(Clone)");
        // The copy's scripts get Awake and Start in this frame, because Instantiate cleared their
        // flags.
        scene.Run(0.1f);
        Vector3 force = ball.GetComponent<Rigidbody>().addedForce;
        Assert.Equal(-500, force.x, 2);
        Assert.Equal(0, force.z, 2);

        ball.SendMessage("OnCollisionEnter");
        Assert.True(ball.GetComponent<AudioSource>().isPlaying);

        // Point1 is tagged Point, so landing there must leave the ball findable, while landing on
        // the DestroySurface floor must not.
        scene.Touch(ball, scene.point1);
        Assert.NotNull(GameObject.Find(ball.name));
        scene.Touch(ball, scene.floor);
        Assert.Null(GameObject.Find(ball.name));
    }

    [Fact]
    public void Mouse_WalksTheEightWaypointsInOrderAndStartsAgain()
    {
        NavMeshAgent agent = scene.mice.GetComponent<NavMeshAgent>();
        scene.Run(0.1f);
        // RunFrame calls Update only on active objects, so the mouse is activated after the first
        // frame for its script to run.
        scene.mice.SetActive(true);
        foreach (GameObject waypoint in scene.waypoints)
        {
            scene.Run(0.1f);
            Assert.Equal(waypoint.transform.position, agent.destination);
            scene.Touch(scene.mice, waypoint);
        }
        // After the eighth waypoint, the mouse must head for the first one again.
        scene.Run(0.2f);
        Assert.Equal(scene.waypoints[0].transform.position, agent.destination);
    }

    [Fact]
    public void WalkForVideo_WalksToTheWaypointAndStopsAfterTimer()
    {
        GameObject walker = new GameObject("Walker", typeof(NavMeshAgent), typeof(Animator));
        WalkForVideo walk = walker.AddComponent<WalkForVideo>();
        walk.waypoint = scene.point1;
        NavMeshAgent agent = walker.GetComponent<NavMeshAgent>();
        scene.Run(0.1f);

        walk.GoToWaypoint();
        // The walker is still moving at speed 1 after 9.5 s and stopped with speed 0 after 10.5 s,
        // so its timer ends between the two.
        scene.Run(9.5f);
        Assert.Equal(scene.point1.transform.position, agent.destination);
        Assert.False(agent.isStopped);
        Assert.Equal(1, walker.GetComponent<Animator>().GetFloat("Speed"), 3);

        scene.Run(1);
        Assert.True(agent.isStopped);
        Assert.Equal(0, walker.GetComponent<Animator>().GetFloat("Speed"));
    }

    [Fact]
    public void KittenMovement_AxesSetSpeedAndDirectionAndSpaceJumps()
    {
        Animator animator = new GameObject("Kitten", typeof(Animator)).GetComponent<Animator>();
        animator.gameObject.AddComponent<kittenMovement>();
        // Input values set here persist until EngineHost.Clear, which the next PetScene calls.
        Input.axes["Vertical"] = -0.5f;
        Input.axes["Horizontal"] = 1;
        scene.Run(0.1f);
        Assert.Equal(-0.5f, animator.GetFloat("Speed"));
        Assert.Equal(1, animator.GetFloat("Direction"));
        Assert.False(animator.GetBool("Jump"));

        // Jump reads true once it is set, since a trigger stays set in this Animator.
        Input.keysDown.Add(KeyCode.Space);
        scene.Run(0.1f);
        Assert.True(animator.GetBool("Jump"));
    }

    [Fact]
    public void QuitGame_AsksTheApplicationToQuit()
    {
        bool quit = false;
        void Quit() => quit = true;
        // The handler is removed again so that later quits in the same process do not reach it.
        Application.quitting += Quit;
        scene.eventManager.QuitGame();
        Application.quitting -= Quit;
        Assert.True(quit);
    }
}
