/*
 * Checks the pet's five commands, the hiding of the command buttons, and fainting, on a new scene
 * for each test. The constructor plays one frame so every script has run Awake and Start. Command
 * then presses one of btn1 to btn5 on the image target and plays two frames; ShootBall shows the
 * gun with the pad's btn3 and fires one ball; Hit delivers a ball's contact to the pet without
 * moving anything. Timed behaviour is checked by playing frames up to just before and just after
 * the expected change.
 */
using UnityEngine;
using Xunit;

// The stand-in's scene is one for the process, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The pet's commands from the image target's virtual buttons, and fainting, on the game's scene.
/// </summary>
public class PetTests
{
    readonly PetScene scene = new PetScene();
    readonly NavMeshAgent agent;
    readonly Animator animator;
    readonly AudioSource audio;

    public PetTests()
    {
        agent = scene.pet.GetComponent<NavMeshAgent>();
        animator = scene.pet.GetComponent<Animator>();
        audio = scene.pet.GetComponent<AudioSource>();
        // Without this frame, the scripts' Awake and Start would not have run when the first
        // command is pressed.
        scene.Run(0.1f);
    }

    void Command(int button)
    {
        scene.petButtons[button - 1].Press();
        // The two frames let the scripts act on the press before the assertions.
        scene.Run(0.2f);
    }

    GameObject ShootBall()
    {
        scene.padButton.Press();
        scene.Run(0.1f);
        scene.ballShoot.ShootBall();
        // This frame runs Awake and Start on the new ball's scripts; Find then returns the copy,
        // since the prefab is out of the scene.
        scene.Run(0.1f);
        return GameObject.Find("Ball 1(Clone)");
    }

    /// <summary>
    /// Nothing is moved here, so the pet stays put and the same ball can land many hits.
    /// </summary>
    void Hit(GameObject ball) => scene.pet.SendMessage("OnTriggerEnter", ball.GetComponent<Collider>());

