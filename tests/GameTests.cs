/*
 * Drives the game through the console host and checks the printed scene lines. xUnit makes a new
 * instance per test, so the constructor gives each test a fresh start with its own prefs file. Run
 * redirects Console output and clears it before each command, so only the last command's printout
 * is returned. Line then picks one object's line from that printout.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine is static, so these run one at a time.
public class GameTests
{
    /// <summary>
    /// A new temporary path per test keeps saved prefs from carrying between tests.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public GameTests()
    {
        Host.Start(prefs);
    }

    // Runs the commands and returns what the last one printed.
    static string Run(params string[] commands)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var command in commands)
        {
            output.GetStringBuilder().Clear();
            Host.Run(command);
        }
        return output.ToString();
    }

    static string[] GotoAndTap(int taps) => new[] { "click Goto" }.Concat(Enumerable.Repeat("tap", taps)).ToArray();

    /// <summary>
    /// The space after the name keeps "Point1" from matching "Point10". Line gives null when the
    /// object is absent or inactive, since only active objects are printed.
    /// </summary>
    static string Line(string output, string name) => output.Split('\n').FirstOrDefault(line => line.StartsWith(name + " "));

    [Fact]
    public void Home_shows_its_level_and_Play_loads_level_one()
    {
        Assert.Contains("Level (0.00, 0.00, 0.00) 关卡 0", Run("wait 0"));
        string level = Run("click Goto");
        Assert.StartsWith("scene 1", level);
        Assert.Contains("Level (0.00, 0.00, 0.00) 关卡 1", level);
    }

    [Fact]
    public void A_tap_launches_the_car_and_slides_the_next_one_up()
    {
        // "wait 1" runs 32 frames of 1/32 s.
        string output = Run("click Goto", "tap", "wait 1");
        Assert.DoesNotContain("Car0 (2.00, 0.00, 0.00)", output);
        Assert.Contains("Car1 (2.00, 0.00, 0.00)", output);
    }

    [Fact]
    public void The_tap_after_the_last_car_moves_to_the_next_game_point_and_its_camera()
    {
        Run(GotoAndTap(5));
        // This compares all four quaternion components exactly.
        Assert.Equal(Quaternion.Euler(20f, 0f, 0f), GameObject.Find("Main Camera").transform.rotation);
        string output = Run("wait 2");
        Assert.Null(Line(output, "Point0"));
        Assert.Contains("Point1", output);
        Assert.Contains("Main Camera (0.00, 5.00, 10.00)", output);
    }

    [Fact]
    public void The_tap_after_the_last_game_point_shows_level_complete_two_seconds_later()
    {
        string tapped = Run(GotoAndTap(9));
        Assert.Null(Line(tapped, "Ingame"));
        Assert.Null(Line(tapped, "LevelComplete"));
        string output = Run("wait 2");
        Assert.Contains("LevelComplete", output);
        // Finish stands at z 40, so this counts copies placed there.
        Assert.Equal(3, output.Split('\n').Count(line => line.EndsWith("(Clone) (0.00, 0.00, 40.00)")));
    }

    [Fact]
    public void LevleFail_stops_the_vehicle_and_shows_the_fail_screen()
    {
        string failed = Run("click Goto", "click LevleFail");
        string later = Run("wait 1");
        Assert.Equal(Line(failed, "Vehicle"), Line(later, "Vehicle"));
        Assert.Contains("LevelFail", later);
        Assert.Null(Line(later, "Ingame"));
    }

    [Fact]
    public void ReplayButton_reloads_the_scene_and_keeps_one_Ads()
    {
        var kept = AdmobInterface.instance;
        string output = Run("click Goto", "tap", "click ReplayButton");
        Assert.Same(kept, AdmobInterface.instance);
        Assert.Equal("scene 1", Line(output, "scene"));
        Assert.Contains("Car0 (2.00, 0.00, 0.00)", output);
        Assert.Single(output.Split('\n'), line => line.StartsWith("Ads "));
    }

    [Fact]
    public void The_vehicle_collects_the_coin_for_score()
    {
        // "wait 2" runs 64 frames, and the vehicle reaches the coin after 24 of them.
        string output = Run("click Goto", "wait 2");
        Assert.Contains("Score (0.00, 0.00, 0.00) 20", output);
        Assert.Null(Line(output, "Coin"));
        Assert.Contains("DollarTxt(Clone) (-4.00, 3.00, 2.50) alpha 0.00", output);
    }

    [Fact]
    public void The_animals_walk_to_the_first_stage_on_a_tap_but_not_over_the_UI_and_stop_after_the_last()
    {
        Assert.Contains("Animal0 (0.00, 0.00, 0.00)", Run("click Goto", "tapui", "wait 2"));
        // Starting again resets the engine but keeps this test's prefs file.
        Host.Start(prefs);
        string output = Run("click Goto", "tap", "wait 2");
        Assert.Contains("Animal0 (0.00, 0.00, 4.00)", output);
        Assert.Contains("Stage0 (0.00, 0.00, 3.60)", output);
        Assert.DoesNotContain("Error", Run("hold 20"));
    }

    [Fact]
    public void ShowInterstitialIE_asks_Example_for_an_ad()
    {
        Assert.Contains("Example: full-screen ad 1 requested", Run("click ShowInterstitialIE"));
    }

    [Fact]
    public void NextButton_loads_the_next_scene_and_Play_loads_it_after_a_restart()
    {
        Assert.Equal("scene 1", Line(Run("click Goto"), "scene"));
        Assert.Equal("scene 2", Line(Run("click NextButton"), "scene"));
        // The restart keeps the prefs file, so Goto's scene is read back from it.
        Host.Start(prefs);
        Assert.Equal("scene 2", Line(Run("click Goto"), "scene"));
    }
}
