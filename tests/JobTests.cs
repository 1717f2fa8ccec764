// One test for each job of ../shared/jobs.md, played on the scenes as the example builds them.
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }
    private static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
    private static GameObject Player()
    {
        return GameObject.Find("Player(Clone)");
    }
    /// <summary>
    /// Starts the program, clicks Start on the main menu and plays the given seconds.
    /// </summary>
    private static void Play(string seconds)
    {
        Time.timeScale = 1;
        Host.quit = false;
        Host.Hold(KeyCode.LeftArrow, false);
        Host.Hold(KeyCode.RightArrow, false);
        Program.Start();
        Run("click Menu StartGame", "wait " + seconds);
    }

    [Fact]
    public void MainMenuStartsTheGameAndQuits()
    {
        Play("0");
        Assert.Equal(1, Host.scene);
        Assert.NotNull(GameObject.Find("managers"));
        Program.Start();
        Run("click Menu ExitGame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void LevelStartsAfterTwoCountdowns()
    {
        Play("0");
        Assert.Equal(new Vector3(0, 0, 0), Player().transform.position);
        Assert.True(Get<Canvas>("StartCanvas").enabled);
        Assert.Equal("Lives: 3", Get<TMP_Text>("LivesText").text);
        Assert.False(Get<EnemyControl>("Enemy").enabled);
        Assert.False(Get<BossControl>("Boss").enabled);
        Run("hold RightArrow", "wait 2.98");
        Assert.Equal(0, Player().GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 0.04");
        Assert.False(Get<Canvas>("StartCanvas").enabled);
        Assert.Equal(7, Player().GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 2.96");
        Assert.False(Get<EnemyControl>("Enemy").enabled);
        Run("wait 0.02");
        Assert.True(Get<EnemyControl>("Enemy").enabled);
        Assert.True(Get<BossControl>("Boss").enabled);
    }
}
