/*
 * Drives the play screen through a GameDriver, from the title's Start Game onward. After each
 * press it reads GamePlay's public state to check scoring, fuses, misses, level changes, the
 * last-chance round, pausing, quitting and the end of the trial. Each test builds its own driver,
 * which resets QuitGame, sets Medium difficulty, turns trial mode on and deletes the high score
 * file, so no result carries over. PlayRound answers a round by waiting for a chipmunk and then
 * pressing its button, another button, or nothing.
 */
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static ChipmunkChristmas.Tests.GameDriver;
using State = ChipmunkChristmas.GamePlay.GameState;

namespace ChipmunkChristmas.Tests
{
    /// <summary>
    /// The play screen, from the title's Start Game on, played with the pad.
    /// </summary>
    public class GamePlayTests
    {
        [Fact]
        public void HitScoresWrongButtonBlowsAFuseAndLettingGoIsAMiss()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                driver.PlayRound(Round.Hit);
                // On Medium a hit is worth ChipMunk.PointValue, and the check at the end puts that
                // at 10.
                Assert.Equal(ChipMunk.PointValue, driver.Play.Score);
                Assert.Equal(0, driver.Play.MissedChipmonks);

                // A button that matches neither assignment blows one fuse but does not count as a
                // missed chipmunk.
                driver.PlayRound(Round.Wrong);
                Assert.Equal(1, driver.Play.FusesBlownTotal);
                Assert.Equal(0, driver.Play.MissedChipmonks);

