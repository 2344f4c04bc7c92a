/*
 * Checks the level, round and high score rules, calling Level and ChipmunkGame's static table
 * directly. A GameDriver is used only where the play screen must act: a loss writing to the table,
 * and paired rounds scoring each chipmunk. Level.Init gets the level number and two times, 2.0 and
 * 1.5, and the theory expects seconds and timealive to come out as those times multiplied by the
 * row's factor.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static ChipmunkChristmas.Tests.GameDriver;
using State = ChipmunkChristmas.GamePlay.GameState;

namespace ChipmunkChristmas.Tests
{
    /// <summary>
    /// The rules the jobs rest on: levels, the high score table and the paired chipmunk rounds.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each row gives the level, its lights per round (also the number of rounds), the time
        /// factor, whether runners are allowed, whether chipmunks come in pairs, and the runner
        /// count. Level 5, for example, has 30 lights, 1.6 and 1.2 seconds, runners and pairs, and
        /// one runner.
        /// </summary>
        [Theory]
        [InlineData(2, 15, 0.90, false, false, 1)]
        [InlineData(3, 20, 0.90, true, false, 1)]
        [InlineData(4, 14, 0.95, true, false, 1)]
        [InlineData(5, 30, 0.80, true, true, 1)]
        [InlineData(6, 14, 0.95, true, true, 1)]
        [InlineData(10, 40, 1.00, true, true, 2)]
        [InlineData(12, 13, 0.95, true, true, 2)]
        [InlineData(15, 50, 0.98, true, true, 2)]
        [InlineData(17, 13, 0.98, true, true, 2)]
        [InlineData(20, 14, 0.90, true, true, 2)]
        [InlineData(21, 17, 0.90, true, true, 2)]
        public void LevelScalesTheLastLevelsTimes(int level, int lights, double factor, bool super, bool multi, int supers)
        {
            Level next = new Level();
            next.Init(level, 2.0, 1.5);
            Assert.Equal(lights, next.LightsPerRound);
            Assert.Equal(lights, next.Rounds.Count);
            Assert.Equal(2.0 * factor, next.seconds, 10);
            Assert.Equal(1.5 * factor, next.timealive, 10);
            Assert.Equal(super, next.AllowSuperChipmunk);
            Assert.Equal(multi, next.MultiChipmonks);
            Assert.Equal(supers, next.NumSuperChipmunks);
        }

        [Fact]
        public void LevelOneKeepsItsTimesWithoutAPreviousLevel()
        {
            Level first = new Level();
            first.seconds = 2.8;
            // Level one is given zero times, yet the preset 2.8 seconds stays, so those times are
            // not applied to it.
            first.Init(1, 0, 0);
            Assert.Equal(2.8, first.seconds);
            Assert.Equal(12, first.Rounds.Count);
        }

        [Fact]
        public void RoundsHoldSingleBallsOrTheFivePairs()
        {
            // 2000 lights give room for each round value to appear. Single balls give 0 to 7, and
            // turning pairs on adds five more values.
            Level single = new Level { LightsPerRound = 2000 };
            single.LoadRounds();
            Assert.Equal(Enumerable.Range(0, 8), single.Rounds.Distinct().OrderBy(round => round));

            Level paired = new Level { LightsPerRound = 2000, MultiChipmonks = true };
            paired.LoadRounds();
            Assert.Equal(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 10, 12, 13, 14, 16 }, paired.Rounds.Distinct().OrderBy(round => round));
        }

        [Fact]
        public void HighScoresSaveAndLoadBackAndStartWithADefaultTable()
        {
            ClearHighScores();
            ChipmunkGame.LoadHighScores();
            Assert.Equal(5, ChipmunkGame.data.Count);
            Assert.All(ChipmunkGame.data.PlayerName, name => Assert.False(string.IsNullOrEmpty(name)));
            Assert.All(ChipmunkGame.data.Score, score => Assert.Equal(0, score));

            ChipmunkGame.data.PlayerName[1] = "Dasher";
            ChipmunkGame.data.Score[1] = 90;
            ChipmunkGame.data.Level[1] = 3;
            ChipmunkGame.SaveHighScores();
            // An empty table replaces data, so the checks below can only pass on what was read
            // back from the file.
            ChipmunkGame.data = new HighScoreData(0);
            ChipmunkGame.LoadHighScores();
            Assert.Equal("Dasher", ChipmunkGame.data.PlayerName[1]);
            Assert.Equal(90, ChipmunkGame.data.Score[1]);
            Assert.Equal(3, ChipmunkGame.data.Level[1]);
        }

        [Fact]
        public void LostScoreEntersTheTableInOrder()
        {
            using (GameDriver driver = new GameDriver())
            {
                Guide.SimulateTrialMode = false;
                driver.StartPlaying();
                ChipmunkGame.LoadHighScores();
                // Only the scores are replaced; the names stay Chipmunk from the default table.
                ChipmunkGame.data.Score = new[] { 500, 300, 100, 50, 40 };
                ChipmunkGame.SaveHighScores();

                // A tie goes below the older score; the last row drops off.
                Lose(driver, 300);
                // The new 300 lands below the older 300, and 40 drops off the bottom.
                Assert.Equal(new[] { 500, 300, 300, 100, 50 }, ChipmunkGame.data.Score);
                Assert.Equal("Guest", ChipmunkGame.data.PlayerName[2]);
                Assert.Equal("Chipmunk", ChipmunkGame.data.PlayerName[1]);

                // 600 beats every row, so it goes to the top and pushes 50 off.
                Lose(driver, 600);
                Assert.Equal(new[] { 600, 500, 300, 300, 100 }, ChipmunkGame.data.Score);

                // Too low to place: the table stays as it was.
                Lose(driver, 100);
                Assert.Equal(new[] { 600, 500, 300, 300, 100 }, ChipmunkGame.data.Score);
            }
        }

        /// <summary>
        /// Returns to Playing for a frame first, so each call is a fresh loss from play. The frame
        /// after Lost lets the screen place the score and save the table.
        /// </summary>
        static void Lose(GameDriver driver, int score)
        {
            driver.Play.CurrentState = State.Playing;
            driver.Step();
            driver.Play.Score = score;
            driver.Play.CurrentState = State.Lost;
            driver.Step();
        }

        [Fact]
        public void PairedRoundsScoreEachChipmunkAndMissTheOnesLetGo()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.StartPlaying();
                // Every light of the level is the pair of balls 1 and 2.
                List<int> rounds = driver.Level.Rounds;
                for (int light = 0; light < rounds.Count; light++)
                    rounds[light] = 12;

                // Both chipmunks are hit, 10 points each.
                driver.PlayRound(Round.HitBoth);
                Assert.Equal(20, driver.Play.Score);
                Assert.Equal(0, driver.Play.MissedChipmonks);

                // A button matching neither blows one fuse, and the pair adds just one missed
                // chipmunk.
                driver.PlayRound(Round.Wrong);
                Assert.Equal(1, driver.Play.FusesBlownTotal);
                Assert.Equal(1, driver.Play.MissedChipmonks);

                // Only the first chipmunk is hit: 10 more points, and the one let go is a miss.
                driver.PlayRound(Round.Hit);
                Assert.Equal(30, driver.Play.Score);
                Assert.Equal(2, driver.Play.MissedChipmonks);

                // With nothing pressed, both chipmunks of the pair are missed, taking the count
                // from 2 to 4.
                driver.PlayRound(Round.Miss);
                Assert.Equal(4, driver.Play.MissedChipmonks);
            }
        }
    }
}
