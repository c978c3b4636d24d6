/*
 * Drives the game through scripted commands and checks how a run ends: which collisions end it,
 * what the game-over screen shows, how the high score is kept, and that a restart resets the run.
 */
using UnityEngine;
using Xunit;

public class RunEndTests : Play
{
    [Fact]
    public void Only_the_first_crash_into_a_barrier_or_car_ends_the_run_with_a_sound()
    {
        Run("click btnPlay", "steer 6.25");
        // A bare collider placed on the car must not end the run, unlike steering to 13 below.
        GameObject cone = new GameObject("cone");
        cone.AddComponent<BoxCollider>().size = new Vector3(1, 1, 1);
        cone.transform.position = Car.position;
        Run("wait 0");
        Assert.False(GameController.isGameOver);

        Run("steer 13");
        Assert.True(GameController.isGameOver);
        // Moving the car across after game over checks that a second crash plays no further sound.
        Car.position = new Vector3(-13, 0, Car.position.z);
        Run("wait 0");
        Assert.Equal(1, Count("sound: highCrash") + Count("sound: lowCrash"));
    }

    [Fact]
    public void Game_over_hides_the_controls_stops_the_car_and_shows_one_ad()
    {
        Run("click btnPlay", "steer 6.25");
        Place(600);
        Run("wait 0", "steer 13", "steer 3");
        Assert.Equal(1, Count("the controls are hidden"));
        Assert.Equal(13, Car.position.x);
        // The z position is kept to show the car stays put during the two one-second waits after
        // the crash.
        float z = Car.position.z;
        Run("wait 1", "wait 1");
        Assert.Equal(z, Car.position.z);
        Assert.Null(Label("txtScore"));
        Assert.Equal("Please, Drive Safely...", Label("txtGoText"));
        Assert.Equal("Distance: 1 KM", Label("txtGoScore"));
        Assert.Equal("Highscore: 1 KM", Label("txtHighscore"));
        Assert.Equal(1, Count("ad: interstitial"));
    }

    [Fact]
    public void High_score_stores_a_first_zero_then_only_a_better_run()
    {
        Run("click btnPlay", "steer 13");
        Assert.Equal("Highscore: 0 KM", Label("txtHighscore"));

        Run("click btnRestart", "steer 6.25");
        Place(1480);
        Run("wait 0", "wait 0", "steer 13");
        Assert.Equal("Highscore: 2 KM", Label("txtHighscore"));

        Run("click btnRestart", "steer 13");
        Assert.Equal("Distance: 0 KM", Label("txtGoScore"));
        Assert.Equal("Highscore: 2 KM", Label("txtHighscore"));
    }

    [Fact]
    public void Restart_loads_a_fresh_game_and_the_old_countdown_stops()
    {
        Run("click btnPlay", "steer 6.25");
        WaitForMessage();
        Run("steer 13", "click btnRestart");
        Assert.Equal(2, Count("scene: Game"));
        Assert.Null(Label("txtGoText"));
        Assert.Equal("0 KM", Label("txtScore"));

        // If the countdown started before the restart were still running, 4.9 seconds would change
        // answerTime or end the run.
        Run("steer 6.25", "wait 4.9");
        Assert.False(GameController.isGameOver);
        Assert.Equal(10, MobilePhone.answerTime);
        Assert.Equal(string.Empty, Label("txtAnswerTime"));
    }
}
