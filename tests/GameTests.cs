/*
 * Drives the example's three scenes with Program.Register and Program.Run, then checks scene
 * names, HUD text, sounds, colours and positions. Engine, Input and PlayerPrefs hold static state,
 * so tests run one at a time and each begins by loading a scene, whose change at the end of the
 * step clears the previous objects, coroutines and pending destroys. Helpers find active
 * components, load the game scene with its enemy generator switched off, and wait for a ready
 * player.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 例のシーンを代用品のフレームループで動かす
public class GameTests
{
    static readonly Color tint = new Color(0.5f, 0.5f, 1.0f, 1), white = new Color(1, 1, 1, 1);

    /// <summary>
    /// Axes are cleared because Input keeps them between tests; the zero-length step performs the
    /// scene change, so the new behaviours start on the next step.
    /// </summary>
    static void Load(string scene)
    {
        Program.Register();
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        Engine.Step(0);
    }

    // 敵が出ないように EnemyGenerator を止めたゲームシーン
    static EnemyGenerator LoadGame()
    {
        Load("GameScene");
        var generator = Find<EnemyGenerator>();
        // An inactive generator is skipped by Start, Update and physics, so no enemies appear
        // unless a test reactivates it.
        generator.gameObject.SetActive(false);
        return generator;
    }

    /// <summary>
    /// Gives null when no active object has a T, which the tests use to check that something was
    /// destroyed or deactivated.
    /// </summary>
    static T Find<T>() => (T)(object)Object.FindObjectOfType(typeof(T));
    static T[] All<T>() => Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.GetComponents<T>()).ToArray();
    static Vector3 At(float x, float z) => new Vector3(x, 0, z);

    static Player PlayerPrefab() => Find<InitPlayer>().playerObject.GetComponent<Player>();

    // 登場して無敵が切れた Player
    static Player ReadyPlayer()
    {
        // In the appearance test the player replaces InitPlayer within 1.1 s and loses its tint by
        // 2.1 s, so 2.2 s leaves a margin.
        Program.Run(2.2f);
        return Find<Player>();
    }

    [Fact]
    public void Fire3OnTheTitlePlaysTheConfirmSoundAndLoadsGameSceneOneSecondLater()
    {
        Load("TitleScene");
        Input.buttons.Add("Fire3");
        // One frame with Fire3 down; after 54 more (0.9 s) the title is still active, and 12 more
        // bring the total to 67 frames, about 1.12 s.
        Program.Run(0);
        Assert.Equal("Confirm Cancel", Find<TitleManager>().GetComponent<AudioSource>().clip.name);
        Program.Run(0.9f);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Program.Run(0.2f);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(Confirm_Cancel.PlayingMode.Sequential)]
    [InlineData(Confirm_Cancel.PlayingMode.Shuffle)]
    [InlineData(Confirm_Cancel.PlayingMode.FullRandom)]
    public void PlaySFXPlaysTheClipWithVariedPitchAndVolumeThenRemovesItsSource(Confirm_Cancel.PlayingMode mode)
    {
        Load("TitleScene");
        Program.Run(0);
        var sfx = Find<Confirm_Cancel>();
        sfx.playingMode = mode;
        sfx.minVolume = 0.5f;
        sfx.maxVolume = 0.8f;
        sfx.maxPitchVariation = 0.5f;
        sfx.PlaySFX();
        sfx.PlaySFX();
        var sources = sfx.gameObject.GetComponents<AudioSource>();
        Assert.Equal(2, sources.Length);
        Assert.All(sources, s => Assert.Equal("Confirm Cancel", s.clip.name));
        // maxPitchVariation 0.5 bounds the pitch to 2^±0.5, about 0.707 to 1.414.
        Assert.All(sources, s => Assert.InRange(s.pitch, Mathf.Pow(2, -0.5f), Mathf.Pow(2, 0.5f)));
        Assert.All(sources, s => Assert.InRange(s.volume, 0.5f, 0.8f));
        Program.Run(0.6f);
        Assert.Empty(sfx.gameObject.GetComponents<AudioSource>());
    }

    [Fact]
    public void InitPlayerGlidesInThenBecomesATintedInvinciblePlayerWhoTakesItsColourBack()
    {
        LoadGame();
        Program.Run(0.5f);
        var init = Find<InitPlayer>();
        // From z = -12, the glide is expected to cover about 2 units in 0.5 s.
        Assert.InRange(init.transform.position.z, -10.5f, -9.5f);
        Assert.Equal(tint, init.GetComponent<Renderer>().material.color);
        Program.Run(0.6f);
        Assert.Null(Find<InitPlayer>());
        var player = Find<Player>();
        Assert.Equal(tint, player.GetComponent<Renderer>().material.color);
        Program.Run(1);
        Assert.Equal(white, player.GetComponent<Renderer>().material.color);
    }

    [Theory]
    [InlineData(1, 0, 10, -7)]
    [InlineData(-1, 0, -10, -7)]
    [InlineData(0, 1, 0, 10)]
    [InlineData(0, -1, 0, -10)]
    public void AxesMoveThePlayerWhoIsHeldAtEachEdgeOfTheBattleField(float horizontal, float vertical, float x, float z)
    {
        LoadGame();
        var player = ReadyPlayer();
        Input.axes["Horizontal"] = horizontal;
        Input.axes["Vertical"] = vertical;
        Program.Run(4);
        Assert.Equal(x, player.transform.position.x);
        Assert.Equal(z, player.transform.position.z, 0.1);
    }

    [Fact]
    public void Fire3FiresAShotThatFliesForwardUntilItsLifeTimeEnds()
    {
        LoadGame();
        var player = ReadyPlayer();
        // Set on the original, since fired shots are copies of it.
        player.shotGameObject.GetComponent<PlayerShot>().lifeTime = 1;
        Input.buttons.Add("Fire3");
        Program.Run(0.5f);
        var shot = Find<PlayerShot>();
        Assert.Equal(player.transform.position.z + 5, shot.transform.position.z, 0.5);
        Program.Run(0.6f);
        Assert.Null(Find<PlayerShot>());
    }

    [Fact]
    public void EnemiesAppearInThreeLanesAtTheFarEdge()
    {
        var generator = LoadGame();
        generator.gameObject.SetActive(true);
        generator.stateTime = 0;
        Program.Run(0.5f);
        var enemies = All<Enemy>();
        Assert.NotEmpty(enemies);
        // Lanes at x = -5, 0 and 5, with z between 7 and the field's far edge at 10.
        Assert.All(enemies, e => Assert.Contains(e.transform.position.x, new[] { -5f, 0f, 5f }));
        Assert.All(enemies, e => Assert.InRange(e.transform.position.z, 7, 10));
    }

    [Fact]
    public void EnemiesMoveInRandomDirectionsAndShoot()
    {
        var generator = LoadGame();
        for (int i = 0; i < 20; i++) Object.Instantiate(generator.enemy, At(0, 0), default);
        Program.Run(2);
        var enemies = All<Enemy>();
        Assert.Equal(20, enemies.Length);
        Assert.True(enemies.Select(e => (e.transform.position.x, e.transform.position.z)).Distinct().Count() > 1);
        Assert.NotEmpty(All<EnemyShot>());
    }

    [Fact]
    public void ShootingAnEnemyDownScoresAndLeavesAnExplosionWithItsSound()
    {
        var enemy = Object.Instantiate(LoadGame().enemy, At(3, 5), default);
        // The shot's box overlaps the enemy's at (3,5), so the first step's physics sends
        // OnTriggerEnter before any Update runs.
        Object.Instantiate(PlayerPrefab().shotGameObject, At(3, 5), default);
        Program.Run(0);
        var manager = Find<GameSceneManager>();
        Assert.Equal("倒した数：1", manager.scoreText.text);
        Assert.Equal("Explosion", manager.GetComponent<AudioSource>().clip.name);
        Assert.Single(Engine.objects, o => o.activeSelf && o.name == "Explosion" && o.transform.position.x == 3 && o.transform.position.z == 5);
        Assert.DoesNotContain(enemy, Engine.objects);
        Assert.Empty(All<PlayerShot>());
    }

    [Fact]
    public void AnEnemyShotCostsALifeOnlyOnceThePlayerIsNoLongerInvincible()
    {
        var shot = LoadGame().enemy.GetComponent<Enemy>().shotGameObject;
        // At 1.1 s the player has just appeared and is still tinted, so this first hit must leave
        // three lives.
        Program.Run(1.1f);
        var player = Find<Player>();
        Object.Instantiate(shot, player.transform.position, default);
        Program.Run(0);
        Assert.Equal("ライフ：3", Find<GameSceneManager>().lifeText.text);
        // Another 1.2 s brings the total to 2.3 s, past the 2.1 s at which the tint is gone.
        Program.Run(1.2f);
        Object.Instantiate(shot, player.transform.position, default);
        Program.Run(0);
        Assert.Equal("ライフ：2", Find<GameSceneManager>().lifeText.text);
        Assert.Single(Engine.objects, o => o.activeSelf && o.name == "Explosion");
        Assert.Null(Find<Player>());
        // The lost life leaves a fresh InitPlayer back at the starting z of -12.
        Assert.Equal(-12, Find<InitPlayer>().transform.position.z);
    }

    [Fact]
    public void LosingTheLastLifeSavesTheScoreForGameOverWhereFire3GoesBackToTheTitle()
    {
        LoadGame();
        Program.Run(0);
        var manager = Find<GameSceneManager>();
        // A sentinel showing that the score is written only when the last life is lost.
        PlayerPrefs.SetInt("score", -1);
        manager.AddScore();
        manager.AddScore();
        manager.SubLife();
        manager.SubLife();
        Program.Run(0);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Assert.Equal(-1, PlayerPrefs.GetInt("score"));
        manager.SubLife();
        // Two steps, because a scene change takes effect only at a step's end and the new
        // behaviours start on the following step.
        Program.Run(0);
        Program.Run(0);
        Assert.Equal("スコア：2", Find<GameOverManager>().scoreText.text);
        Input.buttons.Add("Fire3");
        Program.Run(0);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheHudShowsScoreLifeAndTheTimeSinceTheSceneBegan()
    {
        LoadGame();
        Program.Run(0.5f);
        Find<GameSceneManager>().AddScore();
        Program.Run(0);
        // Screen's second line is the HUD; the last Text belongs to TimeCounter and is split off
        // at its " | Time : " prefix.
        var hud = Program.Screen().Split('\n')[1].Split(" | Time : ");
        Assert.Equal("倒した数：1 | ライフ：3", hud[0]);
        // 30 frames plus one more (1/60 ≈ 0.017 s) is about 0.517 s, inside the 0.03 tolerance.
        Assert.Equal(0.5, float.Parse(hud[1]), 0.03);
    }

    [Fact]
    public void ShotsAndEnemiesThatLeaveTheBattleFieldOrShotsThatOutliveTheirLifeTimeAreRemoved()
    {
        var generator = LoadGame();
        var enemyShot = generator.enemy.GetComponent<Enemy>().shotGameObject;
        // Each starts 0.2 from a field edge, or in the centre with a short lifeTime, so 0.3 s (18
        // frames) should remove all four.
        var removed = new[]
        {
            Object.Instantiate(PlayerPrefab().shotGameObject, At(0, 9.8f), default),
            Object.Instantiate(enemyShot, At(0, -9.8f), default),
            Object.Instantiate(generator.enemy, At(5, -9.8f), default),
            Object.Instantiate(enemyShot, At(0, 0), default),
        };
        removed[3].GetComponent<EnemyShot>().lifeTime = 0.2f;
        Program.Run(0.3f);
        Assert.All(removed, o => Assert.DoesNotContain(o, Engine.objects));
    }
}
