/*
 * The rules the jobs rest on: their branches, limits and refusals.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// These tests check the edges of the same jobs. They cover refused and clamped coin clicks, and
/// coins recovered from time away, on start and on an Android resume only. They also cover the
/// meter's step and cap, payout spacing and its wait before a challenge, and the slots each
/// challenge colour needs. The rest deal with jackpot pockets, miss and kakuhen reel stops, and
/// keeping a won ball across a restart. Several tests restart Play a few times in one method, and
/// each restart begins from a fresh console and save.
/// </summary>
public class RuleTests
{
    [Fact]
    public void CoinClickIsRefusedAndClamped()
    {
        // A click before start drops nothing. After start, a click at 640 is clamped to 0.6 and
        // spends the last coin. A later click with no coins drops nothing, because recovery is 100
        // s away.
        Play.Start(new DataControl.Gamedata { coin = 1, next_time = 100, last_time = Play.Now });
        Play.Run("click 320 100");
        Assert.Equal(0, Play.Count("coin 1(Clone)"));
        Play.Run("button start", "click 640 100", "wait 0.5", "click 320 100");
        Assert.Equal(0.6f, Play.Position("coin 1(Clone)").x, 3);
        Assert.Equal(1, Play.Count("coin 1(Clone)"));
        Assert.Equal("Coin : 0", Play.Text("CoinDisp"));

        Play.Start();
        // Clicking 0 clamps to −0.6, and the click straight after it is refused, so only one coin
        // is spent.
        Play.Run("button start", "click 0 100", "click 320 100");
        Assert.Equal(-0.6f, Play.Position("coin 1(Clone)").x, 3);
        Assert.Equal("Coin : 299", Play.Text("CoinDisp"));
        Play.Run("wait 0.3");
        // While a payout is queued, clicks drop nothing.
        Play.Game.coin_drop_num = 10;
        Play.Run("click 320 100");
        Assert.Equal("Coin : 299", Play.Text("CoinDisp"));

        // Holding three red balls, a click spends no coin.
        Play.Start(new DataControl.Gamedata { ball_red = 3 });
        Play.Run("button start", "click 320 100");
        Assert.Equal("Coin : 300", Play.Text("CoinDisp"));
    }

    [Fact]
    public void TimeAwayRecoversCoinsAtStartAndOnAPhoneResume()
    {
        // 10 s finishes the first coin, and 390 s left makes two more at 180 s each: 293. The 30 s
        // left over shows as about 2:30, with room for timing. The Android resume straight after
        // adds nothing.
        Play.Start(new DataControl.Gamedata { coin = 290, next_time = 10, last_time = Play.Now - 400 });
        Assert.Equal("Coin : 293", Play.Text("CoinDisp"));
        Assert.Matches(@"^   \(2:[23]\d\)$", Play.Text("TimeDisp"));
        Play.Run("platform Android", "resume");
        Assert.Equal("Coin : 293", Play.Text("CoinDisp"));

        // At the 300 cap, time away adds nothing.
        Play.Start(new DataControl.Gamedata { coin = 300, last_time = Play.Now - 1000 });
        Assert.Equal("Coin : 300", Play.Text("CoinDisp"));

        Play.Start(new DataControl.Gamedata { coin = 290, next_time = 100, last_time = Play.Now });
        Play.Run("pause");
        // Moving last_time back 400 s imitates time away. Off Android, resuming recovers nothing.
        Play.Data.last_time -= 400;
        Play.Run("resume");
        Assert.Equal("Coin : 290", Play.Text("CoinDisp"));
        Play.Run("platform Android", "pause");
        // On Android, 100 s finish one coin and 180 s make one more, so 400 s gives two. A second
        // resume does not add them again.
        Play.Data.last_time -= 400;
        Play.Run("resume");
        Assert.Equal("Coin : 292", Play.Text("CoinDisp"));
        Play.Run("resume");
        Assert.Equal("Coin : 292", Play.Text("CoinDisp"));
        Assert.Matches(@"^   \(\d:\d\d\)$", Play.Text("TimeDisp"));
    }

    [Fact]
    public void MeterRollsOverEveryFiveAndStopsAt5000()
    {
        // Each drop adds one fifth. From 4998 plus 3 fifths, the next drop shows 4998.8 and the
        // one after rolls over to 4999.0. Five more reach 5000.0, and later drops hold it there.
        Play.Start(new DataControl.Gamedata { sjp = 4998, sjp_sub = 3 });
        Play.Run("button start");
        string[] seen = new string[8];
        for (int i = 0; i < seen.Length; i++)
        {
            Play.Run("click 320 100", "enter OutArea coin 1(Clone)", "wait 0.3");
            seen[i] = Play.Text("SJPDisp");
        }
        Assert.Equal("SuperJackpot : 4998.8", seen[0]);
        Assert.Equal("SuperJackpot : 4999.0", seen[1]);
        Assert.Equal("SuperJackpot : 5000.0", seen[6]);
        Assert.Equal("SuperJackpot : 5000.0", seen[7]);
    }

    [Fact]
    public void PayoutIsSpacedAndTheBallsAreCheckedWhenItEnds()
    {
        Play.Start();
        Play.Run("button start");
        // With 31 coins queued, the first gap is 18–19 frames and the next 12–13. Exactly two main
        // music lines are printed by then.
        Play.Game.coin_drop_num = 31;
        int[] drops = new int[3];
        for (int frame = 0, dropped = 0; dropped < 3; frame++)
        {
            Engine.Frame();
            if (Play.Count("coin 1(Clone)") > dropped) drops[dropped++] = frame;
        }
        Assert.InRange(drops[1] - drops[0], 18, 19);
        Assert.InRange(drops[2] - drops[1], 12, 13);
        Assert.Equal(2, Play.Lines("bgm: main_bgm_"));

        // Catching the third red ball while two coins are still queued does not start the
        // challenge music until the payout reaches 0.
        Play.Start(new DataControl.Gamedata { ball_red = 2, red_last = 1 });
        Play.Run("button start");
        Play.Game.coin_drop_num = 2;
        Play.Run("enter ballcatch ball_red(Clone)");
        Assert.True(Play.Until(() => Play.Text("PayoutDisp") == "Payout : 0", 1));
        Assert.DoesNotContain("bgm: jp_bgm", Play.Output);
        Assert.True(Play.Until(() => Play.Output.Contains("bgm: jp_bgm"), 3));
    }

    [Fact]
    public void RedNeedsSlotZeroAndLeavingASlotTakesItBack()
    {
        Play.Challenge(new DataControl.Gamedata { ball_red = 3 });
        // Leaving slot 0 takes it back, so slots 3 and 5 alone lose. A loss pays 50.
        Play.Run("enter HitArea#0 JP_Red_Ball_1(Clone)", "exit HitArea#0 JP_Red_Ball_1(Clone)",
            "enter HitArea#3 JP_Red_Ball_1(Clone)", "enter HitArea#5 JP_Red_Ball_2(Clone)", "wait 5");
        Assert.DoesNotContain("sound: jp_win", Play.Output);
        Assert.Equal("Payout : 50", Play.Text("PayoutDisp"));
        Play.Run("wait 5");
        Assert.True(Play.Lit("Panel"));
        Assert.Equal(0, Play.Count("JP_Red_Ball_1(Clone)") + Play.Count("red_light(Clone)"));
        // After a loss the camera's y returns to 0; adding 1 modulo 360 lets 359.9 pass as 0.9.
        Assert.Equal(1, (Camera.main.transform.eulerAngles.y + 1) % 360, 1);
    }

    [Fact]
    public void BlueNeedsSlotsZeroAndFour()
    {
        Play.Challenge(new DataControl.Gamedata { ball_blue = 3 });
        // The blue challenge shows two lights.
        Assert.Equal(2, Play.Count("blue_light_1(Clone)") + Play.Count("blue_light_2(Clone)"));
        // Slots 0 to 3 lack slot 4, so blue loses and pays 50.
        for (int i = 0; i < 4; i++)
            Play.Run("enter HitArea#" + i + " JP_Blue_Ball_" + (i + 1) + "(Clone)");
        Play.Run("wait 5");
        Assert.DoesNotContain("sound: jp_win", Play.Output);
        Assert.Equal("Payout : 50", Play.Text("PayoutDisp"));

        Play.Challenge(new DataControl.Gamedata { ball_blue = 3 });
        // Blue wins once slots 0 and 4 are both among the slots entered.
        foreach (int slot in new[] { 0, 4, 6, 7 })
            Play.Run("enter HitArea#" + slot + " JP_Blue_Ball_1(Clone)");
        Assert.Contains("sound: jp_win", Play.Output);
    }

    [Theory]
    [InlineData(0, "Payout : 100")]
    [InlineData(1, "Payout : 200")]
    [InlineData(2, "Payout : 300")]
    public void SlotJackpotLeadsToAPocketThatPays(int pocket, string payout)
    {
        Play.Start(new DataControl.Gamedata { sjp = 700 });
        Play.Run("button start");
        // Seed 12 leads to the super jackpot wheel. Pockets 0 to 2 pay fixed sums and leave the
        // 700 meter untouched.
        Play.Draw(12);
        Assert.True(Play.Until(() => Play.Count("sjp_ball(Clone)") == 1, 40));
        Play.Run("enter sjp_hit#" + pocket + " sjp_ball(Clone)");
        Assert.Equal(payout, Play.Text("PayoutDisp"));
        Assert.Equal("SuperJackpot : 700.0", Play.Text("SJPDisp"));
        Assert.Equal(1, Play.Lines("sound: sjp_pocket"));
    }

    [Fact]
    public void ReelsRestOffThreeAlikeForAMiss()
    {
        Play.Start();
        Play.Run("button start");
        Play.Draw(1);
        // Each reel stops as it comes to its own symbol: no frame takes one down more than a symbol
        // (13) and a frame's turn (2).
        float Y(int r) => Play.Position("reel" + r + "-1").y;
        // fall holds each reel's largest drop in a single frame.
        float[] y = { Y(1), Y(2), Y(3) }, fall = new float[3];
        for (int k = 0; k < 20 * 60; k++)
        {
            Engine.Frame();
            for (int r = 0; r < 3; r++)
            {
                float now = Y(r + 1);
                fall[r] = System.Math.Max(fall[r], y[r] - now);
                y[r] = now;
            }
        }
        Assert.All(fall, f => Assert.InRange(f, 0, 13 + 2));
        // Reels 1 and 2 resting on different symbols makes a miss, with no pay.
        Assert.NotEqual(Play.Symbol(1), Play.Symbol(2));
        Assert.Equal("Payout : 0", Play.Text("PayoutDisp"));
        Assert.DoesNotContain("sound: slot_hit", Play.Output);
    }

    [Fact]
    public void KakuhenDrawsFromItsOwnTableAndEndsOnAReach()
    {
        Play.Start();
        Play.Run("button start");
        // Seed 6 is the big hit that starts kakuhen, as in JobTests. The next draw, with seed 13,
        // comes from kakuhen's own table.
        Play.Draw(6);
        Assert.True(Play.Until(() => Play.Count("kakuhen(Clone)") == 1, 20));
        Play.Run("wait 3");
        Play.Draw(13);
        Assert.True(Play.Until(() => Play.Lit("Panel-light-1"), 5));
        Assert.True(Play.Until(() => Play.Text("PayoutDisp") == "Payout : 8", 20));
        // That draw ends kakuhen on an even symbol matched on all three reels.
        Assert.Equal(0, Play.Count("kakuhen(Clone)"));
        Assert.Equal(0, Play.Symbol(1) % 2);
        Assert.Equal(new[] { Play.Symbol(1), Play.Symbol(1) }, new[] { Play.Symbol(2), Play.Symbol(3) });
    }

    [Fact]
    public void BallWonAtTheSlotIsKeptUntilCaught()
    {
        Play.Start();
        Play.Run("button start");
        // Seed 8 wins a red ball onto the field.
        Play.Draw(8);
        Assert.True(Play.Until(() => Play.Count("ball_red(Clone)") == 1, 20));
        // The ball is saved as still on the field. After restart and start it is back, and
        // catching it moves it from red_last into ball_red.
        Play.Run("pause");
        Program.Start();
        Play.Run("button start");
        Assert.Equal(1, Play.Count("ball_red(Clone)"));
        Play.Run("enter ballcatch ball_red(Clone)");
        Assert.Equal(0, Play.Data.red_last);
        Assert.Equal(1, Play.Data.ball_red);
    }
}
