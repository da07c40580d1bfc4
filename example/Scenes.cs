/*
 * Scenes.Start hands Engine the builders of Level1 and Win and loads Level1, so each builder runs
 * inside Engine's load and every GameObject it makes joins the live scene. Level1 puts the hero,
 * camera, floor, enemies and three trigger objects together from small helpers that name, tag,
 * place and parent objects and add colliders. Bullet templates are taken back out of the scene, so
 * only their copies are live. Private script fields go through Engine.SetField, which throws when
 * the name is not a public or [SerializeField] field; the animators are assigned directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part of loading a scene: makes in code the objects that Unity reads from the scene
/// files, and sets the scripts' serialized fields to them, leaving their numbers at the defaults.
/// </summary>
public static class Scenes
{
    public static void Start() =>
        Engine.Start(new Dictionary<string, Action> { ["Level1"] = Level1, ["Win"] = Win }, "Level1");

    static GameObject Make(string name, string tag, Vector3 position, Transform parent = null)
    {
        var obj = new GameObject(name) { tag = tag };
        // The parent is set before localPosition, which is then relative to it: a spawn point at
        // (0.5, 0) under Onarun at (3, 0) sits at (3.5, 0), and at (2.5, 0) once he has a half
        // turn about y.
        obj.transform.parent = parent;
        obj.transform.localPosition = position;
        return obj;
    }

    static GameObject Body(string name, string tag, float x)
    {
        var obj = Make(name, tag, new Vector3(x, 0, 0));
        // Engine.Touch throws unless both objects have a Collider2D.
        obj.AddComponent<Collider2D>();
        return obj;
    }

    static Transform SpawnPoint(GameObject owner, float x, float y) =>
        Make(owner.name + " spawn point", "Untagged", new Vector3(x, y, 0), owner.transform).transform;

    static GameObject Bullet(string tag)
    {
        var bullet = Body(tag, tag, 0);
        bullet.AddComponent<Rigidbody2D>();
        // Each call makes a new template, so the hero, every shooter and the skull each get their
        // own.
        return Engine.Template(bullet);
    }

    static void Trigger<T>(string name, float x, float y) where T : MonoBehaviour, new()
    {
        var obj = Make(name, "Untagged", new Vector3(x, y, 0));
        // Any contact with these objects then calls OnTriggerEnter2D, not OnCollisionEnter2D, on
        // both sides.
        obj.AddComponent<Collider2D>().isTrigger = true;
        obj.AddComponent<T>();
    }

    public static void Level1()
    {
        var hero = Body("Onarun", "Player", 0);
        hero.AddComponent<Rigidbody2D>();
        var heroScript = hero.AddComponent<MainCharacter>();
        Engine.SetField(heroScript, "animator", hero.AddComponent<Animator>());
        Engine.SetField(heroScript, "mySpriteRenderer", hero.AddComponent<SpriteRenderer>());
        Engine.SetField(heroScript, "spawnPoint", SpawnPoint(hero, 0.5f, 0));
        Engine.SetField(heroScript, "fire", Bullet("PlBullet"));

        Make("Main Camera", "MainCamera", new Vector3(0, 0, -10)).AddComponent<CameraScript>();
        Make("Floor", "Floor", new Vector3(0, -1, 0)).AddComponent<Collider2D>();

        Shooter("Shooter", 20);

        var skull = Body("Red Skull", "Untagged", 40);
        var skullScript = skull.AddComponent<RedSkullEnemy>();
        skullScript.animator = skull.AddComponent<Animator>();
        Engine.SetField(skullScript, "spawnPoint", SpawnPoint(skull, -0.5f, 0.3f));
        Engine.SetField(skullScript, "spawnPointtwo", SpawnPoint(skull, -0.5f, -0.3f));
        Engine.SetField(skullScript, "fire", Bullet("Death"));

        Trigger<SecretObject>("Secret", -5, 0);
        Trigger<WinCondition>("Exit", 60, 0);
        Trigger<LevelResetEdge>("Edge", 0, -20);
    }

    // A shooter; a level may hold several.
    public static GameObject Shooter(string name, float x)
    {
        var shooter = Body(name, "Untagged", x);
        var shooterScript = shooter.AddComponent<ShooterEnemy>();
        shooterScript.animator = shooter.AddComponent<Animator>();
        Engine.SetField(shooterScript, "mySpriteRenderer", shooter.AddComponent<SpriteRenderer>());
        Engine.SetField(shooterScript, "spawnPoint", SpawnPoint(shooter, -0.5f, 0));
        Engine.SetField(shooterScript, "fire", Bullet("Death"));
        return shooter;
    }

    // The "Win" screen: a button whose click calls SceneChanger.NextScene.
    public static void Win() => Make("Button", "Untagged", new Vector3(0, 0, 0)).AddComponent<SceneChanger>();
}
