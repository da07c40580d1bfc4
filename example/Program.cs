// Plays every job of the game on the stand-in, as a player would: held keys, mouse clicks,
// frames of 0.1 s and contacts, printing after each step what the scripts did.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// Bullets already reported; NewBullets adds to it, so each bullet is counted and printed once
// across all the jobs.
var seen = new HashSet<GameObject>();

// Each frame stands for 0.1 s, so Run(5) plays half a second and Run(50) five seconds.
void Run(int frames) { for (var i = 0; i < frames; i++) Engine.Frame(0.1f); }
GameObject Find(string name) => GameObject.Find(name);
bool Bool(GameObject obj, string name) => obj.GetComponent<Animator>().GetBool(name);
void Say(string text) => Console.WriteLine("   " + text);
void Job(string title) => Console.WriteLine(title);
string At(GameObject obj) => $"at {obj.transform.position}, turned {obj.transform.localRotation}";
// Engine.Objects holds only live objects, so one destroyed, or left behind by a scene load, reads
// as gone.
string Gone(GameObject obj) => Engine.Objects.Contains(obj) ? "still there" : "gone";
List<GameObject> NewBullets(string tag)
{
    // seen.Add is true only for an object not seen before, so the filter both picks new bullets
    // and marks them; ToList runs it once.
    var made = Engine.Objects.Where(o => o.tag == tag && seen.Add(o)).ToList();
    foreach (var bullet in made) Say($"{bullet.name} made at {bullet.transform.position}, velocity {bullet.GetComponent<Rigidbody2D>().velocity}");
    return made;
}

Scenes.Start();
Run(1);
var hero = Find("Onarun");
var body = hero.GetComponent<Rigidbody2D>();

Job("1. Walk");
Engine.Hold(KeyCode.D); Run(2);
Say($"D held 0.2 s before any contact: Onarun {At(hero)}, Movement {Bool(hero, "Movement")}");
// Touch calls the contact methods at once, so the scripts have seen the floor before the frames
// that follow.
Engine.Touch(hero, Find("Floor")); Run(2);
Say($"after touching the floor, D held 0.2 s: Onarun {At(hero)}, Movement {Bool(hero, "Movement")}");
// D is released before A is held: the Horizontal axis is D minus A, so with both held it would
// read 0.
Engine.Release(KeyCode.D); Engine.Hold(KeyCode.A); Run(2);
Say($"A held 0.2 s: Onarun {At(hero)}, Movement {Bool(hero, "Movement")}");
Engine.Release(KeyCode.A); Run(1);
Say($"released: Movement {Bool(hero, "Movement")}");

Job("2. Jump");
Engine.Hold(KeyCode.Space); Run(1);
Say($"Space: velocity {body.velocity}, Jump {Bool(hero, "Jump")}");
// Engine has no physics and never changes a velocity, so a landing is staged by zeroing it.
body.velocity = new Vector2(0, 0); Run(1);
Say($"landed (velocity set to 0 by hand), Space still held: velocity {body.velocity}, Jump {Bool(hero, "Jump")}");
Engine.Touch(hero, Find("Floor")); Engine.Hold(KeyCode.A); Run(1);
Say($"after touching the floor, Space with A: velocity {body.velocity}, Jump {Bool(hero, "Jump")}");
Engine.Release(KeyCode.A); Engine.Touch(hero, Find("Floor")); Engine.Hold(KeyCode.D); Run(1);
Say($"after touching the floor, Space with D: velocity {body.velocity}, Jump {Bool(hero, "Jump")}");
Engine.Release(KeyCode.Space); Engine.Release(KeyCode.D); Engine.Hold(KeyCode.A); Run(1); Engine.Release(KeyCode.A); Run(1);

Job("3. Shoot");
Say($"Onarun {At(hero)}");
Engine.Hold(KeyCode.Mouse0); Engine.Hold(KeyCode.D); Run(5);
Say($"left button and D held 0.5 s: {NewBullets("PlBullet").Count} bullets, flipX {hero.GetComponent<SpriteRenderer>().flipX}, Shoot {Bool(hero, "Shoot")}, Onarun {At(hero)}");
// GetMouseButtonUp sees a release only in the next frame, so this one frame with D still held is
// when it counts.
Engine.Release(KeyCode.Mouse0); Run(1); Engine.Release(KeyCode.D);
Say($"released, with D still held 0.1 s: Shoot {Bool(hero, "Shoot")}, Onarun {At(hero)}");
Engine.Hold(KeyCode.Mouse0); Run(1); Engine.Release(KeyCode.Mouse0); Run(1);
Say($"one click: {NewBullets("PlBullet").Count} bullet, flipX {hero.GetComponent<SpriteRenderer>().flipX}");

