// One test for each job of ../shared/jobs.md, played on the scenes as the example builds them.
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    /// <summary>
    /// Sends each scripted command to Program.Run in order, so a later line such as "wait" always
    /// acts on the state left by the earlier ones.
    /// </summary>
    private static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Program.Run(line);
        }
    }
    /// <summary>
    /// GameObject.Find only returns active objects, so this throws a NullReferenceException if the
    /// named object is inactive or destroyed; tests that expect an object to be gone call
    /// GameObject.Find directly instead.
    /// </summary>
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
        // Pause and game over leave time stopped at zero, and statics outlive a test, so each run
        // starts from full speed with no quit request and no arrow held.
        Time.timeScale = 1;
        Host.quit = false;
        Host.Hold(KeyCode.LeftArrow, false);
        Host.Hold(KeyCode.RightArrow, false);
        Program.Start();
        // A seconds value of "0" stops on the main menu's result, "3" skips the first countdown,
        // and "6.02" or more also passes the second one.
        Run("click Menu StartGame", "wait " + seconds);
    }
    private static StringWriter Log()
    {
        // Redirects Console output so a test can search log.ToString() for text that components
        // print.
        var log = new StringWriter();
        System.Console.SetOut(log);
        return log;
    }

    [Fact]
    public void MainMenuStartsTheGameAndQuits()
    {
        Play("0");
        // Clicking Start moves from scene 0 to scene 1.
        Assert.Equal(1, Host.scene);
        Assert.NotNull(GameObject.Find("managers"));
        // Restarts the program so that ExitGame is clicked on a fresh main menu.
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
        // The right arrow is held through the countdown, but speed stays 0 until somewhere between
        // 2.98 s and 3.02 s.
        Run("hold RightArrow", "wait 2.98");
        Assert.Equal(0, Player().GetComponent<Rigidbody2D>().velocity.x);
        Run("wait 0.04");
        Assert.False(Get<Canvas>("StartCanvas").enabled);
        Assert.Equal(7, Player().GetComponent<Rigidbody2D>().velocity.x);
        // A total of 3.02 + 2.96 = 5.98 s still leaves the enemies off, and they are on by 6.00 s,
        // so the second countdown ends between those times.
        Run("wait 2.96");
        Assert.False(Get<EnemyControl>("Enemy").enabled);
        Run("wait 0.02");
        Assert.True(Get<EnemyControl>("Enemy").enabled);
        Assert.True(Get<BossControl>("Boss").enabled);
    }

    [Fact]
    public void PlayerRunsJumpsTwiceAndSinksInQuicksand()
    {
        Play("3");
        Rigidbody2D body = Player().GetComponent<Rigidbody2D>();
        Run("hold LeftArrow", "wait 0.02");
        Assert.Equal(-7, body.velocity.x);
        Run("release LeftArrow", "hold RightArrow", "wait 0.02");
        Assert.Equal(7, body.velocity.x);
        // A Wall contact is not ground, so Space gives no jump.
        Run("release RightArrow", "touch Player(Clone) Wall", "press Space");
        Assert.Equal(new Vector2(0, 0), body.velocity);
        Run("touch Player(Clone) Ground", "press Space");
        Assert.Equal(14, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        // Leaving the ground still allows one more jump of 14; the third press, with no ground,
        // does nothing.
        Run("untouch Player(Clone) Ground", "press Space");
        Assert.Equal(14, body.velocity.y);
        body.velocity = new Vector2(0, 0);
        Run("press Space");
        Assert.Equal(0, body.velocity.y);
        // Entering a Wall trigger leaves gravity at 1, quicksand raises it to 2, and leaving
        // quicksand sets 1.5 rather than restoring 1.
        Run("enter Player(Clone) Wall");
        Assert.Equal(1, body.gravityScale);
        Run("enter Player(Clone) QSand");
        Assert.Equal(2, body.gravityScale);
        Run("leave Player(Clone) QSand");
        Assert.Equal(1.5f, body.gravityScale);
    }

    [Fact]
    public void DeathsCostLivesAndTheThirdEndsTheGame()
    {
        Play("3");
        Health health = Player().GetComponent<Health>();
        // The bar reads 125 after this, so 200 is not kept as the player's health.
        health.HealthPoints = 200;
        Run("hold RightArrow", "wait 1", "release RightArrow");
        Assert.Equal(125, Get<Slider>("PlayerBar").value);
        // Each spike hit takes 50 and the hits are 1 s apart, so health goes 125 → 75 → 25 → 0
        // with no negative value.
        Run("touch Player(Clone) Spikes", "wait 1", "touch Player(Clone) Spikes", "wait 1", "touch Player(Clone) Spikes");
        Assert.Equal(0, health.HealthPoints);
        // A destroyed Unity component compares as false, so this checks that the old Health is
        // gone and a new player was spawned.
        Assert.False(health);
        Assert.Equal("Lives: 2", Get<TMP_Text>("LivesText").text);
        Assert.Equal(new Vector3(0, 0, 0), Player().transform.position);
        Assert.False(Player().GetComponent<test>().enabled);
        // The respawned player's control component is off for 3 s.
        Run("wait 3");
        Assert.True(Player().GetComponent<test>().enabled);
        // Two hits in one step are one death.
        health = Player().GetComponent<Health>();
        health.TakeDamage(125);
        health.TakeDamage(1);
        Assert.Equal("Lives: 1", Get<TMP_Text>("LivesText").text);
        Run("wait 0.02");
        // Lives are now 1, so this third death ends the game: the player is removed and the
        // game-over canvas appears at 3.00 s, not at 2.98 s.
        Player().GetComponent<Health>().HealthPoints = 0;
        Run("wait 2.98");
        Assert.Null(Player());
        Assert.False(Get<Canvas>("GameOverCanvas").enabled);
        Run("wait 0.02");
        Assert.True(Get<Canvas>("GameOverCanvas").enabled);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GameOverButtonsRestartOrLeave()
    {
        Play("0.02");
        // With one life left, the next death goes straight to game over.
        Get<GameManager>("managers")._lives = 1;
        Player().GetComponent<Health>().HealthPoints = 0;
        // RestartGame restores full speed and 3 lives, and hides the canvas.
        Run("wait 3", "click managers RestartGame", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Lives: 3", Get<TMP_Text>("LivesText").text);
        Assert.False(Get<Canvas>("GameOverCanvas").enabled);
        Run("click managers MainMenu");
        Assert.Equal(0, Host.scene);
    }

    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        Play("3");
        // Escape pauses while the right arrow is held, so any movement after resuming comes from
        // the arrow that is still held.
        Run("hold RightArrow", "press Escape");
        Assert.True(Get<Canvas>("PauseCanvas").enabled);
        Assert.Equal(0, Time.timeScale);
        Vector3 paused = Player().transform.position;
        // Four seconds with time stopped would have passed the enemy's start time, yet it stays
        // off.
        Run("wait 4");
        Assert.Equal(paused, Player().transform.position);
        Assert.False(Get<EnemyControl>("Enemy").enabled);
        Run("press Escape");
        Assert.False(Get<Canvas>("PauseCanvas").enabled);
        Assert.Equal(1, Time.timeScale);
        Assert.NotEqual(paused, Player().transform.position);
        // ResumeGame has the same effect as a second Escape.
        Run("press Escape", "click managers ResumeGame");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Get<Canvas>("PauseCanvas").enabled);
        Run("press Escape", "click managers MainMenu");
        Assert.Equal(0, Host.scene);
    }

    [Fact]
    public void SpikesHurtOncePerCoolDown()
    {
        Play("0.02");
        Health health = Player().GetComponent<Health>();
        Run("touch Player(Clone) Spikes");
        // One touch takes 50.
        Assert.Equal(75, health.HealthPoints);
        // A touch 0.98 s later is inside the cooldown.
        Run("wait 0.98", "touch Player(Clone) Spikes");
        Assert.Equal(75, health.HealthPoints);
        // At 1.00 s the enemy touches first, and the player is still hit, so the enemy's touch
        // does not use up the player's turn.
        Run("wait 0.02", "touch Enemy Spikes", "touch Player(Clone) Spikes");
        Assert.Equal(25, health.HealthPoints);
    }

    [Fact]
    public void EnemyPatrolsBetweenItsPoints()
    {
        // Patrol starts right at speed 2 and turns at 6.80 s with x between 11.5 and 12.
        Play("6.02");
        Rigidbody2D body = Get<Rigidbody2D>("Enemy");
        Assert.Equal(2, body.velocity.x);
        Run("wait 0.76");
        Assert.Equal(2, body.velocity.x);
        Run("wait 0.02");
        Assert.Equal(-2, body.velocity.x);
        Assert.InRange(body.transform.position.x, 11.5f, 12f);
        // After turning, the enemy runs left until 8.36 s, turns near x 8 to 8.5 and heads right
        // again, about 1.56 s per leg.
        Run("wait 1.54");
        Assert.Equal(-2, body.velocity.x);
        Run("wait 0.02");
        Assert.Equal(2, body.velocity.x);
        Assert.InRange(body.transform.position.x, 8f, 8.5f);
        // After the player dies, the enemy stays where it is.
        Player().GetComponent<Health>().HealthPoints = 0;
        Vector3 stopped = body.transform.position;
        Run("wait 1");
        Assert.Equal(stopped, body.transform.position);
    }

    [Fact]
    public void SawHurtsTheEnemyUntilItIsGone()
    {
        Play("0.02");
        EnemyHealth health = Get<EnemyHealth>("Enemy");
        // Reading back 100 shows that enemy health does not hold values above 100.
        health.HealthPoints = 150;
        Assert.Equal(100, health.HealthPoints);
        // The saw leaves the player at 125 and takes 50 from the enemy.
        Run("touch Player(Clone) Saw", "touch Enemy Saw", "wait 0.02");
        Assert.Equal(50, Get<Slider>("EnemyBar").value);
        Assert.Equal(125, Player().GetComponent<Health>().HealthPoints);
        // Touches at +0.02 s and +0.98 s after the first hit do nothing, and the touch at +1.00 s
        // kills the enemy and removes it.
        Run("touch Enemy Saw", "wait 0.96", "touch Enemy Saw");
        Assert.Equal(50, health.HealthPoints);
        Run("wait 0.02", "touch Enemy Saw");
        Assert.Equal(0, health.HealthPoints);
        Assert.Null(GameObject.Find("Enemy"));
    }

    [Fact]
    public void FeetOnTheHeadKillTheEnemy()
    {
        Play("0.02");
        StringWriter log = Log();
        // Only the object named Feet counts as a stomp.
        Run("enter Player(Clone) Head");
        Assert.True(Get<SpriteRenderer>("Enemy").enabled);
        Run("enter Feet Head");
        Assert.False(Get<SpriteRenderer>("Enemy").enabled);
        Assert.NotNull(GameObject.Find("Puff"));
        // The enemy is hidden and a Puff appears at once, but the enemy object is removed between
        // 0.48 s and 0.50 s later.
        Run("wait 0.48");
        Assert.NotNull(GameObject.Find("Enemy"));
        Run("wait 0.02");
        Assert.Null(GameObject.Find("Enemy"));
        Assert.Contains("you would cry too", log.ToString());
    }

    [Fact]
    public void TurretShootsThePlayerOnce()
    {
        Play("0.02");
        // Leaving before the shot cancels it, and Feet does not trigger the turret.
        Run("enter Player(Clone) Turret", "leave Player(Clone) Turret", "enter Feet Turret", "wait 0.2");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        // The shot comes between 0.10 s and 0.12 s after the player enters.
        Run("enter Player(Clone) Turret", "wait 0.1");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Run("wait 0.02");
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        Run("wait 0.1");
        Assert.Equal(-4, Get<Rigidbody2D>("Bullet(Clone)").velocity.x);
        // The bullet passes through the enemy, and hitting the player removes it and takes 25 (125
        // → 100).
        Run("enter Bullet(Clone) Enemy");
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        Run("enter Bullet(Clone) Player(Clone)");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
        Assert.Equal(100, Player().GetComponent<Health>().HealthPoints);
        // Two entries 1 s apart give two bullets, fired about 0.1 s after each entry; the first is
        // gone by 10.12 s and the second by 11.12 s, which fits each bullet lasting about 10 s.
        Run("leave Player(Clone) Turret", "enter Player(Clone) Turret", "wait 1", "leave Player(Clone) Turret", "enter Player(Clone) Turret", "wait 9.1");
        Assert.Equal(2, Object.FindObjectsOfType<Projectile>().Length);
        Run("wait 0.02");
        Assert.Single(Object.FindObjectsOfType<Projectile>());
        Run("wait 1");
        Assert.Empty(Object.FindObjectsOfType<Projectile>());
    }

    [Fact]
    public void HeartHealsOnlyThePlayer()
    {
        Play("0.02");
        Health health = Player().GetComponent<Health>();
        // From 110, the heart brings the player to 125, and the enemy touching it does nothing.
        health.HealthPoints = 110;
        Run("touch Enemy Heart");
        Assert.Equal(110, health.HealthPoints);
        Run("touch Player(Clone) Heart");
        Assert.Equal(125, health.HealthPoints);
        Assert.Null(GameObject.Find("Heart"));
    }

    [Fact]
    public void DoorLeadsToTheBossLevel()
    {
        Play("3");
        AudioSource music = Get<AudioSource>("Door");
        Assert.Equal("GameMusic", music.clip.name);
        // The door ignores the enemy.
        Run("touch Enemy Door");
        Assert.False(Get<Canvas>("LevelCanvas").enabled);
        // The player is moved to (100, 0, 0), the boss level banner is shown, and control is off
        // for 3 s.
        Run("touch Player(Clone) Door");
        Assert.Equal(new Vector3(100, 0, 0), Player().transform.position);
        Assert.True(Get<Canvas>("LevelCanvas").enabled);
        Assert.Equal("World 1 BOSS", Get<TMP_Text>("LevelText").text);
        Assert.Equal("Lives: 3", Get<TMP_Text>("LevelLives").text);
        Assert.False(Player().GetComponent<test>().enabled);
        // The music changes to the boss track only when the banner closes at 3.00 s.
        Run("wait 2.98");
        Assert.Equal("GameMusic", music.clip.name);
        Run("wait 0.02");
        Assert.False(Get<Canvas>("LevelCanvas").enabled);
        Assert.True(Player().GetComponent<test>().enabled);
        Assert.Equal("BossMusic", music.clip.name);
        Assert.True(music.isPlaying);
        // Respawn now uses the boss level's start at (100, 0, 0).
        Player().GetComponent<Health>().HealthPoints = 0;
        Run("wait 0.02");
        Assert.Equal(new Vector3(100, 0, 0), Player().transform.position);
    }

    [Fact]
    public void BossWalksThrowsAndHasTwoStages()
    {
        Play("6.04");
        BossControl boss = Get<BossControl>("Boss");
        Assert.Equal(125, Get<Slider>("Boss1Bar").value);
        Assert.Equal(110, boss.transform.position.x);
        // The player is 6 units to the left, and the boss walks about 1 unit per second toward
        // them.
        Player().transform.position = new Vector3(104, 0, 0);
        Run("wait 1");
        Assert.InRange(boss.transform.position.x, 108.9f, 109.1f);
        StringWriter log = Log();
        // At 2 units away the boss throws, and the rock moves left, toward the player.
        Player().transform.position = new Vector3(108, 0, 0);
        Run("wait 0.02");
        Assert.Contains("THROWING", log.ToString());
        Run("wait 0.02");
        Assert.True(Get<Rigidbody2D>("Rock(Clone)").velocity.x < 0);
        // A second rock appears 1.50 s after the first, not at 1.48 s.
        Run("wait 1.48");
        Assert.Single(Object.FindObjectsOfType<ThrowBoulder>());
        Run("wait 0.02");
        Assert.Equal(2, Object.FindObjectsOfType<ThrowBoulder>().Length);
        // A rock hit takes 1 point.
        Run("enter Rock(Clone) Player(Clone)");
        Assert.Equal(124, Player().GetComponent<Health>().HealthPoints);
        // Damage of 125 ends stage one and brings up the Boss2 bar at 125, and the next 125
        // removes stage two.
        boss.HurtTheBoss(125);
        Run("wait 0.06");
        Assert.Null(GameObject.Find("Boss1(Clone)"));
        Assert.Equal(125, Get<Slider>("Boss2Bar").value);
        boss.HurtTheBoss(125);
        Run("wait 1");
        Assert.Null(GameObject.Find("Boss2(Clone)"));
        Assert.Null(GameObject.Find("Boss1(Clone)"));
    }

    [Fact]
    public void BucketsHurtTheBossAndComeBack()
    {
        Play("0.04");
        // Buckets are spawned as children of Spawner.
        Assert.Equal("Spawner", GameObject.Find("Bucket(Clone)").transform.parent.gameObject.name);
        BossControl boss = Get<BossControl>("Boss");
        Run("touch Bucket(Clone) Wall");
        Assert.NotNull(GameObject.Find("Bucket(Clone)"));
        // Hitting the boss removes the bucket and leaves the bossHealth field at -15.
        Run("touch Bucket(Clone) Boss");
        Assert.Equal(-15, boss.bossHealth);
        Assert.Null(GameObject.Find("Bucket(Clone)"));
        // A new bucket appears 5.00 s after the last one is removed, not at 4.98 s; landing on the
        // Floor also removes it and starts another 5 s wait.
        Run("wait 4.98");
        Assert.Null(GameObject.Find("Bucket(Clone)"));
        Run("wait 0.02", "touch Bucket(Clone) Floor");
        Assert.Null(GameObject.Find("Bucket(Clone)"));
        Run("wait 5");
        Assert.NotNull(GameObject.Find("Bucket(Clone)"));
    }

    [Fact]
    public void WallRemovesBouldersOnly()
    {
        Play("0.02");
        // A rock is made from the boss's own prefab, so the wall sees the same object the boss
        // throws.
        Object.Instantiate(Get<BossControl>("Boss").rockPrefab, new Vector3(0, 0, 0), Quaternion.identity);
        Run("enter Player(Clone) Wall", "enter Rock(Clone) Wall");
        Assert.NotNull(Player());
        Assert.Null(GameObject.Find("Rock(Clone)"));
    }

    [Fact]
    public void CrateGoesOnAnyTouch()
    {
        Play("0.02");
        // Any object entering the crate's trigger, here the enemy, removes it.
        Run("enter Enemy Crate");
        Assert.Null(GameObject.Find("Crate"));
    }
}
