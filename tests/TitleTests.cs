/*
 * Drives the controller-detect screen and the title menu through a GameDriver. It checks the
 * title's private TitleState and menu position, the static settings the menu writes, and, for the
 * high score page, pixels read back from the drawn frame. Start on the pad or Enter on the
 * keyboard leaves controller detect. On the title, the highlight starts on Start Game at position
 * 1 and the D-pad moves it. Trial mode starts on for each driver, and the guide opens no window,
 * so the buy screen stays put and the high score list appears only once trial mode is off.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;
using static ChipmunkChristmas.Tests.GameDriver;

namespace ChipmunkChristmas.Tests
{
    /// <summary>
    /// The controller-detect screen and the title menu, driven with the pad and keys.
    /// </summary>
    public class TitleTests
    {
        /// <summary>
        /// TitleState is private, so it is read by reflection and compared by its enum name.
        /// </summary>
        static string TitleState(GameDriver driver)
        {
            return Private(driver.Game.TitleScreen, "TitleState").ToString();
        }

        [Fact]
        public void StartOnControllerDetectOpensTheTitle()
        {
            using (GameDriver driver = new GameDriver())
            {
                Assert.Same(driver.Game.ControllerDetectScreen, driver.Game.CurrentScreen);
                driver.Key(Enter);
                Assert.Same(driver.Game.TitleScreen, driver.Game.CurrentScreen);
                // No profile is signed in on any pad, so the player keeps the name Guest.
                Assert.Equal("Guest", ScreenType.PlayerSignedInName);
            }
        }

        [Fact]
        public void BackOnControllerDetectQuits()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Back);
                Assert.True(ChipmunkGame.QuitGame);
            }
        }

        [Fact]
        public void MenuMovesTheHighlightAndOpensEachEntry()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                driver.Press(Button.DPadDown);
                // Down from position 1 moves to 2, and up returns to 1.
                Assert.Equal(2, Private(driver.Game.TitleScreen, "CurrentMenuPosition"));
                driver.Press(Button.DPadUp);
                Assert.Equal(1, Private(driver.Game.TitleScreen, "CurrentMenuPosition"));

                string[] entries = { "Difficulty", "Options", "HighScores" };
                // Each entry is reached by pressing down entry+1 times, giving positions 2, 3 and
                // 4. That lands right only if B brings the highlight back to position 1 each time.
                for (int entry = 0; entry < entries.Length; entry++)
                {
                    for (int down = 0; down <= entry; down++)
                        driver.Press(Button.DPadDown);
                    driver.Press(Button.A);
                    Assert.Equal(entries[entry], TitleState(driver));
                    driver.Press(Button.B);
                    Assert.Equal("TitleHome", TitleState(driver));
                }

                // Position 1 is Start Game, which hands control to the play screen.
                driver.Press(Button.A);
                Assert.Same(driver.Game.GamePlayScreen, driver.Game.CurrentScreen);
            }
        }

        [Fact]
        public void HardIsChosenAndPlayedWithHardsRules()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                driver.Press(Button.DPadDown);
                driver.Press(Button.A);
                // Right moves the difficulty from Medium, which the driver sets, to Hard. A keeps
                // it and returns to the menu.
                driver.Press(Button.DPadRight);
                driver.Press(Button.A);
                Assert.Equal("Hard", Title.DifficultySetting);
                Assert.Equal("TitleHome", TitleState(driver));

                driver.Press(Button.A);
                // One frame into play, the level has been built with Hard's times and its limit of
                // two misses.
                driver.Step();
                Assert.Equal(1.9, driver.Level.seconds);
                Assert.Equal(1.6, driver.Level.timealive);
                Assert.Equal(2, driver.Level.AllowableMissedTotal);
                driver.PlayRound(Round.Hit);
                // A hit on Hard is worth 15, against 10 on Medium.
                Assert.Equal(15, driver.Play.Score);
            }
        }

        [Fact]
        public void OptionsSwitchMusicAndEffectsAndSetTheirVolumes()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                driver.Press(Button.DPadDown);
                driver.Press(Button.DPadDown);
                driver.Press(Button.A);
                Assert.Equal("Options", TitleState(driver));

                // On the first row, Right switches music off and Left switches it back on.
                driver.Press(Button.DPadRight);
                Assert.False(ScreenType.GameMusicOn);
                driver.Press(Button.DPadLeft);
                Assert.True(ScreenType.GameMusicOn);

                driver.Press(Button.DPadDown);
                // Volume moves 0.3 per press: right takes 0.7 to 1.0, then two lefts give 0.7 and
                // 0.4.
                driver.Press(Button.DPadRight);
                Assert.Equal(1.0f, ScreenType.GameMusicVolume);
                driver.Press(Button.DPadLeft);
                driver.Press(Button.DPadLeft);
                Assert.Equal(0.4f, ScreenType.GameMusicVolume);

                driver.Press(Button.DPadDown);
                driver.Press(Button.DPadRight);
                Assert.False(ScreenType.SoundEffectsOn);
                driver.Press(Button.DPadLeft);
                Assert.True(ScreenType.SoundEffectsOn);

                driver.Press(Button.DPadDown);
                // Effects volume works the same way: left takes 0.7 to 0.4, then two rights give
                // 0.7 and 1.0.
                driver.Press(Button.DPadLeft);
                Assert.Equal(0.4f, ScreenType.SoundEffectVolume);
                driver.Press(Button.DPadRight);
                driver.Press(Button.DPadRight);
                Assert.Equal(1.0f, ScreenType.SoundEffectVolume);
            }
        }

        [Fact]
        public void HighScoresAreListedOnlyInTheFullGame()
        {
            // The first name of the table would be drawn here, over the overlay's colour.
            Rectangle firstName = new Rectangle(440, 262, 120, 28);
            // This is the overlay's background colour; any other colour inside the area means text
            // was drawn.
            Color overlay = new Color(200, 200, 220);
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                for (int down = 0; down < 3; down++)
                    driver.Press(Button.DPadDown);
                driver.Press(Button.A);
                Assert.Equal("HighScores", TitleState(driver));
                // In trial mode the page lists no table, so the area holds only the overlay
                // colour.
                Assert.False(driver.Drawn(firstName, overlay));

                driver.Press(Button.B);
                Guide.SimulateTrialMode = false;
                // Trial mode is switched off and a table with a known top row is saved, so the
                // page has something to list when it opens again.
                ChipmunkGame.LoadHighScores();
                ChipmunkGame.data.PlayerName[0] = "Rudolph";
                ChipmunkGame.data.Score[0] = 250;
                ChipmunkGame.data.Level[0] = 4;
                ChipmunkGame.SaveHighScores();
                for (int down = 0; down < 3; down++)
                    driver.Press(Button.DPadDown);
                driver.Press(Button.A);
                // Opening the page copies the saved table into the title's name, score and level
                // arrays.
                Assert.Equal(new[] { "Rudolph", "Chipmunk", "Chipmunk", "Chipmunk", "Chipmunk" }, driver.Game.TitleScreen.nameValue);
                Assert.Equal(new[] { 250, 0, 0, 0, 0 }, driver.Game.TitleScreen.scoreValue);
                Assert.Equal(new[] { 4, 0, 0, 0, 0 }, driver.Game.TitleScreen.levelValue);
                Assert.True(driver.Drawn(firstName, overlay));
            }
        }

        [Fact]
        public void BuyScreenOpensInTrialAndNothingBuysTheGame()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                // X opens the buy screen. A second X leaves it open and buys nothing, because the
                // guide shows no marketplace, so trial mode stays on.
                driver.Press(Button.X);
                Assert.Equal("BuyFullGame", TitleState(driver));
                driver.Press(Button.X);
                Assert.Equal("BuyFullGame", TitleState(driver));
                Assert.True(Guide.IsTrialMode);
                driver.Press(Button.B);
                Assert.Equal("TitleHome", TitleState(driver));
            }
        }

        [Fact]
        public void ExitAsksFirstThenQuits()
        {
            using (GameDriver driver = new GameDriver())
            {
                driver.Press(Button.Start);
                // B on the menu asks before quitting; A answers no and leaves the flag off.
                driver.Press(Button.B);
                Assert.Equal("ExitGame", TitleState(driver));
                driver.Press(Button.A);
                Assert.Equal("TitleHome", TitleState(driver));
                Assert.False(ChipmunkGame.QuitGame);
                // B opens the question again, and a second B answers yes and sets QuitGame.
                driver.Press(Button.B);
                driver.Press(Button.B);
                Assert.True(ChipmunkGame.QuitGame);
            }
        }
    }
}