Job("4. Die");
hero.transform.position = Find("Shooter").transform.position - new Vector3(2, 0, 0);
Run(5);
// First throws if the shooter fired nothing in these five frames.
var shot = NewBullets("Death").First();
Engine.Touch(hero, shot); Run(1);
// The load falls due after the frame, so by now Find returns the Onarun the reload made, while
// hero still refers to the old one.
Say($"Onarun, placed 2 left of the shooter, touched by its bullet: scene {Engine.SceneName}, Onarun {Gone(hero)}, new Onarun {At(Find("Onarun"))}");

Job("5. Camera pan");
var camera = Find("Main Camera");
Say($"Main Camera at {camera.transform.position}");
Engine.Hold(KeyCode.D); Run(10); Engine.Release(KeyCode.D);
Say($"D held 1 s: Main Camera at {camera.transform.position}");
Engine.Hold(KeyCode.A); Run(50); Engine.Release(KeyCode.A);
Say($"A held 5 s: Main Camera at {camera.transform.position}");

Job("6. Shooter, in a new game");
// Starting afresh clears held keys and all objects, so hero and each later Find must be taken
// again.
Scenes.Start();
hero = Find("Onarun");
var shooter = Find("Shooter");
Say($"Onarun {At(hero)}; Shooter {At(shooter)}");
// t counts tenths of a second: checks at 0.5, 1.0, 1.5 and 2.0 s.
for (var t = 5; t <= 20; t += 5)
{
    Run(5);
    Say($"after {t / 10f:0.0} s: Shooter {At(shooter)}, Shoot {Bool(shooter, "Shoot")}");
}
hero.transform.position = shooter.transform.position + new Vector3(2, 0, 0);
Say($"Onarun placed 2 right of it, {At(hero)}");
for (var t = 1; t <= 10; t++)
{
    Run(1);
    if (NewBullets("Death").Count > 0) Say($"at {t / 10f:0.0} s: Shooter {At(shooter)}, Shoot {Bool(shooter, "Shoot")}, flipX {shooter.GetComponent<SpriteRenderer>().flipX}");
}

Job("7. Red skull");
var skull = Find("Red Skull");
hero.transform.position = skull.transform.position - new Vector3(2, 0, 0);
Say($"Onarun placed 2 left of the red skull at {skull.transform.position}");
for (var t = 1; t <= 45; t++)
{
    Run(1);
    // Also prints at 2.0 s even with no shot, to show PlayerPresence then.
    if (NewBullets("Death").Count > 0 || t == 20) Say($"at {t / 10f:0.0} s: PlayerPresence {Bool(skull, "PlayerPresence")}");
}
hero.transform.position = new Vector3(0, 0, 0);

Job("8. Enemy shot");
Engine.Hold(KeyCode.Mouse0); Run(1); Engine.Release(KeyCode.Mouse0); Run(1);
var bullet = NewBullets("PlBullet").First();
Engine.Touch(bullet, shooter); Run(1);
Say($"it touched the shooter: Death {Bool(shooter, "Death")}, Shooter {Gone(shooter)}, bullet {Gone(bullet)}");
Run(2);
Say($"0.3 s later: Shooter {Gone(shooter)}");
Engine.Hold(KeyCode.Mouse0); Run(1); Engine.Release(KeyCode.Mouse0); Run(1);
bullet = NewBullets("PlBullet").First();
Engine.Touch(bullet, skull); Run(1);
Say($"it touched the red skull: Red Skull {Gone(skull)}, bullet {Gone(bullet)}");

// Jobs run out of number order: the exit is tried before the secret is taken, then the secret, the
// exit again, the Win scene's button, and the edge in the Level1 that button loads.
Job("10. Exit, before the secret is taken");
Engine.Touch(hero, Find("Exit")); Run(1);
Say($"Onarun touched the exit: scene {Engine.SceneName}, Onarun {Gone(hero)} (reloaded)");

Job("9. Secret");
hero = Find("Onarun");
var secret = Find("Secret");
Engine.Hold(KeyCode.E); Run(1); Engine.Release(KeyCode.E);
// wincondition is static, so it keeps its value across scene loads.
Say($"E held before touching it: Secret {Gone(secret)}, wincondition {SecretObject.wincondition}");
Engine.Touch(hero, secret); Engine.Hold(KeyCode.E); Run(1); Engine.Release(KeyCode.E);
Say($"touched, then E held: Secret {Gone(secret)}, wincondition {SecretObject.wincondition}");

Job("10. Exit");
Engine.Touch(hero, Find("Exit")); Run(1);
Say($"Onarun touched the exit: scene {Engine.SceneName}");

Job("12. Button");
// Calls NextScene as a click on the button would; the load takes effect after the frame.
Find("Button").GetComponent<SceneChanger>().NextScene(); Run(1);
Say($"clicked: scene {Engine.SceneName}");

Job("11. Edge");
hero = Find("Onarun");
Engine.Touch(hero, Find("Edge")); Run(1);
Say($"Onarun touched the fall edge: scene {Engine.SceneName}, Onarun {Gone(hero)} (reloaded)");
