using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// 例のシーンを代用品のフレームループで動かす
public class GameTests
{
    static void Load(string scene)
    {
        Program.Register();
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        Engine.Step(0);
    }

    [Fact]
    public void Fire3OnTheTitlePlaysTheConfirmSoundAndLoadsGameSceneOneSecondLater()
    {
        Load("TitleScene");
        Input.buttons.Add("Fire3");
        Program.Run(0);
        var title = (TitleManager)Object.FindObjectOfType(typeof(TitleManager));
        Assert.Equal("Confirm Cancel", title.GetComponent<AudioSource>().clip.name);
        Program.Run(0.9f);
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
        Program.Run(0.2f);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }
}
