using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The scripts run in the stand-in engine, in the example's scenes or in a scene of just the part under test.
public class GameTests
{
    static void Load(string scene, Action build = null)
    {
        Scenes.Register();
        if (build != null) Application.scenes[scene] = build;
        (Time.timeScale, Application.hasQuit) = (1, false);
        CrossPlatformInputManager.axes.Clear();
        Application.LoadLevel(scene);
        Run(1);
    }

    static void Run(int frames, params int[] buttons)
    {
        // A new set on each call: a button held across consecutive Runs counts as pressed only on
        // the first frame of the first Run, since Input compares each frame with the one before.
        Input.held = new HashSet<int>(buttons);
        for (int i = 0; i < frames; i++) Engine.Step();
    }

    static T Get<T>(object component, string field) =>
        (T)component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(component);

    static List<GameObject> Named(string prefix) => Engine.scene.Where(g => g.name.StartsWith(prefix)).ToList();
    static int Life => Get<int>(Scenes.Find<Player>(), "vieActuelleDuJoueur");
    static string Sprite => Scenes.Find<Player>().perso.GetComponent<SpriteRenderer>().sprite.name;
    static void Stick(float horizontal, float vertical) => (CrossPlatformInputManager.axes["Horizontal"], CrossPlatformInputManager.axes["Vertical"]) = (horizontal, vertical);
    static Ennemy NewEnemy(float x, float y) => UnityEngine.Object.Instantiate(Scenes.Find<GameManagement>().EnnemyRed, new Vector3(x, y), Quaternion.identity);