                driver.PlayRound(Round.Miss);
                Assert.Equal(1, driver.Play.MissedChipmonks);
                // Neither the wrong press nor the miss took points away, so the score is still
                // that of the one hit.
                Assert.Equal(10, driver.Play.Score);
            }
        }

        [Fact]
        public void WinningALevelLoadsTheNext()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Hitting every light ends level one as Won: 12 lights at 10 points each make the
                // 120.
                while (driver.Play.CurrentState == State.Playing)
                    driver.PlayRound(Round.Hit);
                Assert.Equal(State.Won, driver.Play.CurrentState);
                Assert.Equal(120, driver.Play.TotalScore);

                driver.Press(Button.Start);
                Assert.Equal(State.Loading, driver.Play.CurrentState);
                Assert.Equal(2, driver.Play.CurrentLevel);
                Assert.Equal("That was easy....", driver.Play.GetLevelDesciption());

                driver.Press(Button.A);
                Assert.Equal(State.Playing, driver.Play.CurrentState);
                Assert.Equal(15, driver.Level.LightsPerRound);
                // Level 2 keeps 90% of level one's 2.8 seconds per light: 2.8 / 100 × 90 = 2.52,
                // compared to ten decimals.
                Assert.Equal(2.8 / 100 * 90, driver.Level.seconds, 10);
            }
        }

        [Fact]
        public void LosingRatesTheLevelSavesTheScoreAndReturnsToTitle()
        {
            using (GameDriver driver = new GameDriver())
            {
                // Only the full game writes the table, so trial mode is switched off before play.
                Guide.SimulateTrialMode = false;
                driver.StartPlaying();
                driver.PlayRound(Round.Hit);
                while (driver.Play.CurrentState == State.Playing)
                    driver.PlayRound(Round.Miss);
                // One more frame lets the screen act on the loss, rate it and save the score.
                driver.Step();
                Assert.Equal(State.Lost, driver.Play.CurrentState);
                // A score of 10 on level 1 gets the lowest rating. It takes row 0 of the fresh
                // table under Guest, because nobody is signed in.
                Assert.Equal("Your rating is:   Blind Baby ChipMunk", driver.Play.GetLoserLevel());
                Assert.Equal("Guest", ChipmunkGame.data.PlayerName[0]);
                Assert.Equal(10, ChipmunkGame.data.Score[0]);
                Assert.Equal(1, ChipmunkGame.data.Level[0]);

                driver.Press(Button.Y);
                Assert.Same(driver.Game.TitleScreen, driver.Game.CurrentScreen);
                // Leaving for the title resets the play screen, so its score is back to 0.
                Assert.Equal(0, driver.Play.Score);
            }
        }

        [Fact]
        public void RunnerScoresWhenHitAndNotAfterItEscaped()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Runners are forced on, and the light is set to the middle of the round, where
                // the test expects a runner to be out. Space hits it.
                driver.Level.AllowSuperChipmunk = true;
                driver.Play.CurrentLight = driver.Level.LightsPerRound / 2;
                driver.Key(Space);
                Assert.Equal(SuperChipMunk.SuperChipmunkValue, driver.Play.Score);

                // The next runner leaves the screen: a miss, and a press after that scores nothing.
                driver.Play.ResetSuperChipMunks();
                ((SuperChipMunk)Private(driver.Play, "SuperChipMunk")).Position.X = 1276;
                // The runner starts 4 pixels from the 1280-pixel right edge. It is stepped 0.02
                // seconds at a time until it escapes, which counts as one miss.
                driver.StepUntil(() => driver.Play.MissedChipmonks == 1, 0.02);
                driver.Key(Space);
                Assert.Equal(SuperChipMunk.SuperChipmunkValue, driver.Play.Score);
            }
        }

        [Fact]
        public void LastChanceRightBallResumesAndWrongBallLoses()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Four wrong presses blow four fuses, and the extra frame lets the screen switch
                // to the last chance.
                for (int fuse = 0; fuse < 4; fuse++)
                    driver.PlayRound(Round.Wrong);
                driver.Step();
                Assert.Equal(State.LastChance, driver.Play.CurrentState);

                // The first pass answers right and returns to play; the second answers wrong and
                // loses.
                foreach (bool right in new[] { true, false })
                {
                    driver.Press(Button.A);
                    Assert.True(driver.Play.LastChanceRoundActivated);
                    // Each round the chipmunk sets out again from the left.
                    Assert.True(driver.Play.LastChanceChipmunk.Position.X < 190);
                    driver.StepUntil(() => driver.Play.LastChanceMessage != "", 0.03);
                    // A is wrong unless it is the winning button, in which case X is used, so the
                    // choice never matches.
                    string wrong = driver.Play.WinningButton == "A" ? "X" : "A";
                    driver.Press(System.Enum.Parse<Button>(right ? driver.Play.WinningButton : wrong));
                    if (right)
                    {
                        Assert.Equal(State.Playing, driver.Play.CurrentState);
                        Assert.Equal(0, driver.Play.FusesBlownTotal);
                        // Four fuses again send play straight back to the last chance.
                        driver.Play.FusesBlownTotal = 4;
                        driver.Step();
                        Assert.Equal(State.LastChance, driver.Play.CurrentState);
                    }
                }
                Assert.Equal(State.Lost, driver.Play.CurrentState);
            }
        }

        [Fact]
        public void PauseResumesOnAAndYLeavesForTheTitleAtLevelOne()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Level 3 is set so that the return to the title can be seen resetting to level 1
                // with its 12 lights.
                driver.Play.CurrentLevel = 3;
                driver.Press(Button.Start);
                Assert.Equal(State.Paused, driver.Play.CurrentState);
                driver.Press(Button.A);
                Assert.Equal(State.Playing, driver.Play.CurrentState);

                driver.Press(Button.Start);
                driver.Press(Button.Y);
                Assert.Same(driver.Game.TitleScreen, driver.Game.CurrentScreen);
                Assert.Equal(1, driver.Play.CurrentLevel);
                Assert.Equal(12, driver.Level.LightsPerRound);
            }
        }

        [Fact]
        public void BackInPlayAsksThenQuits()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // The Delete key opens the quit question, and A answers no.
                driver.Key(Delete);
                Assert.Equal(State.QuitGame, driver.Play.CurrentState);
                driver.Press(Button.A);
                Assert.Equal(State.Playing, driver.Play.CurrentState);

                driver.Press(Button.Back);
                // Back only asks. B confirms and sets the static flag that exits the game on its
                // next Update.
                Assert.False(ChipmunkGame.QuitGame);
                driver.Press(Button.B);
                Assert.True(ChipmunkGame.QuitGame);
            }
        }

        [Fact]
        public void TrialEndsOnReachingLevelSix()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Start on a won level 5 loads level 6. With trial mode on, A and one more frame
                // leave the screen at TrialGame instead of play.
                driver.Play.CurrentLevel = 5;
                driver.Play.CurrentState = State.Won;
                driver.Press(Button.Start);
                driver.Press(Button.A);
                driver.Step();
                Assert.Equal(6, driver.Play.CurrentLevel);
                Assert.Equal(State.TrialGame, driver.Play.CurrentState);

                driver.Press(Button.Y);
                Assert.Same(driver.Game.TitleScreen, driver.Game.CurrentScreen);
                Assert.Equal(1, driver.Play.CurrentLevel);
            }
        }
    }
}