    [Fact]
    public void Sleep_WalksToPoint1ScaledThenSleepsFor30Seconds()
    {
        // With scalemulti set to 2, the walk speed must double.
        scene.scaleButtons.scalemulti = 2;
        Command(1);
        Assert.Equal(scene.point1.transform.position, agent.destination);
        Assert.Equal(scene.petMovement.walkspeed * 2, agent.speed);
        Assert.Equal("walk", audio.clip.name);
        Assert.Equal(0.5f, animator.GetFloat("Speed"), 3);

        scene.Touch(scene.pet, scene.point1);
        // 29 s after arrival the pet still sleeps, and 30.5 s after arrival it has woken, so the
        // sleep ends between the two.
        scene.Run(29);
        Assert.True(agent.isStopped);
        Assert.False(scene.point1.activeSelf);
        Assert.True(animator.GetBool("Sleeping"));
        Assert.Equal("sleep", audio.clip.name);

        scene.Run(1.5f);
        Assert.False(animator.GetBool("Sleeping"));
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void Eat_WalksToPoint2ThenEatsWithTheEndSoundInTheLastSecond()
    {
        Command(2);
        Assert.Equal(scene.point2.transform.position, agent.destination);

        scene.Touch(scene.pet, scene.point2);
        // At 28.5 s the pet is eating, at 29.5 s the end sound is playing, and at 30.5 s the meal
        // is over.
        scene.Run(28.5f);
        Assert.True(animator.GetBool("Eating"));
        Assert.Equal("eating", audio.clip.name);

        scene.Run(1);
        Assert.Equal("eat end", audio.clip.name);
        Assert.True(audio.isPlaying);

        scene.Run(1);
        Assert.False(animator.GetBool("Eating"));
        Assert.False(audio.isPlaying);
    }

    [Fact]
    public void Fetch_RunsToTheShotBallThenDestroysItAndWalksBack()
    {
        Command(3);
        // With no ball in the scene, this first command must still leave findball hidden.
        Assert.False(scene.findball.activeSelf);
        // Five seconds is how long the Buttons test shows the command buttons stay hidden after a
        // command.
        scene.Run(5);

        GameObject ball = ShootBall();
        Command(3);
        Assert.Equal(ball.transform.position, agent.destination);
        Assert.Equal(scene.petMovement.runspeed, agent.speed);
        Assert.Equal("run", audio.clip.name);

        // The touch alone must make the ball no longer findable and send the pet back to PlayerPos
        // at walking speed.
        scene.Touch(scene.pet, ball);
        Assert.Null(GameObject.Find("Ball 1(Clone)"));
        Assert.False(scene.findball.activeSelf);
        Assert.Equal(scene.playerPos.transform.position, agent.destination);
        Assert.Equal(scene.petMovement.walkspeed, agent.speed);
    }

    [Fact]
    public void Come_WalksToPlayerPosAndStopsThere()
    {
        Command(4);
        Assert.Equal(scene.playerPos.transform.position, agent.destination);
        Assert.Equal("walk", audio.clip.name);

        scene.Touch(scene.pet, scene.playerPos);
        Assert.True(agent.isStopped);
        Assert.False(scene.come.activeSelf);
        Assert.False(scene.playerPos.activeSelf);
    }

    [Fact]
    public void Chase_ShowsTheMouseRunsAfterItAndCatchingItSendsThePetBack()
    {
        Command(5);
        Assert.True(scene.mice.activeSelf);
        Assert.Equal(scene.mice.transform.position, agent.destination);
        Assert.Equal(scene.petMovement.runspeed, agent.speed);

        scene.Touch(scene.pet, scene.mice);
        Assert.False(scene.mice.activeSelf);
        Assert.False(scene.play.activeSelf);
        Assert.Equal(scene.playerPos.transform.position, agent.destination);
        Assert.Equal(scene.petMovement.walkspeed, agent.speed);
    }

    [Fact]
    public void Buttons_HideForFiveSecondsAfterACommand()
    {
        Command(4);
        // At 4.5 s all five buttons are still hidden, and at 5 s all five are back.
        scene.Run(4.5f);
        Assert.All(scene.buttons, button => Assert.False(button.activeSelf));

        scene.Run(0.5f);
        Assert.All(scene.buttons, button => Assert.True(button.activeSelf));
    }

    [Fact]
    public void Fainting_CountsOnlyHitsInsideTheWindowAndNotWhileFetching()
    {
        GameObject ball = ShootBall();
        // Hits that come before ShootingActive must not count.
        Hit(ball);
        Hit(ball);
        Hit(ball);
        scene.petMovement.ShootingActive();
        // After 0.7 s of frames, these three hits must not count either.
        scene.Run(0.7f);
        Hit(ball);
        Hit(ball);
        Hit(ball);
        Assert.False(scene.petMovement.fainted);

        scene.petMovement.ShootingActive();
        Hit(ball);
        Hit(ball);
        // A fetch command comes between the first two hits and the third, and the third must not
        // make the pet faint.
        Command(3);
        scene.petMovement.ShootingActive();
        Hit(ball);
        Assert.False(scene.petMovement.fainted);
    }

    [Fact]
    public void Fainting_OnTheLastHitStopsCommandsThenRecoversWithHitsRefilled()
    {
        GameObject ball = ShootBall();
        void Hits(int count)
        {
            scene.petMovement.ShootingActive();
            for (int i = 0; i < count; i++)
            {
                Hit(ball);
            }
        }

        Hits(2);
        Assert.False(scene.petMovement.fainted);
        Hits(1);
        Assert.True(scene.petMovement.fainted);
        Assert.True(scene.stars.activeSelf);

        // While the pet is fainted, btn1 must not send it to Point1.
        Command(1);
        Assert.NotEqual(scene.point1.transform.position, agent.destination);
        Assert.True(animator.GetBool("Fainted"));

        // Half a second past faintedtime the pet must have recovered, and a fresh window of three
        // hits makes it faint again.
        scene.Run(scene.petMovement.faintedtime + 0.5f);
        Assert.False(scene.petMovement.fainted);
        Assert.False(scene.stars.activeSelf);
        Hits(2);
        Assert.False(scene.petMovement.fainted);
        Hits(1);
        Assert.True(scene.petMovement.fainted);
    }
}