    [Fact]
    public void MenuQuitsOnAAndStartsTheGameOnY()
    {
        Load("Menu");
        // Pressing button 3 for a frame can only queue the load; the next Step performs it, hence
        // the extra Run before the check.
        Run(1, 3);
        Run(1);
        Assert.Equal("TestScene", Application.loadedLevelName);
        Load("Menu");
        Run(1, 0);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void MenuIgnoresYWithBOrXHeld()
    {
        Load("Menu");
        Run(1, 3, 1);
        Run(1, 3, 2);
        Run(1);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void LevelStartsWithAFullLifeAndAWaveOfOneOnACircleAroundThePlayer()
    {
        Load("TestScene");
        var game = Scenes.Find<GameManagement>();
        Assert.Equal((10, 1), (Life, game.NumberOfEnnemiesPerWave));
        var enemy = Assert.Single(Named("Ennemy"));
        Assert.Contains(enemy.name, new[] { "EnnemyRed(Clone)", "EnnemyBlue(Clone)", "EnnemyGreen(Clone)", "EnnemyYellow(Clone)" });
        Assert.Equal(20, enemy.transform.position.magnitude, 3);
        // Load's frame plus 49 make 50 frames, one second of game time.
        Run(49);
        Assert.Equal(10, Get<float>(game, "points"), 3);
    }

    [Fact]
    public void StartPausesTimeShotsAndWavesAndStartResumes()
    {
        Load("TestScene");
        // An empty clip makes GetSpectrumData stop at once and give an all-zero spectrum, keeping
        // the music out of this test.
        Scenes.Find<AudioSource>().clip = new AudioClip();
        var enemy = Named("Ennemy")[0].transform;
        // Button 7 is Joystick1Button7: (357 − 330) % 20 = 7. While time is paused deltaTime is
        // 0.02 × 0 = 0, so Time.time must not move.
        Run(1, 7);
        var (time, position) = (Time.time, enemy.position);
        Run(50, 0);
        Assert.Equal((time, position, 0, 1), (Time.time, enemy.position, Named("bullet").Count, Named("Ennemy").Count));
        // Button 7 was not held in the previous Run, so this frame counts as a new press.
        Run(1, 7);
        Run(1);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void ASpikeInTheMusicSpawnsAWave()
    {
        Load("TestScene");
        var music = Scenes.Find<AudioSource>();
        music.clip = new AudioClip();
        Run(30);
        Assert.Single(Named("Ennemy"));
        // With a 10 s beat the whole 5 s clip is the sounding note, never a rest.
        music.clip = Scenes.Beat("Bass", 10);
        Run(26);
        Assert.Equal(2, Named("Ennemy").Count);
    }

    [Fact]
    public void NoLifeLeftLoadsTheMenu()
    {
        Load("TestScene");
        Scenes.Set(Scenes.Find<Player>(), "vieActuelleDuJoueur", 0);
        Run(2);
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Theory]
    [InlineData(0, "bulletA")]
    [InlineData(1, "bulletB")]
    [InlineData(2, "bulletX")]
    [InlineData(3, "bulletY")]
    public void EachFaceButtonFiresItsBulletAndThePlayerIgnoresIt(int button, string bullet)
    {
        Load("TestScene");
        Run(1, button);
        Assert.Equal(bullet + "(Clone)", Assert.Single(Named("bullet")).name);
        Assert.Equal(10, Life);
    }

    [Fact]
    public void ShotsWaitForTheFireDelay()
    {
        Load("TestScene");
        Scenes.Find<Player>().delai_tir = 0.5f;
        Run(30, 0);
        Assert.Single(Named("bullet"));
    }

    [Fact]
    public void TheStickTurnsThePlayerAndAHeldButtonShowsTheAttackSprite()
    {
        Load("TestScene");
        Stick(0, 1);
        Run(1, 2);
        // Stick (0, 1) points along +y, which is 90 degrees from +x.
        Assert.Equal((90, "AttackUp"), (Scenes.Find<Player>().transform.rotation.angle, Sprite));
        Run(1, 2, 7);
        Run(1);
        Run(1, 7);
        Run(1);
        Assert.Equal("Up", Sprite);
    }

    [Theory]
    [InlineData(1, 0, "Right")]
    [InlineData(0.7, 0.7, "UpRight")]
    [InlineData(0, 1, "Up")]
    [InlineData(-0.7, 0.7, "UpLeft")]
    [InlineData(-1, 0, "Left")]
    [InlineData(-0.7, -0.7, "DownLeft")]
    [InlineData(0, -1, "Down")]
    [InlineData(0.7, -0.7, "DownRight")]
    public void EachOfTheEightSectorsHasItsSprite(float horizontal, float vertical, string sprite)
    {
        Load("TestScene");
        Stick(horizontal, vertical);
        Run(1);
        Assert.Equal(sprite, Sprite);
    }

    [Fact]
    public void AnEnemyTouchingThePlayerCostsItsDamageAndIsDestroyed()
    {
        Load("TestScene");
        var enemy = Named("Ennemy")[0];
        // 0.5 from the player at the origin: |0.5| < (1 + 1) / 2 and |0| < 1, so their 1 by 1
        // boxes overlap on the next frame.
        enemy.transform.position = new Vector3(0.5f, 0);
        int score = Player.score;
        Run(1);
        Assert.Equal((5, "Life : 5", score), (Life, UIBPM.life, Player.score));
        Assert.DoesNotContain(enemy, Engine.scene);
    }

    [Fact]
    public void ABulletFliesAlongItsRotationForTwoSeconds()
    {
        Load("TestScene");
        Stick(0, 1);
        Run(1);
        // The stick is set a frame earlier, so the player is already turned when it fires.
        Run(1, 0);
        var bullet = Named("bullet")[0].transform;
        // 50 frames are one second; y near 10 means about 10 units a second, the speed set on the
        // prefabs.
        Run(50);
        Assert.Equal(0, bullet.position.x, 3);
        Assert.InRange(bullet.position.y, 9.5f, 10.5f);
        Run(55);
        Assert.Empty(Named("bullet"));
    }

    [Fact]
    public void AnEnemyWalksInIgnoresEnemiesAndScoresWhenABulletTouchesIt()
    {
        Load("TestScene");
        var enemy = NewEnemy(-10, 0);
        // An Enemy-tagged box on the same spot overlaps the enemy from the first frame, and the
        // enemy must ignore it.
        new GameObject("Other") { tag = "Enemy" }.AddComponent<BoxCollider2D>().transform.position = new Vector3(-10, 0);
        Run(50);
        // One unit in 50 frames: the enemy walks towards the origin at 1 unit a second.
        Assert.Equal(-9, enemy.transform.position.x, 1);
        int score = Player.score;
        // Clones the bullet prefab onto the enemy, so the two overlap on the next frame.
        UnityEngine.Object.Instantiate(Scenes.Find<Player>().bulletA, enemy.transform.position, Quaternion.identity);
        Run(1);
        Assert.Equal(score + 50, Player.score);
        Assert.DoesNotContain(enemy.gameObject, Engine.scene);
    }

    [Theory]
    [InlineData(0, 20, "isTop", false)]
    [InlineData(-20, 0, "isLeft", false)]
    [InlineData(0, -20, "isBot", false)]
    [InlineData(20, 0, "isRight", true)]
    public void AnEnemyLooksLikeANoteOrAnEyeComingFromItsSide(float x, float y, string side, bool flipped)
    {
        Load("TestScene");
        var enemy = NewEnemy(x, y);
        Run(1);
        // Triggers are appended with a trailing space each, so exactly two are expected: a look
        // and then the side.
        Assert.Matches($"^(isNote|isOeil) {side} $", enemy.GetComponent<Animator>().triggers);
        Assert.Equal(flipped, enemy.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void EnemyTestMovesLeftUntilItTouchesSomething()
    {
        Load("EnemyTest", () => Scenes.Body<EnemyTest>("EnemyTest", "Untagged", false));
        var enemy = Scenes.Find<EnemyTest>().transform;
        // 50 frames, Load's included, bring it from 0 to -2, which is 2 units a second.
        Run(49);
        Assert.Equal(-2, enemy.position.x, 3);
        new GameObject("Wall").AddComponent<BoxCollider2D>().transform.position = enemy.position;
        Run(1);
        Assert.Empty(Named("EnemyTest"));
    }

    [Fact]
    public void GameControllerSpawnsItsWaveInTheSquare()
    {
        Load("Game_Controller", () =>
        {
            var controller = new GameObject("Game_Controller").AddComponent<Game_Controller>();
            controller.NumberOfEnnemiesPerWave = 5;
            foreach (var prefab in new[] { "EnnemyRed", "EnnemyBlue", "EnnemyGreen", "EnnemyYellow" })
                typeof(Game_Controller).GetField(prefab).SetValue(controller, new GameObject(prefab, true));
        });
        Assert.Equal(5, Named("Ennemy").Count);
        Assert.All(Named("Ennemy"), enemy => Assert.True(enemy.name.EndsWith("(Clone)") && enemy.transform.position.x is >= -10 and < 10 && enemy.transform.position.y is >= -10 and < 10));
    }

    [Fact]
    public void LevelPlaysTheGroupOfTheNextSeedLetterAfterFiveSeconds()
    {
        Load("TestScene");
        var level = Scenes.Find<Level>();
        var seed = Get<char[]>(level, "seed");
        Assert.Equal(150, seed.Length);
        Assert.All(seed, letter => Assert.InRange(letter, '0', '}'));
        Run(250);
        // seed[0] % 3 picks one of the three group clips by the letter's character code.
        Assert.Same(Scenes.Find<GestionSons>().m_samples[seed[0] % 3], Scenes.Find<AudioSource>().clip);
        level.Initiate();
        Assert.Equal(0, Get<int>(level, "nextLetter"));
        Assert.NotEqual(seed, Get<char[]>(level, "seed"));
    }

    [Fact]
    public void TheDisplayShowsScoreAndLife()
    {
        Load("TestScene");
        (Player.score, UIBPM.life) = (120, "Life : 7");
        Run(1);
        var ui = Scenes.Find<UIBPM>();
        Assert.Equal(("Score : 120", "Life : 7"), (ui.score.text, ui.lifeMesh.text));
    }

    [Fact]
    public void MovementGoesUpInTheCamerasFrame()
    {
        Load("Movement", () =>
        {
            // Camera turned 90 degrees about z: its up, (0, 1), becomes (0·cos 90° − 1·sin 90°,
            // 0·sin 90° + 1·cos 90°) = (−1, 0) in the world.
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            new GameObject("Mover").AddComponent<Movement>();
        });
        Run(49);
        var position = Scenes.Find<Movement>().transform.position;
        Assert.Equal((-1, 0), (Math.Round(position.x, 3), Math.Round(position.y, 3)));
    }
}
