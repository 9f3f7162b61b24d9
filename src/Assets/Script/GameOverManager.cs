/*
 * Shows the score saved under the "score" key in PlayerPrefs, and returns to TitleScene when Fire3
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverManager : MonoBehaviour
{
    public Text scoreText;

    void Start()
    {
        int score = PlayerPrefs.GetInt("score");
        scoreText.text = "スコア：" + score.ToString(); 
    }

    // Update is called once per frame
    void Update()
    {
        // 射撃で戻る
        if(Input.GetButtonDown("Fire3")){
            SceneManager.LoadScene("TitleScene");
        }
    }
}
