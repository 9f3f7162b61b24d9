// 起動: Unity の代わりに3つのシーンをコードで組み立て、打ち込まれた入力で遊ぶ
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Register();
        SceneManager.LoadScene("TitleScene");
        // Scene changes take effect only at the end of a step, so this zero-length step builds the
        // title scene before the first line is read; its behaviours start on the next step.
        Engine.Step(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // ボタン名は最初のフレームで押す、軸=値 は保つ、数は秒数
            float seconds = 0;
            foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                var axis = word.Split('=');
                // Axis values stay in Input.axes across lines, so "Horizontal=1" keeps pushing
                // until a later "Horizontal=0"; a value float.Parse cannot read throws and ends
                // the program.
                if (axis.Length == 2) Input.axes[axis[0]] = float.Parse(axis[1]);
                else if (float.TryParse(word, out var number)) seconds = number;
                else Input.buttons.Add(word);
            }
            Run(seconds);
            Console.WriteLine(Screen());
        }
    }

    /// <summary>
    /// Each builder runs from SceneManager.Change after the previous scene's objects have been
    /// cleared; calling this again only overwrites the same three entries.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["TitleScene"] = () =>
        {
            var title = new GameObject("TitleManager");
            title.AddComponent<Confirm_Cancel>();
            title.AddComponent<TitleManager>();
        };
        SceneManager.scenes["GameScene"] = GameScene;
        SceneManager.scenes["GameOver"] = () => new GameObject("GameOverManager").AddComponent<GameOverManager>().scoreText = NewText();
    }

    // 60フレーム毎秒で回す（秒数がなければ1フレーム）
    public static void Run(float seconds)
    {
        // The count is Math.Round(seconds × 60) with a floor of one: 0.5 s gives 30 frames, 0.2 s
        // gives 12, and 0, a negative value or at most 1/120 s gives one.
        for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 60)); i++) Engine.Step(1 / 60f);
    }

    /// <summary>
    /// Three lines, in Engine.objects order: the scene name, the text of every Text on active
    /// objects joined by " | ", and name(x,z) for each active object with a Rigidbody.
    /// </summary>
    public static string Screen()
    {
        var active = Engine.objects.Where(o => o.activeSelf).ToList();
        return "[" + SceneManager.GetActiveScene().name + "]\n"
            + string.Join(" | ", active.SelectMany(o => o.GetComponents<Text>()).Select(t => t.text)) + "\n"
            + string.Join(" ", active.Where(o => o.GetComponent<Rigidbody>() != null).Select(o => $"{o.name}({o.transform.position.x:0.0},{o.transform.position.z:0.0})"));
    }

    static void GameScene()
    {
        var manager = new GameObject("GameSceneManager");
        manager.AddComponent<Explosion>();
        var gameSceneManager = manager.AddComponent<GameSceneManager>();
        gameSceneManager.scoreText = NewText();
        gameSceneManager.lifeText = NewText();
        NewText().gameObject.AddComponent<TimeCounter>();
        // Centred on the origin, this box spans -10 to 10 in x and z, which is what Engine's
        // overlap test measures against.
        new GameObject("BattleField") { tag = "BattleField" }.AddComponent<Collider>().size = new Vector3(20, 1, 20);

        // プレハブ（非アクティブ）。爆発の絵はないので空のオブジェクト
        var explosion = new GameObject("Explosion");
        explosion.SetActive(false);
        var enemyShot = Prefab<EnemyShot>("EnemyShot").gameObject;
        var playerShot = Prefab<PlayerShot>("PlayerShot").gameObject;
        var enemy = Prefab<Enemy>("Enemy");
        enemy.shotGameObject = enemyShot;
        enemy.explosion = explosion;
        new GameObject("EnemyGenerator").AddComponent<EnemyGenerator>().enemy = enemy.gameObject;
        var player = Prefab<Player>("Player");
        player.gameObject.AddComponent<Renderer>();
        player.shotGameObject = playerShot;
        player.explosion = explosion;
        var initPlayer = new GameObject("InitPlayer");
        initPlayer.SetActive(false);
        // z = -12 lies outside the BattleField's -10..10 span.
        initPlayer.transform.position = new Vector3(0, 0, -12);
        initPlayer.AddComponent<Rigidbody>();
        initPlayer.AddComponent<Renderer>();
        initPlayer.AddComponent<InitPlayer>().playerObject = player.gameObject;
        player.initPlayerObject = initPlayer;

        // Only this copy starts active; the inactive original stays reachable as
        // player.initPlayerObject.
        UnityEngine.Object.Instantiate(initPlayer);
    }

    static Text NewText() => new GameObject("Text").AddComponent<Text>();

    /// <summary>
    /// Each prefab gets a tag equal to its name, a 1×1×1 Collider and a Rigidbody, so its copies
    /// move, collide and show in Screen's position line.
    /// </summary>
    static T Prefab<T>(string name) where T : MonoBehaviour
    {
        var prefab = new GameObject(name) { tag = name };
        prefab.SetActive(false);
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<Collider>();
        return prefab.AddComponent<T>();
    }
}
