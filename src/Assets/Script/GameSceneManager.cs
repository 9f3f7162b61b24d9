/*
 * Holds the kill count and lives for the game scene and redraws both UI texts every frame. When
 * lives run out, it saves the score to PlayerPrefs for the GameOver scene and loads that scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    public Text scoreText;
    public Text lifeText;

    // ゲームシーンで変わる
    private int score = 0;
    private int life = 3;
    private Explosion explosion;

    // Start is called before the first frame update
    void Start()
    {
        explosion = GetComponent<Explosion>();
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "倒した数：" + score.ToString();
        lifeText.text = "ライフ：" + life.ToString();
    }

    public void AddScore() {
        score++;
    }

    public void SubLife() {
        life--;
        // The check is for exactly zero, so from the starting 3 the third hit ends the game.
        if(life == 0)
        {
            // スコアを保存してゲームオーバーへ
            PlayerPrefs.SetInt("score", score);
            PlayerPrefs.Save();
            SceneManager.LoadScene("GameOver");
        }
    }

    public void PlayExplosion() {
        explosion.PlaySFX();
    }
}
