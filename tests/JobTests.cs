/*
 * Plays each job as an xUnit test on a fresh Level1: the constructor resets the static
 * SecretObject.wincondition, rebuilds the scene and runs one frame so every script's Start has
 * run. Each test then drives the static Engine with held keys, Touch contacts and 0.1 s frames,
 * and asserts on positions, turns, Animator bools, bullet velocities and which objects are live.
 * That shared static state is why parallel runs are turned off; xUnit builds a new JobTests for
 * each test, so each starts from the reset.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job, each on the example's scenes, played with keys, frames and contacts.
public class JobTests
{
    /// <summary>
    /// Assert.Equal compares these quaternions field by field with no tolerance; Right is the
    /// identity turn, Left a half turn about y.
    /// </summary>
    static readonly Quaternion Left = Quaternion.Euler(0, 180, 0), Right = Quaternion.Euler(0, 0, 0);

    readonly GameObject hero;

    public JobTests()
    {
        SecretObject.wincondition = 1;
        Scenes.Start();
        Run(1);
        hero = Find("Onarun");
    }

    static void Run(int frames) { for (var i = 0; i < frames; i++) Engine.Frame(0.1f); }
    static GameObject Find(string name) => GameObject.Find(name);
    static bool Bool(GameObject obj, string name) => obj.GetComponent<Animator>().GetBool(name);
    /// <summary>
    /// An exact y tells the skull's upper spawn point (0.3) from its lower one (-0.3); velocities
    /// come in the order the bullets were made, as new objects join the end of the live list.
    /// </summary>
    static Vector2[] Shots(string tag, float y = 0) => Engine.Objects
        .Where(o => o.tag == tag && o.transform.position.y == y).Select(o => o.GetComponent<Rigidbody2D>().velocity).ToArray();
    /// <summary>
    /// A load clears all objects and builds them anew, so the hero captured in the constructor is
    /// no longer live while the scene is still Level1.
    /// </summary>
    bool Reloaded => Engine.SceneName == "Level1" && !Engine.Objects.Contains(hero);

    void OnlyTheHeroReloadsAt(string trigger)
    {
        // A contact with the Floor, which is not the hero, must not reload.
        Engine.Touch(Find("Floor"), Find(trigger)); Run(1);
        Assert.False(Reloaded);
        Engine.Touch(hero, Find(trigger)); Run(1);
        Assert.True(Reloaded);
    }

    [Fact]
    public void WalkNeedsAContactThenMovesAndTurns()
    {
        Engine.Hold(KeyCode.D); Run(2);
        Assert.Equal(0, hero.transform.position.x);
        Engine.Touch(hero, Find("Floor")); Run(2);
        // One unit in two frames, so 5 per second; a frame of A then takes him back to 0.5.
        Assert.Equal(1, hero.transform.position.x, 3);
        Assert.Equal(Right, hero.transform.localRotation);
        Assert.True(Bool(hero, "Movement"));
        Engine.Release(KeyCode.D); Engine.Hold(KeyCode.A); Run(1);
        Assert.Equal(0.5, hero.transform.position.x, 3);
        Assert.Equal(Left, hero.transform.localRotation);
        Engine.Release(KeyCode.A); Run(1);
        Assert.False(Bool(hero, "Movement"));
    }

    [Fact]
    public void JumpOnlyAgainAfterAFloorContact()
    {
        var body = hero.GetComponent<Rigidbody2D>();
        Engine.Touch(hero, Find("Floor")); Engine.Hold(KeyCode.Space); Run(1);
        Assert.Equal(new Vector2(0, 2), body.velocity);
        Assert.True(Bool(hero, "Jump"));
        body.velocity = new Vector2(0, 0);
        Run(1);
        // The shooter is not the floor, so with Space still held he does not jump again.
        Engine.Touch(hero, Find("Shooter")); Run(1);
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Assert.False(Bool(hero, "Jump"));
        Engine.Touch(hero, Find("Floor")); Engine.Hold(KeyCode.A); Run(1);
        Assert.Equal(new Vector2(-4, 2), body.velocity);
        Engine.Touch(hero, Find("Floor")); Engine.Release(KeyCode.A); Engine.Hold(KeyCode.D); Run(1);
        Assert.Equal(new Vector2(4, 2), body.velocity);
    }

    [Fact]
    public void ShootFiresWhereHeFacesAtMostEveryFifthOfASecondAndHoldsHimStill()
    {
        Engine.Touch(hero, Find("Floor"));
        Engine.Hold(KeyCode.Mouse0); Engine.Hold(KeyCode.D); Run(5);
        // Half a second of holding gives three bullets, each at 4 along x, and Onarun stays at x 0
        // though D is held.
        Assert.Equal(new[] { new Vector2(4, 0), new Vector2(4, 0), new Vector2(4, 0) }, Shots("PlBullet"));
        Assert.Equal(0, hero.transform.position.x);
        Assert.False(hero.GetComponent<SpriteRenderer>().flipX);
        Assert.True(Bool(hero, "Shoot"));
        Engine.Release(KeyCode.Mouse0); Engine.Release(KeyCode.D); Run(1);
        Assert.False(Bool(hero, "Shoot"));
        // One frame of A turns him left, so the next shot flies at -4 while flipX stays false.
        Engine.Hold(KeyCode.A); Run(1); Engine.Release(KeyCode.A);
        Engine.Hold(KeyCode.Mouse0); Run(1);
        Assert.Equal(new Vector2(-4, 0), Shots("PlBullet").Last());
        Assert.False(hero.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void DieReloadsTheLevelOnAnEnemyBullet()
    {
        hero.transform.position = Find("Shooter").transform.position - new Vector3(2, 0, 0);
        Run(5);
        Engine.Touch(hero, Engine.Objects.First(o => o.tag == "Death")); Engine.Touch(hero, Find("Floor")); Run(1);
        Assert.True(Reloaded);
    }

    [Fact]
    public void CameraPansWithTheAxisAndStopsAtTheLeftBound()
    {
        var camera = Find("Main Camera").transform;
        Engine.Hold(KeyCode.D); Run(10); Engine.Release(KeyCode.D);
        // At 4.2 per second, five seconds of A would reach -16.8, so ending at -11 shows the
        // bound.
        Assert.Equal(4.2, camera.position.x, 3);
        Engine.Hold(KeyCode.A); Run(50);
        Assert.Equal(new Vector3(-11, 0, -10), camera.position);
    }

    [Fact]
    public void ShooterPatrolsThenShootsOnlyAtTheHeroInRange()
    {
        var shooter = Find("Shooter");
        Run(4);
        // From x 20 it is at 17.5 after five frames in all, and at 18.5, turned left, ten frames
        // later, with no shot while Onarun is far away.
        Assert.Equal(17.5, shooter.transform.position.x, 3);
        Assert.Equal(Right, shooter.transform.localRotation);
        Run(10);
        Assert.Equal(18.5, shooter.transform.position.x, 3);
        Assert.Equal(Left, shooter.transform.localRotation);
        Assert.Empty(Shots("Death"));
        hero.transform.position = shooter.transform.position + new Vector3(2, 0, 0);
        Run(10);
        Assert.Equal(new[] { new Vector2(4, 0), new Vector2(4, 0) }, Shots("Death"));
        Assert.True(Bool(shooter, "Shoot"));
        Assert.False(shooter.GetComponent<SpriteRenderer>().flipX);
        // A shooter added during play gets its Start in the next frame, since Engine.Frame starts
        // each script not yet started; with Onarun at 28 it turns right.
        var second = Scenes.Shooter("Shooter (1)", 30);
        hero.transform.position = new Vector3(28, 0, 0);
        Run(1);
        Assert.Equal(Right, second.transform.localRotation);
    }

    [Fact]
    public void RedSkullFiresInTheFirstSecondOfEachCycleThenPauses()
    {
        var skull = Find("Red Skull");
        hero.transform.position = skull.transform.position - new Vector3(2, 0, 0);
        Run(1);
        Assert.True(Bool(skull, "PlayerPresence"));
        Run(26);
        // 27 frames after Onarun is placed: two upper shots and one lower, and PlayerPresence is
        // false again.
        Assert.Equal(2, Shots("Death", 0.3f).Length);
        Assert.Single(Shots("Death", -0.3f));
        Assert.False(Bool(skull, "PlayerPresence"));
        Run(15);
        // 15 frames later two more upper shots and one more lower, the newest at -4.
        Assert.Equal(new Vector2(-4, 0), Shots("Death", 0.3f).Last());
        Assert.Equal(4, Shots("Death", 0.3f).Length);
        Assert.Equal(2, Shots("Death", -0.3f).Length);
    }

    [Fact]
    public void EnemyShotKillsTheShooterAfterAPauseAndTheSkullAtOnce()
    {
        var shooter = Find("Shooter");
        var skull = Find("Red Skull");
        foreach (var enemy in new[] { skull, shooter })
        {
            Engine.Hold(KeyCode.Mouse0); Run(1); Engine.Release(KeyCode.Mouse0); Run(2);
            var bullet = Engine.Objects.Last(o => o.tag == "PlBullet");
            Engine.Touch(bullet, enemy); Run(1);
            Assert.DoesNotContain(bullet, Engine.Objects);
        }
        // The skull goes at its contact; the shooter only sets Death and stays until two frames
        // later.
        Assert.True(Bool(shooter, "Death"));
        Assert.DoesNotContain(skull, Engine.Objects);
        Assert.Contains(shooter, Engine.Objects);
        Run(2);
        Assert.DoesNotContain(shooter, Engine.Objects);
    }

    [Fact]
    public void SecretIsTakenWithEOnlyAfterTheHeroTouchedIt()
    {
        var secret = Find("Secret");
        Engine.Hold(KeyCode.E); Run(1);
        Assert.Contains(secret, Engine.Objects);
        // E is still held from before, so the frame after the contact takes the secret.
        Engine.Touch(hero, secret); Run(1);
        Assert.DoesNotContain(secret, Engine.Objects);
        Assert.Equal(0, SecretObject.wincondition);
    }

    [Fact]
    public void ExitReloadsWithoutTheSecretAndWinsWithIt()
    {
        OnlyTheHeroReloadsAt("Exit");
        var newHero = Find("Onarun");
        Engine.Touch(newHero, Find("Secret")); Engine.Hold(KeyCode.E); Run(1);
        Engine.Touch(newHero, Find("Exit")); Run(1);
        Assert.Equal("Win", Engine.SceneName);
    }

    [Fact]
    public void EdgeReloadsTheLevelOnlyForTheHero()
    {
        OnlyTheHeroReloadsAt("Edge");
    }

    [Fact]
    public void ButtonLoadsTheLevel()
    {
        // The Win scene is reached directly through LoadScene.
        SceneManager.LoadScene("Win"); Run(1);
        Find("Button").GetComponent<SceneChanger>().NextScene(); Run(1);
        Assert.Equal("Level1", Engine.SceneName);
    }
}
