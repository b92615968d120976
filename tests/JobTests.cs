/*
 * One test a job of ../shared/jobs.md, in its order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test starts a fresh game through Play, from an empty save or a given one, and drives it
/// with the same text commands a player's session would produce. It then checks the objects,
/// labels, lamps, camera and printed sound and music lines. Later tests lean on earlier ones: the
/// kakuhen and super jackpot cases reuse the seeded draws and the challenge start proved here.
/// Tests share one engine and console, so they run one at a time.
/// </summary>
public class JobTests
{
    [Fact]
    public void StartShowsTheBlinkingTextAndTheBallsWonBefore()
    {
        // One red and one blue ball were left on the field in the save, so starting must put
        // exactly those back.
        Play.Start(new DataControl.Gamedata { red_last = 1, blue_last = 2 });
        Play.Run("button start");
        Assert.Null(GameObject.Find("GameStart"));
        Assert.Equal(1, Play.Count("ball_red(Clone)"));
        Assert.Equal(2, Play.Count("ball_blue(Clone)"));
        Renderer text = GameObject.Find("start_text(Clone)").GetComponent<Renderer>();
        // The first alpha is read after one second and must be low; a second later it must have
        // risen again, which shows a blink rather than a one-way fade.
        Play.Run("wait 1");
        float faded = text.material.color.a;
        Play.Run("wait 1");
        Assert.InRange(faded, 0, 0.5f);
        Assert.True(text.material.color.a > faded);
        // By five seconds after start the blinking text is removed.
        Play.Run("wait 3");
        Assert.Equal(0, Play.Count("start_text(Clone)"));
    }

    [Fact]
    public void ClickDropsACoinAtTheClickedPlace()
    {
        Play.Start();
        // The click costs one of the default 300 coins.
        Play.Run("button start", "click 400 100");
        Assert.Equal("Coin : 299", Play.Text("CoinDisp"));
        // A click at 400 lands at x 0.55; clicks at the screen's edges are clamped to ±0.6 (see
        // RuleTests).
        Assert.Equal(0.55f, Play.Position("coin 1(Clone)").x, 2);
    }

    [Fact]
    public void CoinsComeBackOneEvery180Seconds()
    {
        // With next_time 1.5, the timer shows 0:01, so seconds are cut, not rounded. When it runs
        // out one coin returns and the countdown restarts at 180 s, shown as 2:59.
        Play.Start(new DataControl.Gamedata { coin = 298, next_time = 1.5f, last_time = Play.Now });
        Assert.Equal("   (0:01)", Play.Text("TimeDisp"));
        Play.Run("wait 1.5");
        Assert.Equal("Coin : 299", Play.Text("CoinDisp"));
        Assert.Equal("   (2:59)", Play.Text("TimeDisp"));
        // Reaching 300 stops the countdown, so the timer shows dashes instead of a time.
        Play.Run("wait 180");
        Assert.Equal("Coin : 300", Play.Text("CoinDisp"));
        Assert.Equal("   (--:--)", Play.Text("TimeDisp"));
    }

    [Fact]
    public void CatchTrayTakesBallsAndCoins()
    {
        Play.Start(new DataControl.Gamedata { red_last = 1 });
        // The ball on the field leaves the scene, is added to the saved red count and lights the
        // first red lamp.
        Play.Run("button start", "enter ballcatch ball_red(Clone)");
        Assert.Equal(0, Play.Count("ball_red(Clone)"));
        Assert.Equal(1, Play.Data.ball_red);
        Assert.True(Play.Lit("RedBall-disp-1"));
        Assert.Contains("sound: ball_catch", Play.Output);
        // The coin spent on the click is given back when that coin falls into the tray.
        Play.Run("click 320 100", "enter ballcatch coin 1(Clone)");
        Assert.Equal("Coin : 300", Play.Text("CoinDisp"));
        Assert.Equal(0, Play.Count("coin 1(Clone)"));
        Assert.Contains("sound: coin_catch", Play.Output);
    }

    [Fact]
    public void SideDropRaisesTheSuperJackpotMeter()
    {
        Play.Start();
        // A fresh meter reads 500.0, so one side drop adds 0.2.
        Play.Run("button start", "click 320 100", "enter OutArea coin 1(Clone)");
        Assert.Equal(0, Play.Count("coin 1(Clone)"));
        Assert.Equal("SuperJackpot : 500.2", Play.Text("SJPDisp"));
    }

    [Fact]
    public void SlotStockLightsUpToFive()
    {
        Play.Start();
        Play.Run("button start", "click 320 100");
        // Seven coins go in but only five stock lamps exist; lamps 1 to 5 must all be lit.
        for (int i = 0; i < 7; i++)
            Play.Run("enter inbox coin 1(Clone)");
        Assert.All(Enumerable.Range(1, 5), i => Assert.True(Play.Lit("slot-" + i)));
    }

    [Fact]
    public void SlotDrawRunsItsPremonitionsAndStopsOnABigHit()
    {
        Play.Start();
        Play.Run("button start");
        // Seed 6 makes the draw a big hit. The draw uses up the single stock at once, so lamp 1 is
        // already off.
        Play.Draw(6);
        Assert.False(Play.Lit("slot-1"));
        // The premonition image must become fully opaque before the hit pays 8 and starts kakuhen.
        Assert.True(Play.Until(() => Play.Alpha("cat-2") >= 1, 5));
        Assert.True(Play.Until(() => Play.Text("PayoutDisp") == "Payout : 8", 20));
        Assert.Contains("sound: slot_hit", Play.Output);
        Assert.Equal(1, Play.Count("kakuhen(Clone)"));
        Assert.True(Play.Until(() => Play.Lit("hit_flash"), 1));
        // Once the hit flash is on, the other premonition image is hidden.
        Assert.Equal(0, Play.Alpha("cat-1"));
        // Symbol reads the lower strip's y in steps of 13: y 39 gives 6 − 3 = 3. A big hit must
        // rest on 1, 3, 5 or 9 on all three reels.
        int symbol = Play.Symbol(1);
        Assert.Contains(symbol, new[] { 1, 3, 5, 9 });
        Assert.Equal(new[] { symbol, symbol }, new[] { Play.Symbol(2), Play.Symbol(3) });
    }

    [Fact]
    public void PayoutDropsCoinsOneByOne()
    {
        Play.Start();
        Play.Run("button start");
        // The payout queue is set directly; within one second all three coins have dropped and the
        // display is back to 0.
        Play.Game.coin_drop_num = 3;
        Play.Run("wait 1");
        Assert.Equal("Payout : 0", Play.Text("PayoutDisp"));
        Assert.Equal(3, Play.Count("coin 1(Clone)"));
    }

    [Fact]
    public void ThreeRedBallsStartTheChallengeAndSlotZeroWins()
    {
        // Two saved red balls plus the one caught make three, which starts the challenge.
        Play.Start(new DataControl.Gamedata { ball_red = 2, red_last = 1 });
        Play.Run("button start", "enter ballcatch ball_red(Clone)");
        Assert.True(Play.Until(() => Play.Count("JP_Red_Ball_1(Clone)") == 1, 15));
        // Starting the challenge spends all three red balls.
        Assert.Equal(0, Play.Data.ball_red);
        Assert.Contains("bgm: jp_bgm", Play.Output);
        Assert.False(Play.Lit("Panel"));
        // The challenge view turns the camera to 90° about y and hides the main panel.
        Assert.Equal(90, Camera.main.transform.eulerAngles.y, 1);
        Assert.True(Play.Alpha("jpc_menu") > 0);
        Assert.Equal(1, Play.Count("red_light(Clone)"));
        Assert.Equal(1, Play.Count("JP_Red_Ball_2(Clone)"));
        Assert.InRange(Play.Angle("challenge_base"), 120, 150);
        // Red wins once any ball sits in slot 0; the second ball's slot does not matter.
        Play.Run("enter HitArea#0 JP_Red_Ball_1(Clone)", "enter HitArea#3 JP_Red_Ball_2(Clone)");
        Assert.Contains("sound: jp_win", Play.Output);
        // Five seconds after a challenge win the super jackpot music starts.
        Play.Run("wait 5");
        Assert.Contains("bgm: sjp_bgm", Play.Output);
    }

    [Fact]
    public void SuperJackpotPocketFourPaysTheMeter()
    {
        // The save brings three red balls, so Challenge starts straight into the red challenge.
        Play.Challenge(new DataControl.Gamedata { ball_red = 3, sjp = 700 });
        Play.Run("enter HitArea#0 JP_Red_Ball_1(Clone)", "enter HitArea#1 JP_Red_Ball_2(Clone)");
        Assert.True(Play.Until(() => Play.Count("sjp_ball(Clone)") == 1, 15));
        float wheel = Play.Angle("sjp_base");
        Play.Run("wait 1");
        // The pocket wheel keeps turning while the ball is on it.
        Assert.NotEqual(wheel, Play.Angle("sjp_base"));
        // Pocket 3 pays the whole meter, 700, and sets the meter back to 500.0.
        Play.Run("enter sjp_hit#3 sjp_ball(Clone)");
        Assert.Equal("Payout : 700", Play.Text("PayoutDisp"));
        Assert.Equal("SuperJackpot : 500.0", Play.Text("SJPDisp"));
        Assert.Contains("bgm: sjp_hit_bgm", Play.Output);
        // After 15 s the jackpot sound has played three times and the camera, panel and field are
        // back to normal play, with coins paid out.
        Play.Run("wait 15");
        Assert.Equal(3, Play.Lines("sound: sjp_jackpot"));
        // The angles are compared as text so that tiny float differences do not fail the test.
        Assert.Equal(new Vector3(30, 0, 0).ToString(), Camera.main.transform.eulerAngles.ToString());
        Assert.True(Play.Lit("Panel"));
        Assert.Equal(0, Play.Count("sjp_ball(Clone)"));
        Assert.True(Play.Count("coin 1(Clone)") > 0);
    }

    [Fact]
    public void SoundSwitchMutesAndIsKeptInTheSave()
    {
        Play.Start();
        // After a toggle the label has a trailing space; after loading it has none. Both forms are
        // pinned here.
        Play.Run("button sound");
        Assert.Equal("Sound:Off ", Play.Text("soundtext"));
        Assert.Equal(0, AudioListener.volume);
        // Pausing writes the save, so the next Program.Start reads the muted setting back.
        Play.Run("pause");
        Program.Start();
        Assert.Equal("Sound:Off", Play.Text("soundtext"));
        Assert.Equal(0, AudioListener.volume);
        Play.Run("button sound");
        Assert.Equal("Sound:On ", Play.Text("soundtext"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void StoreButtonOpensTheStorePage()
    {
        Play.Start();
        // The store button only prints an open line for the store page address.
        Play.Run("button store");
        Assert.Contains("open: https://play.google.com/store/apps/details?id=", Play.Output);
    }

    [Fact]
    public void WhatOneDataControlSavesTheNextLoads()
    {
        Play.Start();
        Assert.Equal(300, Play.Data.coin);
        Assert.Equal("SuperJackpot : 500.0", Play.Text("SJPDisp"));
        // The spent coin and the raised meter must both survive pause and restart.
        Play.Run("button start", "click 320 100", "enter OutArea coin 1(Clone)", "pause");
        Program.Start();
        Assert.Equal("Coin : 299", Play.Text("CoinDisp"));
        Assert.Equal("SuperJackpot : 500.2", Play.Text("SJPDisp"));
        // Another program's data under MainData is refused before its type is built.
        SaveAndLoad.Save("MainData", new List<int>());
        // Loading must throw as soon as the stored type differs from the one asked for.
        Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SaveAndLoad.Load<DataControl.Gamedata>("MainData"));
    }

    [Fact]
    public void ReturnKeyWritesNumberedScreenshots()
    {
        Play.Start();
        // The old file is deleted first, so its existence proves this run wrote it. The second key
        // press takes the next number.
        File.Delete("screenshot_0.jpg");
        Play.Run("key return", "key return");
        Assert.True(File.Exists("screenshot_0.jpg"));
        Assert.Contains("screenshot: screenshot_1.jpg", Play.Output);
    }

    [Fact]
    public void BackKeyOnAndroidAsksBeforeQuitting()
    {
        Play.Start();
        // Escape asks nothing off Android; on Android, No keeps the engine running and Yes stops
        // it.
        Play.Run("key escape");
        Assert.DoesNotContain("dialog:", Play.Output);
        Play.Run("platform Android", "key escape", "answer No");
        Assert.Contains("dialog: Quit Game? [Yes/No]", Play.Output);
        Assert.True(Engine.running);
        Play.Run("language Japanese", "key escape", "answer Yes");
        // The question follows the language setting.
        Assert.Contains("dialog: 終了しますか？ [Yes/No]", Play.Output);
        Assert.False(Engine.running);
    }

    [Fact]
    public void MainMusicChangesWithinThreeMinutes()
    {
        Play.Start();
        Play.Run("button start", "wait 180");
        // Collects main tune names in the order they were printed. Within three minutes a second
        // tune must start, and it must differ from the first.
        string[] tunes = Regex.Matches(Play.Output, @"bgm: (main_bgm_[123])").Select(m => m.Groups[1].Value).ToArray();
        Assert.True(tunes.Length >= 2);
        Assert.NotEqual(tunes[0], tunes[1]);
    }

    [Fact]
    public void PusherAndMoveBoxGoBackAndForth()
    {
        Play.Start();
        List<float> pusher = new List<float>(), box = new List<float>();
        // For 360 frames, the lowest and highest positions are recorded. The ranges allow for
        // frames that miss the exact turning point.
        for (int i = 0; i < 6 * 60; i++)
        {
            Engine.Frame();
            pusher.Add(Play.Position("pusher").z);
            box.Add(Play.Position("MoveBox").x);
        }
        Assert.InRange(pusher.Min(), -6.02f, -5.9f);
        Assert.InRange(pusher.Max(), -5.1f, -4.98f);
        Assert.InRange(box.Min(), -0.5f, -0.45f);
        Assert.InRange(box.Max(), 0.45f, 0.5f);
    }
}
