// The engine's part for one short run of the game: the scene from PetScene, frames, virtual-button
// presses, UI button calls and contacts. Every value printed is computed by the scripts in src/.
using System;
using System.Linq;
using UnityEngine;

// Builds a fresh scene and keeps the pet's agent, animator and audio source, which Pet reads after
// each step.
PetScene scene = new PetScene();
NavMeshAgent agent = scene.pet.GetComponent<NavMeshAgent>();
Animator animator = scene.pet.GetComponent<Animator>();
AudioSource audio = scene.pet.GetComponent<AudioSource>();
// Application.Quit here only raises this event, so the handler prints and ends the process itself;
// QuitGame at the end finishes the run through it.
Application.quitting += () =>
{
    Console.WriteLine("QuitGame: the game asks to quit; the run ends");
    Environment.Exit(0);
};

// Prints the pet's state: destination, speed with "(stopped)" when halted, the clip name only
// while a sound plays, and three animator values, which read 0 or False until a script sets them.
void Pet(string step) => Console.WriteLine($"{step}: destination {agent.destination}, speed {agent.speed:0.###}"
    + $"{(agent.isStopped ? " (stopped)" : "")}, sound {(audio.isPlaying ? audio.clip.name : "none")}, Speed {animator.GetFloat("Speed"):0.###},"
    + $" Sleeping {animator.GetBool("Sleeping")}, Eating {animator.GetBool("Eating")}, Fainted {animator.GetBool("Fainted")}");
void Say(string line) => Console.WriteLine(line);

// A first frame runs every active script's Awake and Start before any button is pressed.
scene.Run(0.1f);
Pet("start");

scene.petButtons[0].Press();
scene.Run(0.2f);
Pet("btn1, sleep: walks to Point1");
Say($"command buttons shown: {scene.buttons.Count(button => button.activeSelf)} of 5");
scene.Touch(scene.pet, scene.point1);
scene.Run(0.1f);
Pet("reaches Point1");
// These 310 frames of 0.1 s carry the pet past the 30-second sleep that the tests check.
scene.Run(31);
Pet("31 s later");
Say($"command buttons shown: {scene.buttons.Count(button => button.activeSelf)} of 5");

scene.petButtons[1].Press();
scene.Run(0.2f);
Pet("btn2, eat: walks to Point2");
scene.Touch(scene.pet, scene.point2);
// Stopping 29.5 s after arrival lands in the meal's last second, when the tests expect the end
// sound; one more second ends the meal.
scene.Run(29.5f);
Pet("reaches Point2, 29.5 s later");
scene.Run(1);
Pet("1 s later");

scene.padButton.Press();
scene.Run(0.1f);
Say($"pad btn3: gun shown {scene.gun.activeSelf}");
scene.ballShoot.ShootBall();
// The ball is found by its clone name before any frame; the prefab is out of the scene, so this is
// the new copy.
GameObject ball = GameObject.Find("Ball 1(Clone)");
// The copy's scripts start in this frame, and only then is its push recorded.
scene.Run(0.1f);
Say($"ShootBall: {ball.name} at {ball.transform.position}, pushed {ball.GetComponent<Rigidbody>().addedForce},"
    + $" shot sound {scene.gun.GetComponent<AudioSource>().isPlaying}");
scene.petButtons[2].Press();
scene.Run(0.2f);
Pet("btn3, fetch: runs to the ball");
scene.Touch(scene.pet, ball);
scene.Run(0.1f);
Pet("touches the ball");
Say($"ball left in the scene {GameObject.Find("Ball 1(Clone)") != null}, findball shown {scene.findball.activeSelf}");

scene.petButtons[4].Press();
scene.Run(0.2f);
Pet("btn5, chase: runs after the mouse");
Say($"mouse shown {scene.mice.activeSelf}, heading for waypoint {scene.miceMovement.number} at {scene.mice.GetComponent<NavMeshAgent>().destination}");
scene.Touch(scene.mice, scene.waypoints[0]);
scene.Run(0.1f);
Say($"mouse reaches waypoint 1, heading for waypoint {scene.miceMovement.number} at {scene.mice.GetComponent<NavMeshAgent>().destination}");
Pet("follows the mouse");
scene.Touch(scene.pet, scene.mice);
scene.Run(0.1f);
Pet("catches the mouse");
Say($"mouse shown {scene.mice.activeSelf}");

scene.petButtons[3].Press();
scene.Run(0.2f);
Pet("btn4, come: walks to PlayerPos");
scene.Touch(scene.pet, scene.playerPos);
scene.Run(0.1f);
Pet("reaches PlayerPos");
Say($"come shown {scene.come.activeSelf}, PlayerPos shown {scene.playerPos.activeSelf}");

// The loop fires one shot per allowed hit, so the last shot makes the pet faint.
for (int hit = 1; hit <= scene.petMovement.ballsquantity; hit++)
{
    scene.ballShoot.ShootBall();
    // ShootingActive opens the window in which hits count, as the fainting tests do before each
    // burst.
    scene.petMovement.ShootingActive();
    GameObject shot = GameObject.Find("Ball 1(Clone)");
    scene.Run(0.2f);
    // OnCollisionEnter is what makes the ball's hit sound play.
    shot.SendMessage("OnCollisionEnter");
    scene.pet.SendMessage("OnTriggerEnter", shot.GetComponent<Collider>());
    // Landing on the DestroySurface floor removes the ball; otherwise the next Find, which returns
    // the first object with that name, could return this ball again instead of the new shot.
    scene.Touch(shot, scene.floor);
    scene.Run(0.1f);
    Say($"shot {hit} hits the pet: hit sound {shot.GetComponent<AudioSource>().isPlaying}, fainted {scene.petMovement.fainted},"
        + $" stars shown {scene.stars.activeSelf}, ball falls and is removed {GameObject.Find("Ball 1(Clone)") == null}");
}
Pet("fainted");
// Waits one second past faintedtime, long enough for the recovery the tests expect.
scene.Run(scene.petMovement.faintedtime + 1);
Pet($"{scene.petMovement.faintedtime + 1} s later");
Say($"stars shown {scene.stars.activeSelf}");

void Scale(string step) => Say($"{step}: pet scale {scene.pet.transform.localScale}, scalemulti {scene.scaleButtons.scalemulti:0.#####}");
scene.scaleButtons.ScaleUpButton();
Scale("ScaleUpButton");
scene.scaleButtons.ScaleUpButtonRepeat();
// 0.3 s is three frames of holding, and each frame adds one scale step.
scene.Run(0.3f);
scene.scaleButtons.ScaleUpButtonOff();
Scale("ScaleUpButton held for 3 frames");
scene.scaleButtons.ScaleDownButton();
Scale("ScaleDownButton");
scene.scaleButtons.ScaleDownButtonRepeat();
scene.Run(1);
scene.scaleButtons.ScaleDownButtonOff();
Scale("ScaleDownButton held for 10 frames");

// Three switches cycle through Kitten, Unicorn and Dragon and end with Kitten shown again.
for (int i = 0; i < 3; i++)
{
    scene.switchManager.SwitchPet();
    scene.Run(0.2f);
    Say($"SwitchPet: shown {string.Join(", ", new[] { scene.pet, scene.unicorn, scene.dragon }.Where(p => p.activeSelf).Select(p => p.name))}");
}

// This raises Application.quitting, whose handler above exits with code 0, so nothing after this
// call runs.
scene.eventManager.QuitGame();
