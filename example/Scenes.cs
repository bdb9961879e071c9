// The game's two scenes, built in code as the Unity editor would build them; the art is blank and the music generated.
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Both sprite lists get one entry per direction in this order, so an index means the same
    /// direction in spriteNormal and spriteAttack.
    /// </summary>
    static readonly string[] directions = { "Down", "Up", "Left", "Right", "DownRight", "DownLeft", "UpLeft", "UpRight" };

    public static void Register()
    {
        Application.scenes["Menu"] = () => new GameObject("Menu").AddComponent<Menu>();
        Application.scenes["TestScene"] = TestScene;
    }

    /// <summary>
    /// Searches scene objects in scene order and returns the first T found, or default when none
    /// has one; prefabs, being outside the scene, are never found.
    /// </summary>
    public static T Find<T>() => Engine.scene.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    /// <summary>
    /// Reaches only non-public instance fields, standing in for serialized private fields set in
    /// the editor; a misspelt or public field name makes GetField return null and SetValue throw.
    /// </summary>
    public static void Set(object component, string field, object value) =>
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);

    static void TestScene()
    {
        new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
        var player = Body<Player>("Player", "Player", false);
        // perso is its own scene object, holding the SpriteRenderer whose sprite the host and the
        // tests print.
        player.perso = new GameObject("perso");
        player.perso.AddComponent<SpriteRenderer>();
        foreach (var direction in directions)
        {
            player.spriteNormal.Add(new Sprite { name = direction });
            player.spriteAttack.Add(new Sprite { name = "Attack" + direction });
        }
        player.bulletA = BulletPrefab("bulletA");
        player.bulletB = BulletPrefab("bulletB");
        player.bulletX = BulletPrefab("bulletX");
        player.bulletY = BulletPrefab("bulletY");

        var sons = new GameObject("GestionSons").AddComponent<GestionSons>();
        sons.gameObject.AddComponent<AudioSource>().clip = Beat("Music", 1f);
        // Group clips with 0.5, 1.5 and 2.5 second beats; the tests expect Level to put one of
        // these on the music's AudioSource.
        sons.m_samples.AddRange(new[] { Beat("Group 1", 0.5f), Beat("Group 2", 1.5f), Beat("Group 3", 2.5f) });
        var level = new GameObject("Level").AddComponent<Level>();
        Set(level, "sons", sons);
        Set(level, "DuréeDesRush", 5f);

        var game = new GameObject("GameManagement").AddComponent<GameManagement>();
        Set(game, "player", player);
        Set(game, "gestionSon", sons);
        game.EnnemyRed = EnemyPrefab("EnnemyRed");
        game.EnnemyBlue = EnemyPrefab("EnnemyBlue");
        game.EnnemyGreen = EnemyPrefab("EnnemyGreen");
        game.EnnemyYellow = EnemyPrefab("EnnemyYellow");

        var ui = new GameObject("UIBPM").AddComponent<UIBPM>();
        ui.score = new GameObject("Score").AddComponent<TextMesh>();
        ui.lifeMesh = new GameObject("Life").AddComponent<TextMesh>();
    }

    public static T Body<T>(string name, string tag, bool prefab) where T : Component, new()
    {
        // With prefab true the object stays out of Engine.scene; the default 1 by 1 box collider
        // is what Engine's overlap test compares.
        var body = new GameObject(name, prefab) { tag = tag };
        body.AddComponent<BoxCollider2D>();
        return body.AddComponent<T>();
    }

    static Bullet BulletPrefab(string name)
    {
        var bullet = Body<Bullet>(name, "Bullet", true);
        bullet.speed = 10;
        return bullet;
    }

    static Ennemy EnemyPrefab(string name)
    {
        var enemy = Body<Ennemy>(name, "Enemy", true);
        enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<SpriteRenderer>();
        return enemy;
    }

    // Five seconds of a bass note, in the band GestionSons measures, that sounds for `beat` seconds and rests as long.
    public static AudioClip Beat(string name, float beat) => new AudioClip
    {
        name = name,
        data = Enumerable.Range(0, 5 * AudioSettings.outputSampleRate).Select(i =>
            (int)(i / (beat * AudioSettings.outputSampleRate)) % 2 == 0 ? 0.5f * Mathf.Sin(2 * Mathf.PI * 23.4375f * i / AudioSettings.outputSampleRate) : 0f).ToArray()
    };
}
