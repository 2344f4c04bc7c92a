/*
 * Runs the in-game screen as a state machine: Update reads keyboard and gamepad once a frame,
 * dispatches to the handler for CurrentState, then keeps those inputs as last frame's, and Draw
 * dispatches the same way. In Playing, Levels[0].Rounds names for each light one of eight
 * chipmunks, or a two-digit pair, and the player must press the key or button matching that ball's
 * colour before time runs out. Hits score, wrong presses blow fuses and unanswered lights count as
 * misses. Too many misses lead to Lost, clearing every light leads to Won then Loading, and more
 * than three fuses lead to a LastChance shell game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace ChipmunkChristmas
{
    /// <summary>
    /// Holds all screen state in fields shared by its update and draw methods. The asset fields are
    /// filled once by LoadContent, and the counters are reset in layers: ResetRoundVariables for
    /// one light, ClearLevelSettings for one level, and ClearGameSettings for a return to level 1.
    /// </summary>
    class GamePlay : ScreenType
    {
        /// <summary>
        /// ContentManager handed in by the constructor; LoadContent pulls every texture, font, song
        /// and sound through it once, and the sprite LoadContent calls in LoadChipMunks and
        /// LoadBalls reuse it.
        /// </summary>
        private ContentManager Content;

        private Texture2D GamePlayBackground;
        private Texture2D ChristmasTree;
        private Texture2D Fuse;
        private Texture2D Winoverlay;
        private Texture2D Loadingoverlay;
        private Texture2D Lostoverlay;
        private Texture2D Pausedoverlay;
        private Texture2D LastChanceoverlay;
        private Texture2D Quitoverlay;
        private Texture2D TrialGameoverlay;

        private SpriteFont hudFont;
        private SpriteFont LostFont;
        private SpriteFont WonFont;
        private SpriteFont LoadingFont;

        private Song GameMusic;

        private SoundEffect ButtonConfirmEffect;
        /// <summary>
        /// Each SoundEffect gets one long-lived instance created in LoadContent; every play site
        /// sets its Volume from SoundEffectVolume just before Play, and keeping the instance lets
        /// the hit sound be stopped on state changes.
        /// </summary>
        private SoundEffectInstance ButtonConfirm;
        private SoundEffect HitChipMunkEffect;
        private SoundEffectInstance HitChipMunk;
        /// <summary>
        /// A second instance of the hit sound, played when the second chipmunk of a pair is hit, so
        /// each chipmunk of a pair has its own instance to play and stop.
        /// </summary>
        private SoundEffectInstance HitChipMunk2;
        private SoundEffect MissedChipMunkEffect;
        private SoundEffectInstance MissedChipMunk;
        private SoundEffect WrongButtonEffect;
        private SoundEffectInstance WrongButton;
        private SoundEffect SuperChipmunkHitEffect;
        private SoundEffectInstance SuperChipmunkHit;

        /// <summary>
        /// Picks both the Update handler and the Draw handler; the handlers change it to move
        /// between screens.
        /// </summary>
        public GameState CurrentState;
        /// <summary>
        /// Written only by the Playing and LastChance updates on each frame they run, so
        /// UpdatePausedGame knows which of those two screens to resume.
        /// </summary>
        public PrevGameState PreviousState;
        /// <summary>
        /// Points earned in the level just won, Score minus PrevLevelScore, computed once per win
        /// in UpdateWonGame.
        /// </summary>
        public int TotalScore;
        /// <summary>
        /// Score as it stood when the previous light ended; each light end compares it with Score
        /// to tell whether anything was hit, then copies Score into it.
        /// </summary>
        public int Oldscore;
        /// <summary>
        /// Seconds from pop-up to hit for every hit of the level, super chipmunk hits included.
        /// ClearLevelSettings sets it to null and the first Playing frame creates it again, so it
        /// is null only while no level is being played.
        /// </summary>
        public List<double> ReactionTimes;
        /// <summary>
        /// Pop-up delay and on-screen time of the level just finished, read from Levels[0] in
        /// UpdateLoadingGame before it is removed and passed into Init for the next level.
        /// </summary>
        public double PrevRoundSeconds;
        public double PrevRoundAlivetime;

        /// <summary>
        /// Current and previous input snapshots. Update copies the current ones into the previous
        /// ones only after the state handler has run, so IsNewKeyPress and the
        /// Pressed-and-previously-Released tests see a press only on its first frame.
        /// </summary>
        private KeyboardState KeyboardState;
        private KeyboardState PrevKeyboardState;
        private GamePadState GamePadState;
        private GamePadState PrevGamePadState;

        /// <summary>
        /// One value per screen; Update and Draw each switch over every member.
        /// </summary>
        public enum GameState
        {
            Playing,
            Paused,
            Loading,
            Won,
            Lost,
            LastChance,
            QuitGame,
            TrialGame
        }
        
        /// <summary>
        /// Mirrors GameState's members, but only Playing and LastChance are ever stored in
        /// PreviousState in this class.
        /// </summary>
        public enum PrevGameState
        {
            Playing,
            Paused,
            Loading,
            Won,
            Lost,
            LastChance,
            QuitGame,
            TrialGame
        }

        /// <summary>
        /// Screen position of the fuse strip drawn over the playfield.
        /// </summary>
        private Vector2 FusePosition = new Vector2(166, 224);
        /// <summary>
        /// Source rectangle into the fuse texture, one 172 by 44 row per fuse count;
        /// UpdatePlayingGame moves Y in steps of 44, so three blown fuses show the row at Y 132.
        /// </summary>
        private Rectangle FuseView = new Rectangle(0, 0, 172, 44);

        /// <summary>
        /// Set to true and not changed in this class, so the Playing update scores through
        /// XboxAssignKeys and AddXboxScore rather than the keyboard path.
        /// </summary>
        bool PlayingOnXbox = true;
        /// <summary>
        /// Set once SaveHighScore has run on the Lost screen and cleared on every Playing frame, so
        /// each lost game is offered to the table once even though the Lost update repeats every
        /// frame.
        /// </summary>
        public bool HighScoreSaved = false;

        public int Score = 0; // <- Main Score
        public int PrevLevelScore = 0;
        /// <summary>
        /// Wrong presses counted for the current light: each new press adds one and a matching hit
        /// takes it back, so a value above zero after scoring means a wrong key. FusesBlown2 is the
        /// counterpart for the second chipmunk of a pair.
        /// </summary>
        public int FusesBlown = 0;
        public int FusesBlown2 = 0;
        /// <summary>
        /// Fuses blown over the whole level, fed by TestFuse; it selects the fuse graphic row and,
        /// once above 3, sends Playing to LastChance.
        /// </summary>
        public int FusesBlownTotal = 0;
        /// <summary>
        /// Keeps TestFuse from adding to FusesBlownTotal more than once per light; cleared when the
        /// light ends.
        /// </summary>
        public bool FuseTestComplete = false;
        /// <summary>
        /// Guards the one-time TotalScore calculation in UpdateWonGame; ClearLevelSettings clears
        /// it for the next win.
        /// </summary>
        public bool totalscoreadded = false;
        /// <summary>
        /// Seconds since the current chipmunk popped up, stored into ReactionTimes on each hit and
        /// zeroed when the light ends. superreactioncounter does the same for the super chipmunk,
        /// counting once its light threshold is passed.
        /// </summary>
        public double reactioncounter = 0;
        public double superreactioncounter = 0;
        public bool ReactionInitSet = false;
        /// <summary>
        /// Hits on the super chipmunk in its first and second runs, each capped by
        /// Levels[0].maxbuttonpresses and cleared with the level.
        /// </summary>
        public int superclickedtotal = 0;
        public int superclickedtotal2 = 0;
        /// <summary>
        /// Scoring presses on the first and second chipmunk of the current light, capped by
        /// Levels[0].maxbuttonpresses so repeated presses of the right key cannot score past the
        /// cap.
        /// </summary>
        public int clickedtotal = 0;
        public int clickedtotal2 = 0;
        /// <summary>
        /// Presses of any of the four answer keys or buttons during the current light, counted
        /// against TotalAllowableClicks, which is 1 for a single chipmunk and 2 for a pair; going
        /// over sets MaxButtonsReached, which stops scoring until the light ends.
        /// </summary>
        public int NumberOfButtonClicks = 0;
        public int TotalAllowableClicks = 1;
        public bool MaxButtonsReached = false;

        /// <summary>
        /// Always holds exactly one Level at index 0: every level change removes it and adds a
        /// freshly initialised one, and all gameplay code reads Levels[0].
        /// </summary>
        List<Level> Levels = new List<Level>();
        /// <summary>
        /// Level being played, starting at 1; UpdateLoadingGame adds one per level and
        /// ClearGameSettings puts it back to 1.
        /// </summary>
        public int CurrentLevel = 1;
        /// <summary>
        /// Copy of the level number used only for the Lost rating text. ClearGameSettings does not
        /// reset it, so the rating still shows the level reached after the game has been put back
        /// to level 1.
        /// </summary>
        public int CurrentLevelForDesc = 1;
        public bool LevelLoaded = false;

        /// <summary>
        /// Lights finished in this level, advanced together with increment in ResetRoundVariables;
        /// the super chipmunk compares it with Levels[0].JumpRoundMulti to decide when to run.
        /// </summary>
        public int CurrentLight = 0;
        /// <summary>
        /// Entry of Levels[0].Rounds for the current light: 0 to 7 names one chipmunk, and a
        /// two-digit value names two, for example 36 for chipmunks 3 and 6.
        /// </summary>
        public int ChipMunkRound = 0;
        /// <summary>
        /// Index of the current light in Levels[0].Rounds; once it reaches LightsPerRound the level
        /// is won.
        /// </summary>
        public int increment = 0;
        /// <summary>
        /// How long the current chipmunk has been up, compared with Levels[0].timealive.
        /// timeSinceLastFrame below is the time since the light began, compared with
        /// Levels[0].seconds to decide when it pops up; ResetRoundVariables subtracts from both
        /// rather than zeroing them.
        /// </summary>
        public double aliveseconds = 0.0;
        public double timeSinceLastFrame = 0.0;

        /// <summary>
        /// Eight chipmunk sprites, index-matched to ChipmunksLocations and to XmasBalls, so
        /// chipmunk n pops up behind ball n.
        /// </summary>
        List<ChipMunk> ChipMunks = new List<ChipMunk>();
        List<Vector2> ChipmunksLocations = new List<Vector2>();
        /// <summary>
        /// Misses this level; UpdatePlayingGame moves to Lost once it exceeds
        /// Levels[0].AllowableMissedTotal.
        /// </summary>
        public int MissedChipmonks = 0;
        /// <summary>
        /// Millisecond accumulators pacing the chipmunk sprite frames: a frame advances when one
        /// reaches 25, or 30 for the hit animation, and it then resets to 0. The second is for the
        /// second chipmunk of a pair.
        /// </summary>
        public int AnimationSpeed = 0;
        public int AnimationSpeed2 = 0;
        /// <summary>
        /// Set every Playing frame by IsMultiChipmunkInRound from ChipMunkRound; it picks the one-
        /// or two-chipmunk branches in the Playing update, the scoring methods and TestFuse.
        /// </summary>
        public bool MultipleChipmunksThisRound = false;
        /// <summary>
        /// Set when the first or second chipmunk of the light is hit, switching its sprite to the
        /// hit animation; cleared in ResetRoundVariables.
        /// </summary>
        bool ChipOneDead = false;
        bool ChipTwoDead = false;

        /// <summary>
        /// Makes the hit animation's setup of row 134 and frame 0 run once, so later frames advance
        /// it instead of restarting it.
        /// </summary>
        bool ChipOneHitAnimationDone = false;
        bool ChipTwoHitAnimationDone = false;
        
        /// <summary>
        /// Eight ball sprites; imageview.X 0 and 93 choose between two frames, 93 being set on the
        /// ball whose chipmunk is up and on all balls when a fuse blows.
        /// </summary>
        List<XmasBall> XmasBalls = new List<XmasBall>();
        List<Vector2> BallLocations = new List<Vector2>();
        
        /// <summary>
        /// Hit flags for the super chipmunk's first and second runs; once set, that run turns into
        /// the hit animation heading back left.
        /// </summary>
        bool SuperChipOneDead = false;
        bool SuperChipTwoDead = false;
        /// <summary>
        /// Frame pacing for the super chipmunk's first and second runs; SuperAnimationSpeed also
        /// paces the last-chance chipmunk's walk.
        /// </summary>
        public int SuperAnimationSpeed = 0;
        public int SuperAnimationSpeed2 = 0;
        /// <summary>
        /// Seconds spent in the super chipmunk's hit animation for each run, zeroed when a run
        /// times out or the level is cleared.
        /// </summary>
        public double SuperAliveTime = 0.0;
        public double SuperAliveTime2 = 2.0;
        /// <summary>
        /// Set when a super chipmunk run leaves the right edge unhit; that run then stops moving
        /// and cannot be hit for the rest of the level.
        /// </summary>
        public bool SuperRound1TimedOut = false;
        public bool SuperRound2TimedOut = false;
        public bool super2loopcomplete = false;
        bool SuperChipOneHitAnimationDone = false;
        bool SuperChipTwoHitAnimationDone = false;
        /// <summary>
        /// Whether the super chipmunk sprite is currently drawn mirrored, so a new run can undo the
        /// flip a hit applied.
        /// </summary>
        bool SuperChipFlipped = false;
        /// <summary>
        /// One sprite shared by both super chipmunk runs; ResetSuperChipMunks returns it to X 684.
        /// </summary>
        private SuperChipMunk SuperChipMunk;
        /// <summary>
        /// True from the frame the chipmunk pops up until the light ends; every scoring check
        /// requires it, so a press during the wait does not score.
        /// </summary>
        public bool StartedRound = false;
        /// <summary>
        /// Makes the difficulty's starting seconds and timealive apply once per game, after which
        /// later levels take their timing from Level.Init; ClearGameSettings clears it.
        /// </summary>
        public bool DifficultySet = false;
        /// <summary>
        /// Makes the first Playing frame after a level is set up skip the lose, win and last-chance
        /// checks, so those only run from the following frame on.
        /// </summary>
        public bool RoundJustStarted = true;

        /// <summary>
        /// Set when the player accepts the last chance with A. While false the LastChance screen
        /// only waits for A or B; while true LastChanceGame runs every frame.
        /// </summary>
        public bool LastChanceRoundActivated = false;
        /// <summary>
        /// Names of the key or button the first and second chipmunks need, set from the ball colour
        /// by the assign-keys methods.
        /// </summary>
        public string KeyAssignment;
        public string KeyAssignment2;
        /// <summary>
        /// Scratch value the assign-keys methods write before turning it into a key name; each call
        /// overwrites it.
        /// </summary>
        public string SelectedColour;
        public bool PausedGameMenuComplete = false;
        /// <summary>
        /// The three last-chance balls, blue, green and red by index 0 to 2, as loaded in
        /// LoadContent.
        /// </summary>
        public List<LastChanceBall> LastChanceBalls = new List<LastChanceBall>();
        /// <summary>
        /// Separate super chipmunk sprite that walks to the chosen ball; UpdatePlayingGame puts it
        /// back at X 81 every frame.
        /// </summary>
        public SuperChipMunk LastChanceChipmunk;
        /// <summary>
        /// Source rectangle into the last-chance overlay texture: Y 0 shows the first 1280 by 720
        /// frame before the player accepts, and LastChanceGame sets Y 720 to show the second.
        /// </summary>
        Rectangle LastOverlayView = new Rectangle(0, 0, 1280, 720);
        /// <summary>
        /// Set when the walking chipmunk passes its ball; the swaps start only after that.
        /// </summary>
        public bool chipmunkarrived = false;

        /// <summary>
        /// Six three-digit swap codes; InitiateBallSwap reads the second and third digits as the
        /// two balls to exchange.
        /// </summary>
        public List<int> BallSwapCombos = new List<int>();
        /// <summary>
        /// Balls taking part in the current swap step, parsed from a swap code; the completion
        /// checks in LastChanceGame index LastChanceBalls with them.
        /// </summary>
        public int BallLocation1; 
        public int BallLocation2;
        public int BallAnimationSpeed = 0;
        public int BallAnimationSpeed2 = 0;
        /// <summary>
        /// Set once both swapping balls are back at Zoom 1.0; the next LastChanceGame frame counts
        /// the step, clears this and snaps the balls home.
        /// </summary>
        public bool SwapComplete = false;
        public bool BallSwapComplete = false;
        public bool BallSwapComplete2 = false;
        /// <summary>
        /// Step 0 to 6 of the scripted swap sequence; at 7 the balls stop and the player picks.
        /// </summary>
        public int swapincrement = 0;
        /// <summary>
        /// Ball 0 to 2 the chipmunk walks to, set by SetChipmunkInBall; it selects both the walk
        /// and the swap script.
        /// </summary>
        public int ChipmunkballLocation; 
        /// <summary>
        /// Text under the last-chance balls; empty until the pick stage and cleared again every
        /// Playing frame.
        /// </summary>
        public string LastChanceMessage = "";
        
        /// <summary>
        /// Key and button that win the last-chance pick, filled from ChipmunkballLocation at the
        /// pick stage.
        /// </summary>
        public string WinningKey;
        public string WinningButton;
        

        /// <summary>
        /// Builds the screen; init must run before LoadContent, because LoadContent indexes the
        /// sprite and position lists that init fills.
        /// </summary>
        public GamePlay(ContentManager theContent, EventHandler theScreenView)
            : base(theScreenView)
        {
            Content = theContent;
            init();
            LoadContent();
            CurrentState = GameState.Playing;
        }

        /// <summary>
        /// Creates the sprites and position tables once for the screen's lifetime and sets up level
        /// 1; later level changes replace Levels[0] instead of calling this again.
        /// </summary>
        public void init()
        {
            SuperChipMunk = new SuperChipMunk();

            // Eight chipmunks and eight balls, matching the eight positions the two location
            // methods add.
            for (int a = 0; a < 8; a++)
            {
                ChipMunks.Add(new ChipMunk());
            }

            for (int a = 0; a < 8; a++)
            {
                XmasBalls.Add(new XmasBall());
            }

            // Positions are added here so LoadChipMunks and LoadBalls can copy them by index.
            GetChipmunkLocations();
            GetLocations();
          
            // Three last-chance balls in blue, green, red order, matching the texture order in
            // LoadContent.
            LastChanceBalls.Add(new LastChanceBall(new Vector2(176, 167)));
            LastChanceBalls.Add(new LastChanceBall(new Vector2(538, 167)));
            LastChanceBalls.Add(new LastChanceBall(new Vector2(890, 167)));
            // Also chooses the first ball the last-chance chipmunk will walk to.
            BallSwapLocations();
            LastChanceChipmunk = new SuperChipMunk();
            LastChanceChipmunk.Position = new Vector2(81, 350);

            // Level 1 starts with 0 for both previous timings; UpdatePlayingGame applies the
            // difficulty's timing on its first frame.
            Levels.Add(new Level());
            Levels[0].Init(CurrentLevel, 0, 0);
        }

        /// <summary>
        /// Gets locations for balls used in the boxes.
        /// </summary>
        protected void GetLocations()
        {
            // Position Balls throughout the game.
            BallLocations.Add(new Vector2(595, 108)); //Position[0]
            BallLocations.Add(new Vector2(623, 216)); //Position[1]
            BallLocations.Add(new Vector2(528, 293)); //Position[2]
            BallLocations.Add(new Vector2(689, 343)); //Position[3]
            BallLocations.Add(new Vector2(496, 420)); //Position[4]
            BallLocations.Add(new Vector2(618, 453)); //Position[5]
            BallLocations.Add(new Vector2(414, 521)); //Position[6]
            BallLocations.Add(new Vector2(744, 501)); //Position[7]
        }

        /// <summary>
        /// Gets locations for chipmunks used in the boxes.
        /// </summary>
        protected void GetChipmunkLocations()
        {
            // Position Chipmunks throughout the game.
            ChipmunksLocations.Add(new Vector2(555, 65)); //Chipmunk position[0]
            // Each chipmunk sits 40 pixels left of and 43 pixels above its ball in GetLocations,
            // for example ball 1 at (623, 216) and chipmunk 1 at (583, 173).
            ChipmunksLocations.Add(new Vector2(583, 173)); //Chipmunk position[1]
            ChipmunksLocations.Add(new Vector2(488, 250)); //Chipmunk position[2]
            ChipmunksLocations.Add(new Vector2(649, 300)); //Chipmunk position[3]
            ChipmunksLocations.Add(new Vector2(456, 377)); //Chipmunk position[4]
            ChipmunksLocations.Add(new Vector2(578, 410)); //Chipmunk position[5]
            ChipmunksLocations.Add(new Vector2(374, 478)); //Chipmunk position[6]
            ChipmunksLocations.Add(new Vector2(704, 458)); //Chipmunk position[7]
        }

        /// <summary>
        /// Loads every asset once; the sprite lists must already be filled by init, and the sound
        /// instances created here are reused for the screen's whole life.
        /// </summary>
        public void LoadContent()
        {
            // Load Fonts.
            hudFont = Content.Load<SpriteFont>("Fonts/Hud");
            LostFont = Content.Load<SpriteFont>("Fonts/LostFont");
            WonFont = Content.Load<SpriteFont>("Fonts/WonFont");
            LoadingFont = Content.Load<SpriteFont>("Fonts/LoadingFont");

            // Load Overlays.
            Winoverlay = Content.Load<Texture2D>(@"Overlays\WinOverlay");
            Loadingoverlay = Content.Load<Texture2D>(@"Overlays\LoadingOverlay");
            Lostoverlay = Content.Load<Texture2D>(@"Overlays\LostOverlay");
            Pausedoverlay = Content.Load<Texture2D>(@"Overlays\PausedOverlay");
            LastChanceoverlay = Content.Load<Texture2D>(@"Overlays\LastChanceOverlay");
            Quitoverlay = Content.Load<Texture2D>(@"Overlays\QuitOverlay");
            TrialGameoverlay = Content.Load<Texture2D>(@"Overlays\TrialGameOverlay");

            //Load Sprites.
            SuperChipMunk.LoadContent(Content, @"Sprites\Chipmunks\chipmunk_super");
            // Also places each chipmunk and ball at its position from the location lists.
            LoadChipMunks();
            LoadBalls();
            
            // Blue, green, red order means that at the pick stage ball 0 answers to Left or X,
            // ball 1 to Right or A, and ball 2 to Down or B.
            LastChanceBalls[0].LoadContent(Content, @"Sprites\LastChanceBalls\Last_blueball");
            LastChanceBalls[1].LoadContent(Content, @"Sprites\LastChanceBalls\Last_greenball");
            LastChanceBalls[2].LoadContent(Content, @"Sprites\LastChanceBalls\Last_redball");
            LastChanceChipmunk.LoadContent(Content, @"Sprites\Chipmunks\chipmunk_super");
            
            // Load Textures.
            GamePlayBackground = Content.Load<Texture2D>(@"Backgrounds\Game");
            ChristmasTree = Content.Load<Texture2D>(@"Graphics\ChristmasTree");
            Fuse = Content.Load<Texture2D>(@"Graphics\Fuses");

            // Load Music.
            GameMusic = Content.Load<Song>(@"Music\MainGame");
            
            // Load SoundEffects.
            ButtonConfirmEffect = Content.Load<SoundEffect>(@"SoundEffects\ButtonPress");
            ButtonConfirm = ButtonConfirmEffect.CreateInstance();

            WrongButtonEffect = Content.Load<SoundEffect>(@"SoundEffects\WrongButton");
            WrongButton = WrongButtonEffect.CreateInstance();

            HitChipMunkEffect = Content.Load<SoundEffect>(@"SoundEffects\HitChipmunk");
            HitChipMunk = HitChipMunkEffect.CreateInstance();
            // Two instances of the same hit effect give each chipmunk of a pair a sound that can
            // be played and stopped on its own.
            HitChipMunk2 = HitChipMunkEffect.CreateInstance();

            MissedChipMunkEffect = Content.Load<SoundEffect>(@"SoundEffects\MissedChipmunk");
            MissedChipMunk = MissedChipMunkEffect.CreateInstance();
            
            SuperChipmunkHitEffect = Content.Load<SoundEffect>(@"SoundEffects\SuperChipMunkHit");
            SuperChipmunkHit = SuperChipmunkHitEffect.CreateInstance();
        }

        /// <summary>
        /// Loads Chipmunks for each round in game play.
        /// </summary>
        protected void LoadChipMunks()
        {
            for (int a = 0; a < 8; a++)
            {
                // All eight chipmunks load the same sprite sheet, the suffix being the constant 0,
                // while each ball loads its own sheet.
                ChipMunks[a].LoadContent(Content, @"Sprites\Chipmunks\chipmunk_" + 0);
                ChipMunks[a].Position = ChipmunksLocations[a];
            }
        }

        /// <summary>
        /// Loads the balls used in the gameplay.
        /// </summary>
        protected void LoadBalls()
        {
            // Loads balls throughout the game.
            for (int a = 0; a < 8; a ++)
            {
                // Ball n uses sheet ball_n, so ball textures follow the same 0 to 7 index as the
                // chipmunks and positions.
                XmasBalls[a].LoadContent(Content, @"Sprites\Balls\ball_" + a);
                XmasBalls[a].Position = BallLocations[a];
            }
        }

        /// <summary>
        /// Paints the full-screen background, then the layer for CurrentState, then whatever the
        /// base screen draws.
        /// </summary>
        public override void Draw(SpriteBatch theBatch)
        {
            // Draws main background for game.
            theBatch.Draw(GamePlayBackground, Vector2.Zero, Color.White);
            
            // Sets case statement for game states.
            switch (CurrentState)
            {
                case GameState.Loading:
                    DrawLoadingGame(theBatch);
                    break;
                case GameState.Playing:
                    DrawPlayingGame(theBatch);
                    break;
                case GameState.Paused:
                    DrawPausedGame(theBatch);
                    break;
                case GameState.Won:
                    DrawWonGame(theBatch);
                    break;
                case GameState.Lost:
                    DrawLostGame(theBatch);
                    break;
                case GameState.LastChance:
                    DrawLastChanceGame(theBatch);
                    break;
                case GameState.QuitGame:
                    DrawQuitGame(theBatch);
                    break;
                case GameState.TrialGame:
                    DrawTrialGame(theBatch);
                    break;
            }
            base.Draw(theBatch);
        }

        /// <summary>
        /// Draws game state for Playing State.
        /// </summary>
        private void DrawPlayingGame(SpriteBatch theBatch)
        {
            // Draw order is layering: the super chipmunk first so the tree is drawn over it, then
            // balls, chipmunks on top of balls, and the HUD and fuse strip last.
            SuperChipMunk.Draw(theBatch);
            theBatch.Draw(ChristmasTree, new Vector2(332, 7), Color.White);
            DrawBalls(theBatch);
            DrawChipmunks(theBatch);
            DrawHud(theBatch);
            theBatch.Draw(Fuse, FusePosition, FuseView, Color.White);
        }

        /// <summary>
        /// Draws all Chipmunks involved in the round.
        /// </summary>
        public void DrawChipmunks(SpriteBatch theBatch)
        {
            // All eight are drawn every frame; which one shows as popped up depends only on each
            // chipmunk's imageview, which the Playing update advances.
            for (int a = 0; a < 8; a++)
            {
                ChipMunks[a].Draw(theBatch);
            }
        }

        /// <summary>
        /// Draws all Balls used in the the round.
        /// </summary>
        public void DrawBalls(SpriteBatch theBatch)
        {
            for (int a = 0; a < 8; a++)
            {
                XmasBalls[a].Draw(theBatch);
            }
        }

        /// <summary>
        /// Draws main Title Overlay for won game.
        /// </summary>
        private void DrawWonGame(SpriteBatch theBatch)
        {
            theBatch.Draw(Winoverlay, Vector2.Zero, Color.White);
            DrawWinOverlayText(theBatch);
        }

        /// <summary>
        /// Draws main Title Overlay for loading screen.
        /// </summary>
        private void DrawLoadingGame(SpriteBatch theBatch)
        {
            theBatch.Draw(Loadingoverlay, Vector2.Zero, Color.White);
            DrawLoadingOverlayText(theBatch, CurrentLevel);
        }

        /// <summary>
        /// Draws main Title Overlay for paused game.
        /// </summary>
        private void DrawPausedGame(SpriteBatch theBatch)
        {
            theBatch.Draw(Pausedoverlay, Vector2.Zero, Color.White);
        }

        /// <summary>
        /// Draws main Title Overlay for loser screen.
        /// </summary>
        private void DrawLostGame(SpriteBatch theBatch)
        {
            theBatch.Draw(Lostoverlay, Vector2.Zero, Color.White);
            DrawLostOverlayText(theBatch);
        }

        /// <summary>
        /// Draws main Title Overlay for Last Chance Screen.
        /// </summary>
        private void DrawLastChanceGame(SpriteBatch theBatch)
        {
            // The overlay is drawn through LastOverlayView so only the 1280 by 720 frame at its Y
            // shows; the chipmunk is drawn before the balls so they cover it.
            theBatch.Draw(LastChanceoverlay, Vector2.Zero, LastOverlayView, Color.White);
            LastChanceChipmunk.Draw(theBatch);
            LastChanceBalls[0].Draw(theBatch);
            LastChanceBalls[1].Draw(theBatch);
            LastChanceBalls[2].Draw(theBatch);
            DrawLastChanceMessage(theBatch);
        }

        /// <summary>
        /// Draws main Title Overlay for Quit Game.
        /// </summary>
        private void DrawQuitGame(SpriteBatch theBatch)
        {
            theBatch.Draw(Quitoverlay, Vector2.Zero, Color.White);
        }

        /// <summary>
        /// Draws main Title Overlay for Trial Game.
        /// </summary>
        private void DrawTrialGame(SpriteBatch theBatch)
        {
            theBatch.Draw(TrialGameoverlay, Vector2.Zero, Color.White);
        }

        /// <summary>
        /// Draws string & position of string.
        /// </summary>
        private void DrawString(SpriteBatch theBatch, SpriteFont font, string value, Vector2 position, Color color)
        {
            // Draws the text twice, first in black one pixel down and right, then in the requested
            // colour, giving every overlay line a drop shadow.
            theBatch.DrawString(font, value, position + new Vector2(1, 1), Color.Black);
            theBatch.DrawString(font, value, position, color);
        }

        /// <summary>
        /// Draws the heads up display for in-game.
        /// </summary>
        private void DrawHud(SpriteBatch theBatch)
        {
            // HUD block at (140, 85). Remaining misses is the level's allowance minus misses so
            // far, for example 3 - 1 = 2 on Medium after one miss.
            Vector2 position = new Vector2((225 - 85), (150 - 65));
            DrawString(theBatch, hudFont,
                "Level " + CurrentLevel +
                "\nDifficulty " + Title.DifficultySetting +
                "\nSCORE: " + "" + Score.ToString() +
                "\nRemaining Misses " + (Levels[0].AllowableMissedTotal - MissedChipmonks).ToString(),
                position, Color.Yellow);
        }

        /// <summary>
        /// Draws Text for the won game state.
        /// </summary>
        private void DrawWinOverlayText(SpriteBatch theBatch)
        {
            // Shows the won level's points and misses plus fastest and average reaction times at
            // (449, 190).
            Vector2 position;
            position = new Vector2((729 - 280), (255 - 65));
            string average_string, minimum_string;
            bool displaytimestats = false;
            
            foreach (double time in ReactionTimes)
            {
                    if (time > 0.0001)
                    {
                        displaytimestats = true;
                    }
                    else
                    {
                        displaytimestats = false;
                    }
            }

            // The average keeps the first four characters of its default text, so 0.4375 becomes
            // 0.43; the minimum is rounded to two places, so 0.318 becomes 0.32.
            if (ReactionTimes.Count > 0 && displaytimestats == true)
            {
                average_string = ReactionTimes.Average().ToString().Substring(0, 4) + " Seconds";
                minimum_string = Math.Round(Convert.ToDecimal(ReactionTimes.Min()), 2).ToString() + " Seconds";
            }
            else
            {
                // Without usable times both lines read No Data.
                average_string = ("No Data");
                minimum_string = ("No Data");
            }
        
            DrawString(theBatch, WonFont, "\n\n" +
                "On this level you scored:             " + TotalScore.ToString() +
                "\n\n" + "you missed:                                       " + MissedChipmonks.ToString() + 
                " Chipmunks " + "\n\nfastest chipmunk zapped in:        " + minimum_string +
                "\n\n" + "your average level zap time is:     " + average_string,
                position, Color.Yellow);
        }

        /// <summary>
        /// Draws Text for the loading game state.
        /// </summary>
        private void DrawLoadingOverlayText(SpriteBatch theBatch, int NextLevel)
        {
            Vector2 position;
            // CurrentLevel has already been advanced by UpdateLoadingGame, so the description and
            // number are for the level about to start.
            position = new Vector2((825 - 270), (400 -80));
            DrawString(theBatch, LoadingFont,
                GetLevelDesciption() + "\nLevel " + CurrentLevel + " Coming Up!\n",
                position, Color.Yellow);
        }

        /// <summary>
        /// Draws Text for the lost game state.
        /// </summary>
        private void DrawLostOverlayText(SpriteBatch theBatch)
        {
            Vector2 position;
            // Rating text from GetLoserLevel at (370, 310).
            position = new Vector2((620 - 250), (400 - 90));
            DrawString(theBatch, LostFont, GetLoserLevel(), position, Color.Yellow);
        }

        /// <summary>
        /// Draws Message for the last chance round state.
        /// </summary>
        private void DrawLastChanceMessage(SpriteBatch theBatch)
        {
            Vector2 position;
            // Message at (250, 550), empty until the pick stage sets it.
            position = new Vector2((600 - 350), (700 - 150));
            DrawString(theBatch, LostFont, LastChanceMessage, position, Color.Yellow);
        }

        /// <summary>
        /// Gets the level desciption depending on what level has been played.
        /// </summary>
        public string GetLevelDesciption()
        {
            // Only the Loading screen calls this, after CurrentLevel has gone up, so values start
            // at 2; level 1 or lower gives an empty string, and every level above 12 shares one
            // line.
            string leveldesc ="";

            switch (CurrentLevel)
            {
                case 2:
                    leveldesc = "That was easy....";
                    break;
                case 3:
                    leveldesc = "Chipmunk on wheels...";
                    break;
                case 4:
                    leveldesc = "Getting the hang of it yet?";
                    break;
                case 5:
                    leveldesc = "Multiple chipmunk action!";
                    break;
                case 6:
                    leveldesc = "It's getting a bit faster now!";
                    break;
                case 7:
                    leveldesc = "Can you keep up the pace?";
                    break;
                case 8:
                    leveldesc = "You've flying now!";
                    break;
                case 9:
                    leveldesc = "Chipmunks all over the place...";
                    break;
                case 10:
                    leveldesc = "Ooh this level is gonna be hard...";
                    break;
                case 11:
                    leveldesc = "Keep your eye on the ball...";
                    break;
                case 12:
                    leveldesc = "Hang in there...";
                    break;
                default:
                    break;
            }
            
            if (CurrentLevel > 12)
            {
                leveldesc = "You're a pro, but beat this level...";
            }

                return leveldesc;
        }

        /// <summary>
        /// Gets the level desciption for the loser overlay screen.
        /// </summary>
        public string GetLoserLevel()
        {
            // Rating for the level reached: 1 to 16 each have a title, 17 to 19 share one line, 20
            // and above share another, and 0 or less gives an empty string.
            string loserLevel = "";

            switch (CurrentLevelForDesc)
            {
                case 1:
                    loserLevel = "Your rating is:   " + "Blind Baby ChipMunk";
                    break;
                case 2:
                    loserLevel = "Your rating is:   " + "Baby ChipMunk";
                    break;
                case 3:
                    loserLevel = "Your rating is:   " + "Youngling ChipMunk";
                    break;
                case 4:
                    loserLevel = "Your rating is:   " + "Fledgeling ChipMunk";
                    break;
                case 5:
                    loserLevel = "Your rating is:   " + "Junior ChipMunk";
                    break;
                case 6:
                    loserLevel = "Your rating is:   " + "Teenage Hoodlum ChipMunk";
                    break;
                case 7:
                    loserLevel = "Your rating is:   " + "Frisky ChipMunk";
                    break;
                case 8:
                    loserLevel = "Your rating is:   " + "Tooty Fruity ChipMunk";
                    break;
                case 9:
                    loserLevel = "Your rating is:   " + "Basher ChipMunk";
                    break;
                case 10:
                    loserLevel = "Your rating is:   " + "Quick Draw ChipMunk";
                    break;
                case 11:
                    loserLevel = "Your rating is:   " + "Rabid ChipMunk";
                    break;
                case 12:
                    loserLevel = "Your rating is:   " + "Mighty ChipMunk";
                    break;
                case 13:
                    loserLevel = "Your rating is:   " + "King ChipMunk";
                    break;
                case 14:
                    loserLevel = "Your rating is:   " + "Supreme ChipMunk";
                    break;
                case 15:
                    loserLevel = "Your rating is:   " + "Almighty ChipMunk";
                    break;
                case 16:
                    loserLevel = "Your rating is:   " + "God ChipMunk";
                    break;
                default:
                    break;
            }
            
            if (CurrentLevelForDesc > 16 && CurrentLevelForDesc < 20)
            {
                loserLevel = "You have the reflexes of a ninja....";
            }

            if (CurrentLevelForDesc >= 20)
            {
                loserLevel = "This game is no match for your skills...";
            }

            return loserLevel;
        }

        /// <summary>
        /// Updates the game given.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Input is sampled once per frame, and every handler below reads these snapshots.
            KeyboardState = Keyboard.GetState();
            GamePadState = GamePad.GetState(PlayerOne);
            
            // Back or Delete switches to QuitGame from any screen before dispatch, so the quit
            // handler already runs this frame.
            if (GamePadState.Buttons.Back == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Delete))
            {
                CurrentState = GameState.QuitGame;
            }
            
            switch (CurrentState)
            {
                case GameState.Loading:
                    UpdateLoadingGame(gameTime);
                    break;
                case GameState.Playing:
                    UpdatePlayingGame(gameTime);
                    break;
                case GameState.Paused:
                    UpdatePausedGame(gameTime);
                    break;
                case GameState.Won:
                    UpdateWonGame(gameTime);
                    break;
                case GameState.Lost:
                    UpdateLostGame(gameTime);
                    break;
                case GameState.LastChance:
                    UpdateLastChanceGame(gameTime);
                    break;
                case GameState.QuitGame:
                    UpdateQuitGame(gameTime);
                    break;
                case GameState.TrialGame:
                    UpdateTrialGame(gameTime);
                    break;
            }

            // Saved only after the handler has run, so the handlers compare this frame against the
            // last one to find new presses.
            PrevKeyboardState = KeyboardState;
            PrevGamePadState = GamePadState;

            // The music fields live in the base screen; this screen claims the media player for
            // the game song.
            MusicState = "GamePlay";
            TitleMusicLoaded = false;

            // Starts the looping game song once; GameMusicLoaded keeps it from being restarted
            // each frame while music stays on.
            if (GameMusicLoaded == false && MusicState == "GamePlay" && GameMusicOn == true)
            {
                MediaPlayer.IsRepeating = true;
                MediaPlayer.Volume = GameMusicVolume;
                MediaPlayer.Play(GameMusic);
                GameMusicLoaded = true;
            }

            // With music turned off the player is paused every frame.
            if (MusicState == "GamePlay" && GameMusicOn == false)
            {
                MediaPlayer.Pause();
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Updates the winning state game.
        /// </summary>
        protected void UpdateWonGame(GameTime gameTime)
        {
            // Stops rumble and any hit sound left over from the last light.
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
            HitChipMunk.Stop();
            if (!totalscoreadded)
            {
                // Points for this level are computed once: Score 240 and PrevLevelScore 150 give
                // TotalScore 90, and PrevLevelScore becomes 240 as the baseline for the next
                // level.
                TotalScore = Score - PrevLevelScore;
                PrevLevelScore = Score;
                totalscoreadded = true;
            }

            // Start or Enter moves on to Loading, which sets up the next level.
            if (GamePadState.Buttons.Start == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Enter))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                CurrentState = GameState.Loading;
            }
        }

        /// <summary>
        /// Updates the loading in-game state.
        /// </summary>
        protected void UpdateLoadingGame(GameTime gameTime)
        {
            // Runs every Loading frame, clearing per-light and per-level counters and sprites and
            // setting ReactionTimes to null until Playing recreates it.
            ClearLevelSettings();
            // LevelLoaded is cleared every Playing frame and set here, so the level advances once
            // per visit to Loading however many frames it lasts.
            if (LevelLoaded == false)
            {
                CurrentLevel += 1;
                CurrentLevelForDesc = CurrentLevel;
                // The finished level's timings are read before it is removed and handed to the
                // next level's Init.
                PrevRoundSeconds = Levels[0].seconds;
                PrevRoundAlivetime = Levels[0].timealive;
                Levels.RemoveAt(0);
                Levels.Add(new Level());
                Levels[0].Init(CurrentLevel, PrevRoundSeconds, PrevRoundAlivetime);
                
                RoundJustStarted = true;
                LevelLoaded = true;
            }

            // A starts play; RoundJustStarted makes the first Playing frame skip the end-of-level
            // checks.
            if (GamePadState.Buttons.A == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.A))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                CurrentState = GameState.Playing;
            }
        }

        /// <summary>
        /// Updates the loser state game.
        /// </summary>
        protected void UpdateLostGame(GameTime gameTime)
        {
            // Saved before ClearGameSettings below, which zeroes the Score and CurrentLevel that
            // SaveHighScore records; skipped in trial mode.
            if (HighScoreSaved == false && !Guide.IsTrialMode)
            {
                SaveHighScore();
            }
            
            // Runs every Lost frame, putting the game back to level 1 with zero score while the
            // rating text keeps CurrentLevelForDesc.
            ClearGameSettings();

            // LevelLoaded is false only when Playing ran just before, so a fresh level 1 is set up
            // once; the assignment below blocks repeats.
            if (LevelLoaded == false)
            {
                Levels.RemoveAt(0);
                Levels.Add(new Level());
                Levels[0].Init(CurrentLevel, 0.0, 0.0);
            }

            RoundJustStarted = true;
            LevelLoaded = true;

            // A restarts from level 1 on this screen; the gamepad press must be new, while the
            // keyboard A is accepted even if held.
            if ((GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
                    || KeyboardState.IsKeyDown(Keys.A))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                CurrentState = GameState.Playing;
            }

            // Y also restarts and then raises the screen event passed to the constructor, handing
            // control to whatever subscribed to it.
            if ((GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
                 || KeyboardState.IsKeyDown(Keys.Y) && IsNewKeyPress(Keys.Y))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                CurrentState = GameState.Playing;
                ScreenEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Updates the pause state game.
        /// </summary>
        protected void UpdatePausedGame(GameTime gameTime)
        {
            // Silences rumble and the hit sound while paused.
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
            HitChipMunk.Stop();
            if ((GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
             || KeyboardState.IsKeyDown(Keys.A))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }

                // Returns to whichever of Playing or LastChance was recorded in PreviousState.
                if (PreviousState == PrevGameState.LastChance)
                {
                    CurrentState = GameState.LastChance;

                }

                if (PreviousState == PrevGameState.Playing)
                {
                    CurrentState = GameState.Playing;
                }

            }

            // Y abandons the game: level 1, zero score and a new level, then the screen event is
            // raised; unlike the A check, this one accepts a held button.
            if (GamePadState.Buttons.Y == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Y))
            {
                ClearGameSettings();
                Levels.RemoveAt(0);
                Levels.Add(new Level());
                Levels[0].Init(CurrentLevel, 0.0, 0.0);

                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }

                CurrentState = GameState.Playing;
                ScreenEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Updates the last chance state game.
        /// </summary>
        protected void UpdateLastChanceGame(GameTime gametime)
        {
            // Recorded every frame so that Pause returns here.
            PreviousState = PrevGameState.LastChance;
            HitChipMunk.Stop();
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);

            // Opening the system guide pauses the game.
            if (Guide.IsVisible)
            {
                GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
                CurrentState = GameState.Paused;
            }

            if (GamePadState.Buttons.Start == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Enter))
            {
                CurrentState = GameState.Paused;
            }

            // Before the last chance is accepted, B declines it and leads to Lost.
            if ((KeyboardState.IsKeyDown(Keys.B) && IsNewKeyPress(Keys.B) || (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)) && LastChanceRoundActivated == false)
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                LastChanceResetSettings();
            }

            // A accepts; from then on LastChanceGame runs each frame and the A and B checks above
            // no longer apply.
            if ((KeyboardState.IsKeyDown(Keys.A) && IsNewKeyPress(Keys.A) || (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)) && LastChanceRoundActivated == false)
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                LastChanceRoundActivated = true;
            }

            if (LastChanceRoundActivated == true)
            {
                LastChanceGame(gametime);
            }
        }

        /// <summary>
        /// Updates the quit game state game.
        /// </summary>
        protected void UpdateQuitGame(GameTime gameTime)
        {
            // B sets the ChipmunkGame.QuitGame flag; A returns to Playing whichever screen was
            // left.
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
            HitChipMunk.Stop();

            if ((GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
                || KeyboardState.IsKeyDown(Keys.B))
            {
                ChipmunkGame.QuitGame = true;
            } 
            else if ((GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
               || KeyboardState.IsKeyDown(Keys.A))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }

                CurrentState = GameState.Playing;
            }
        }

        /// <summary>
        /// Updates the trial game state game.
        /// </summary>
        protected void UpdateTrialGame(GameTime gameTime)
        {
            // Shown once a trial game passes level 5; when the game is no longer in trial mode it
            // returns straight to Playing.
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
            HitChipMunk.Stop();

            // Sets Trial Game
            if (!Guide.IsTrialMode)
            {
                CurrentState = GameState.Playing;
            }

            // X refreshes the player name, then opens the Marketplace for a player who can buy and
            // the online sign-in with one pane otherwise.
            if ((GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released)
                || KeyboardState.IsKeyDown(Keys.X) && IsNewKeyPress(Keys.X))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                
                ControllerDetect.CheckPlayerName();

                // Buys the game if they can buy the game
                if (ControllerDetect.PlayerCanBuyGame())
                {
                    Guide.ShowMarketplace(PlayerOne);
                }
                // Signs in if they cannot buy the game
                else if (!ControllerDetect.PlayerCanBuyGame())
                {
                    Guide.ShowSignIn(1, true);
                }
            }

            // Y restarts at level 1 and raises the screen event, as on the Lost screen.
            if ((GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
             || KeyboardState.IsKeyDown(Keys.Y) && IsNewKeyPress(Keys.Y))
            {
                if (SoundEffectsOn)
                {
                    ButtonConfirm.Volume = SoundEffectVolume;
                    ButtonConfirm.Play();
                }
                ClearGameSettings();
                if (LevelLoaded == false)
                {
                    Levels.RemoveAt(0);
                    Levels.Add(new Level());
                    Levels[0].Init(CurrentLevel, 0.0, 0.0);
                }

                RoundJustStarted = true;
                LevelLoaded = true;

                CurrentState = GameState.Playing;
                ScreenEvent(this, new EventArgs());
            }
        }

        /// <summary>
        /// Updates the last chance game to perform required actions.
        /// </summary>
        protected void LastChanceGame(GameTime gameTime)
        {
            // Runs every frame after the player accepts: the overlay shows its second frame, and
            // the balls show frame X 0 during the walk and swaps until the pick stage sets 258.
            LastOverlayView.Y = 720;
            LastChanceBalls[0].imageview.X = 0;
            LastChanceBalls[1].imageview.X = 0;
            LastChanceBalls[2].imageview.X = 0;
            
            // Phase one: the chipmunk walks right to its chosen ball; each walk method sets
            // chipmunkarrived once it is past its target.
            if (chipmunkarrived == false)
            {
                if (ChipmunkballLocation == 0)
                {
                    MoveChipmunkBall_1(gameTime);
                }
                else if (ChipmunkballLocation == 1)
                {
                    MoveChipmunkBall_2(gameTime);
                }
                else if (ChipmunkballLocation == 2)
                {
                    MoveChipmunkBall_3(gameTime);
                }
            }
            
            if (chipmunkarrived == true)
            {
                // After a finished step the counter advances and all three balls snap back to
                // fixed home positions, so each swap is an animation only and no ball changes
                // slot; the winning ball comes from GetLastChanceKey.
                if(SwapComplete == true)
                {
                    swapincrement ++;
                    SwapComplete = false;
                    LastChanceBalls[0].Position = new Vector2(153, 180);
                    LastChanceBalls[1].Position = new Vector2(500, 180);
                    LastChanceBalls[2].Position = new Vector2(837, 180);
                }

                // Start ball 0 plays codes 120, 110, 112, 101, 102, 120, 101 (indexes 4, 2, 3, 0,
                // 1, 4, 0). Each step block runs its swap every frame until both moving balls
                // reach Zoom 1.0; setting SwapComplete keeps the later blocks from running in the
                // same frame.
                if (ChipmunkballLocation == 0)
                {
                    if (SwapComplete == false && swapincrement == 0)
                    {
                        InitiateBallSwap(BallSwapCombos[4], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 1)
                    {
                        InitiateBallSwap(BallSwapCombos[2], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 2)
                    {
                        InitiateBallSwap(BallSwapCombos[3], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 3)
                    {
                        InitiateBallSwap(BallSwapCombos[0], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 4)
                    {
                        InitiateBallSwap(BallSwapCombos[1], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 5)
                    {
                        InitiateBallSwap(BallSwapCombos[4], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 6)
                    {
                        InitiateBallSwap(BallSwapCombos[0], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                }

                // Start ball 1 plays codes 102, 112, 110, 101, 121, 120, 110 (indexes 1, 3, 2, 0,
                // 5, 4, 2).
                if (ChipmunkballLocation == 1)
                {
                    if (SwapComplete == false && swapincrement == 0)
                    {
                        InitiateBallSwap(BallSwapCombos[1], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 1)
                    {
                        InitiateBallSwap(BallSwapCombos[3], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 2)
                    {
                        InitiateBallSwap(BallSwapCombos[2], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 3)
                    {
                        InitiateBallSwap(BallSwapCombos[0], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 4)
                    {
                        InitiateBallSwap(BallSwapCombos[5], gameTime);

                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 5)
                    {
                        InitiateBallSwap(BallSwapCombos[4], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                   
                    if (SwapComplete == false && swapincrement == 6)
                    {
                        InitiateBallSwap(BallSwapCombos[2], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                }

                // Start ball 2 plays codes 101, 121, 112, 120, 102, 101, 121 (indexes 0, 5, 3, 4,
                // 1, 0, 5).
                if (ChipmunkballLocation == 2)
                {
                    if (SwapComplete == false && swapincrement == 0)
                    {
                        InitiateBallSwap(BallSwapCombos[0], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 1)
                    {
                        InitiateBallSwap(BallSwapCombos[5], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 2)
                    {
                        InitiateBallSwap(BallSwapCombos[3], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 3)
                    {
                        InitiateBallSwap(BallSwapCombos[4], gameTime);
                        
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 4)
                    {
                        InitiateBallSwap(BallSwapCombos[1], gameTime);
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                    
                    if (SwapComplete == false && swapincrement == 5)
                    {
                        InitiateBallSwap(BallSwapCombos[0], gameTime);
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }

                    if (SwapComplete == false && swapincrement == 6)
                    {
                        InitiateBallSwap(BallSwapCombos[5], gameTime);
                        if (LastChanceBalls[BallLocation1].Zoom == 1.0 && LastChanceBalls[BallLocation2].Zoom == 1.0)
                        {
                            SwapComplete = true;
                        }
                    }
                }

                    // After seven steps the balls switch to frame 258 and the player picks: Left
                    // or X, Right or A, and Down or B stand for balls 0, 1 and 2. These presses
                    // are not checked for being new, so a held input counts at once.
                    if (swapincrement == 7 )
                    {
                        LastChanceMessage = "Select the ball you think contains the Chipmunk";
                        GetLastChanceKey(ChipmunkballLocation);
                        GetLastChanceButton(ChipmunkballLocation);
                        LastChanceBalls[0].imageview.X = 258;
                        LastChanceBalls[1].imageview.X = 258;
                        LastChanceBalls[2].imageview.X = 258;

                        // Correct pick: fuses and the shared walk timer are cleared and play
                        // resumes on the same level; with FusesBlownTotal still above 3 the next
                        // Playing frame would come straight back here.
                        if ((KeyboardState.IsKeyDown(Keys.Left) && WinningKey == "Left") || (GamePadState.Buttons.X == ButtonState.Pressed && WinningButton == "X"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            FusesBlown = 0;
                            FusesBlown2 = 0;
                            FusesBlownTotal = 0;
                            SuperAnimationSpeed = 0;
                            CurrentState = GameState.Playing;
                        }

                        if ((KeyboardState.IsKeyDown(Keys.Right) && WinningKey == "Right") || (GamePadState.Buttons.A == ButtonState.Pressed && WinningButton == "A"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            FusesBlown = 0;
                            FusesBlown2 = 0;
                            FusesBlownTotal = 0;
                            SuperAnimationSpeed = 0;
                            CurrentState = GameState.Playing;
                        }

                        if ((KeyboardState.IsKeyDown(Keys.Down) && WinningKey == "Down") || (GamePadState.Buttons.B == ButtonState.Pressed && WinningButton == "B"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            FusesBlown = 0;
                            FusesBlown2 = 0;
                            FusesBlownTotal = 0;
                            SuperAnimationSpeed = 0;
                            CurrentState = GameState.Playing;
                        }

                        // Any other of those three keys or buttons is a wrong pick and leads to
                        // Lost.
                        if ((KeyboardState.IsKeyDown(Keys.Left) && WinningKey != "Left") || (GamePadState.Buttons.X == ButtonState.Pressed && WinningButton != "X"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            LastChanceResetSettings();
                        }

                       

                        if ((KeyboardState.IsKeyDown(Keys.Right) && WinningKey != "Right") || (GamePadState.Buttons.A == ButtonState.Pressed && WinningButton != "A"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            LastChanceResetSettings();
                        }

                        if ((KeyboardState.IsKeyDown(Keys.Down) && WinningKey != "Down") || (GamePadState.Buttons.B == ButtonState.Pressed && WinningButton != "B"))
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            LastChanceResetSettings();
                        }

                        // Up or Y stands for no ball and always counts as a wrong pick.
                        if (KeyboardState.IsKeyDown(Keys.Up) || GamePadState.Buttons.Y == ButtonState.Pressed)
                        {
                            if (SoundEffectsOn)
                            {
                                ButtonConfirm.Volume = SoundEffectVolume;
                                ButtonConfirm.Play();
                            }
                            LastChanceResetSettings();
                        }
                    }
                
            }
        }

        /// <summary>
        /// Gets last chance key.
        /// </summary>
        protected void GetLastChanceKey(int WinningBall)
        {
            // Maps the start ball to the answer key after its fixed swap script: start 1 ends
            // under Left, starts 0 and 2 under Right. Values outside 0 to 2 leave WinningKey as it
            // was.
            switch (WinningBall)
            {
                case 0: 
                    WinningKey = "Right";
                    break;

                    case 1: 
                    WinningKey = "Left";
                    break;

                    case 2:
                    WinningKey = "Right";
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Gets last chance button for the xbox.
        /// </summary>
        protected void GetLastChanceButton(int WinningBall)
        {
            // This pairs with GetLastChanceKey: Right goes with A and Left with X, the same pairing
            // as green and blue in the key assignment methods.
            switch (WinningBall)
            {
                case 0: 
                    WinningButton = "A";
                    break;

                    case 1: 
                    WinningButton = "X";
                    break;

                    case 2:
                    WinningButton = "A";
                    break;

                // Any other value leaves WinningButton as it was.
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the six swap codes once, in the index order 101, 102, 110, 112, 120, 121 that the
        /// scripts in LastChanceGame refer to, then picks the first start ball.
        /// </summary>
        protected void BallSwapLocations()
        {
            // The leading 1 keeps each code three digits long so InitiateBallSwap can read digits
            // by position; 112 means balls 1 and 2.
            BallSwapCombos.Add(101);    //1
            BallSwapCombos.Add(102);    //2
            BallSwapCombos.Add(110);    //3
            BallSwapCombos.Add(112);    //4
            BallSwapCombos.Add(120);    //5
            BallSwapCombos.Add(121);    //6
            SetChipmunkInBall();
        }

        protected void SetChipmunkInBall()
        {
            // A fresh Random per call, seeded from the clock; Next(0, 3) returns 0, 1 or 2.
            // UpdatePlayingGame calls this every frame, so the ball in force when LastChance
            // begins is the last one drawn.
            Random RandBallGenerator = new Random();
            int ChosenBall = RandBallGenerator.Next(0, 3);
            if (ChosenBall == 3)
            {
                ChosenBall = 1;
            }
            ChipmunkballLocation = ChosenBall;
        }

        protected void InitiateBallSwap(int BallCombo, GameTime gametime)
        {
            // Splits a code by text position: 120 gives digits 2 and 0, so balls 2 and 0 trade
            // places, each animated toward the other's slot.
            BallLocation1 = Convert.ToInt16(BallCombo.ToString().Substring(1, 1));
            BallLocation2 = Convert.ToInt16(BallCombo.ToString().Substring(2, 1));
            BallAnimation1(BallLocation1, BallLocation2, gametime);
            BallAnimation2(BallLocation2, BallLocation1, gametime);
        }

        /// <summary>
        /// Moves one ball a step toward a slot at X 153, 500 or 837. Milliseconds build up in
        /// BallAnimationSpeed, and a step happens once they reach 7, after which the timer resets.
        /// </summary>
        protected void BallAnimation1(int BallLocation1, int GoingTo, GameTime gameTime)
        {
            BallAnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
            Vector2 Destination = new Vector2(0, 0);
            
            switch (GoingTo)
            {
                case 0: 
                     Destination =  new Vector2(153, 167);
                    break;

                    case 1: 
                     Destination =  new Vector2(500, 167);
                    break;

                    case 2:
                     Destination =  new Vector2(837, 167);
                    break;

                default:
                    break;
            }

            if (BallAnimationSpeed >= 7)
            {
                // The first parameter hides the field of the same name, while BallLocation2 here
                // is the field. For each of the six codes in BallSwapCombos this test holds when
                // the destination slot is to the right, for example 102 sends ball 0 right to X
                // 837, and the else branch handles leftward moves.
                if (BallLocation1 == 0 & BallLocation2 == 1 || BallLocation2 == 2 || BallLocation1 == 1 && BallLocation2 == 2)
                {
                    if (LastChanceBalls[BallLocation1].Position.X < Destination.X )
                    {
                        // While travelling the ball moves 18 pixels a step and shrinks by 0.1 down
                        // to about 0.3; once at or past the slot it grows back by 0.1 until Zoom
                        // is 1.0. From 153 to 500 takes 20 steps, ending at 513.
                        LastChanceBalls[BallLocation1].Position.X += 18;
                        if (LastChanceBalls[BallLocation1].Zoom > 0.3)
                        {
                            LastChanceBalls[BallLocation1].Zoom -= 0.1f;
                        }
                    } 
                    else if (LastChanceBalls[BallLocation1].Position.X >= Destination.X)
                    {
                        if (LastChanceBalls[BallLocation1].Zoom < 1.0)
                        {
                            LastChanceBalls[BallLocation1].Zoom += 0.1f;
                        }
                    }
                    BallAnimationSpeed = 0;
                }
                else if (BallLocation1 == 2 && BallLocation2 == 1 || BallLocation2 == 0 || BallLocation1 == 1 && BallLocation2 == 0)
                {
                    if (LastChanceBalls[BallLocation1].Position.X > Destination.X)
                    {
                        LastChanceBalls[BallLocation1].Position.X -= 18;
                        if (LastChanceBalls[BallLocation1].Zoom > 0.3)
                        {
                            LastChanceBalls[BallLocation1].Zoom -= 0.1f;
                        }
                    }
                    else if (LastChanceBalls[BallLocation1].Position.X <= Destination.X)
                    {
                        if (LastChanceBalls[BallLocation1].Zoom < 1.0)
                        {
                            LastChanceBalls[BallLocation1].Zoom += 0.1f;
                        }
                    }
                    BallAnimationSpeed = 0;
                }
            }

        }

        /// <summary>
        /// Same movement for the other ball of the pair with its own timer; here the parameter
        /// hides BallLocation2 and BallLocation1 is the field. This ball shrinks only to about 0.6,
        /// so the two passing balls differ in size.
        /// </summary>
        protected void BallAnimation2(int BallLocation2, int GoingTo, GameTime gameTime)
        {
            BallAnimationSpeed2 += gameTime.ElapsedGameTime.Milliseconds;
            Vector2 Destination = new Vector2(0, 0);
            
            switch (GoingTo)
            {
                case 0: 
                     Destination =  new Vector2(153, 167);
                    break;

                    case 1: 
                     Destination =  new Vector2(500, 167);
                    break;

                    case 2:
                     Destination =  new Vector2(837, 167);
                    break;

                default:
                    break;
            }

            if (BallAnimationSpeed2 >= 7)
            {
                // For each of the six codes this test likewise holds when this ball's destination
                // is to its right, for example 120 sends ball 0 right to X 837.
                if (BallLocation2 == 0 & BallLocation1 == 1 || BallLocation1 == 2 || BallLocation2 == 1 && BallLocation1 == 2)
                {
                    if (LastChanceBalls[BallLocation2].Position.X < Destination.X ) 
                    {
                        LastChanceBalls[BallLocation2].Position.X += 18;
                        if (LastChanceBalls[BallLocation2].Zoom > 0.6)
                        {
                            LastChanceBalls[BallLocation2].Zoom -= 0.1f;
                        }
                    } 
                    else if (LastChanceBalls[BallLocation2].Position.X >= Destination.X)
                    {
                        if (LastChanceBalls[BallLocation2].Zoom < 1.0)
                        {
                            LastChanceBalls[BallLocation2].Zoom += 0.1f;
                        }
                    }
                    BallAnimationSpeed2 = 0;
                }
                else if (BallLocation2 == 2 && BallLocation1 == 1 || BallLocation1 == 0 || BallLocation2 == 1 && BallLocation1 == 0)
                {
                    if (LastChanceBalls[BallLocation2].Position.X > Destination.X)
                    {
                        LastChanceBalls[BallLocation2].Position.X -= 18;
                        if (LastChanceBalls[BallLocation2].Zoom > 0.6)
                        {
                            LastChanceBalls[BallLocation2].Zoom -= 0.1f;
                        }
                    }
                    else if (LastChanceBalls[BallLocation2].Position.X <= Destination.X)
                    {
                        if (LastChanceBalls[BallLocation2].Zoom < 1.0)
                        {
                            LastChanceBalls[BallLocation2].Zoom += 0.1f;
                        }
                    }
                    BallAnimationSpeed2 = 0;
                }
            }

        }

        /// <summary>
        /// How fast would you like the chipmunk to travel ?
        /// Move the speed up and down to change the animation.
        /// </summary>
        protected void MoveChipmunkBall_1(GameTime gameTime)
        {
            // Walks to ball 0: every 25 milliseconds it moves 4 pixels and the run frame advances
            // by 155, wrapping from 930 to 155 so frames 155 to 775 loop. From X 81 it takes 28
            // steps to 193; the next step finds it past 180, shows frame 0 and sets
            // chipmunkarrived.
            SuperAnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
            if (SuperAnimationSpeed >= 25)
            {
                LastChanceChipmunk.imageview.Y = 0;

                if (LastChanceChipmunk.Position.X < 190)
                {
                    LastChanceChipmunk.Position.X += 4;
                    LastChanceChipmunk.imageview.X += 155;
                    if (LastChanceChipmunk.imageview.X >= 930)
                    {
                        LastChanceChipmunk.imageview.X = 155;
                    }
                }
                else if (LastChanceChipmunk.Position.X > 180)
                {
                    LastChanceChipmunk.imageview.X = 0;
                    chipmunkarrived = true;
                }
                
                SuperAnimationSpeed = 0;
            }
        }

        protected void MoveChipmunkBall_2(GameTime gameTime)
        {
            // Same walk to ball 1 at 12 pixels a step: from 81 it takes 40 steps to 561, and the
            // next step finds it past 550.
            SuperAnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
            if (SuperAnimationSpeed >= 25)
            {
                LastChanceChipmunk.imageview.Y = 0;
                
                if (LastChanceChipmunk.Position.X < 560)
                {
                    LastChanceChipmunk.Position.X += 12;
                    LastChanceChipmunk.imageview.X += 155;
                    if (LastChanceChipmunk.imageview.X >= 930)
                    {
                        LastChanceChipmunk.imageview.X = 155;
                    }
                }
                else if (LastChanceChipmunk.Position.X > 550)
                {
                    LastChanceChipmunk.imageview.X = 0;
                    chipmunkarrived = true;
                }
                
                SuperAnimationSpeed = 0;
            }
        }

        protected void MoveChipmunkBall_3(GameTime gameTime)
        {
            // Same walk to ball 2 at 13 pixels a step: 65 steps from 81 to 926, at least 1.6
            // seconds at 25 milliseconds or more per step.
            SuperAnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
            if (SuperAnimationSpeed >= 25)
            {
                LastChanceChipmunk.imageview.Y = 0;

                if (LastChanceChipmunk.Position.X < 920)
                {
                    LastChanceChipmunk.Position.X += 13;
                    LastChanceChipmunk.imageview.X += 155;
                    if (LastChanceChipmunk.imageview.X >= 930)
                    {
                        LastChanceChipmunk.imageview.X = 155;
                    }
                }
                else if (LastChanceChipmunk.Position.X > 900)
                {
                    LastChanceChipmunk.imageview.X = 0;    
                    chipmunkarrived = true;
                }

                SuperAnimationSpeed = 0;
            }
        }

        /// <summary>
        /// Resets all games settings back to its base level.
        /// </summary>
        public void LastChanceResetSettings()
        {
            // Only switches to Lost; UpdateLostGame then saves the high score and clears the game.
            CurrentState = GameState.Lost;
        }

        /// <summary>
        /// Clears all of the current game settings back to level 1.
        /// </summary>
        protected void ClearGameSettings()
        {
            // Game reset to level 1: the level reset first, then score, difficulty timing and fuse
            // totals; CurrentLevelForDesc is left for the rating text.
            ClearLevelSettings();
            CurrentLevel = 1;
            DifficultySet = false;
            PrevLevelScore = 0;
            Score = 0;
            TotalScore = 0;
            FusesBlown = 0;
            FusesBlown2 = 0;
            FusesBlownTotal = 0;
            FuseTestComplete = false;
            LastChanceRoundActivated = false;
        }

        /// <summary>
        /// Clears the current level setting of the game to its base level.
        /// </summary>
        protected void ClearLevelSettings()
        {
            increment = 0;
            clickedtotal = 0;
            clickedtotal2 = 0;
            Oldscore = 0;
            totalscoreadded = false;
            // Dropped here and recreated by the first Playing frame, which ReactionInitSet = false
            // below triggers, so no time may be added between this reset and that frame.
            ReactionTimes = null;
            ReactionInitSet = false;
            CurrentLight = 0;
            ChipMunkRound = 0;
            timeSinceLastFrame = 0.0;
            MissedChipmonks = 0;
            NumberOfButtonClicks = 0;
            MaxButtonsReached = false;
            // Also stops rumble and the hit sound, then puts every ball, chipmunk and the super
            // chipmunk back to their start frames.
            GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
            HitChipMunk.Stop();
            ResetXmasBalls();
            ResetChipMunks();
            ResetSuperChipMunks();
        }

        /// <summary>
        /// Resets the X values in the image used for the balls.
        /// </summary>
        public void ResetXmasBalls()
        {
            for (int a = 0; a < 8; a++)
            {
                // Frame X 0 on every ball, undoing the 93 set for a popped-up ball or a blown
                // fuse.
                XmasBalls[a].imageview.X = 0;
            }
        }

        /// <summary>
        /// Resets the X & Y values in the image used for the chipmunks.
        /// </summary>
        public void ResetChipMunks()
        {
            // First frame and first row for every chipmunk, then the timers and reaction counter
            // of the current light.
            for (int a = 0; a < 8; a++)
            {
                ChipMunks[a].imageview.X = 0;
                ChipMunks[a].imageview.Y = 0;
            }

            reactioncounter = 0;
            AnimationSpeed = 0;
            AnimationSpeed2 = 0;
            aliveseconds = 0.0;
        }

        /// <summary>
        /// Resets the X & Y values in the image used for the super chipmunks.
        /// </summary>
        public void ResetSuperChipMunks()
        {
            // Back to X 684, the start point of every run, with both runs' flags, hit counts and
            // timers cleared for the new level.
            this.SuperChipMunk.Position.X = 684;
            this.SuperChipMunk.imageview.X = 0;
            this.SuperChipMunk.imageview.Y = 0;
            SuperChipOneDead = false;
            SuperChipTwoDead = false;
            SuperRound1TimedOut = false;
            SuperRound2TimedOut = false;
            superreactioncounter = 0;
            superclickedtotal = 0;
            superclickedtotal2 = 0;
            SuperAliveTime = 0.0;
            SuperAliveTime2 = 0.0;
            SuperAnimationSpeed = 0;
            SuperAnimationSpeed2 = 0;
        }

        /// <summary>
        /// Updates all of the main round behaviour.
        /// </summary>
        protected void UpdatePlayingGame(GameTime gameTime)
        {
            // Marks Playing as the screen to resume after Pause.
            PreviousState = PrevGameState.Playing;
            // Cleared every frame, so the next Lost screen saves a high score again.
            HighScoreSaved = false;
            
            // The guide and trial checks switch screens, but the rest of this frame's update still
            // runs.
            if (Guide.IsVisible)
            {
                GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
                CurrentState = GameState.Paused;
            }

            // Trial games stop after level 5.
            if (Guide.IsTrialMode && CurrentLevel > 5)
            {
                GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
                CurrentState = GameState.TrialGame;
            }

            // Recreates the reaction list on the first Playing frame after ClearLevelSettings
            // nulled it.
            if (!ReactionInitSet)
            {
                ReactionTimes = new List<double>();
                ReactionInitSet = true;
            }

            // Difficulty sets the starting delay (seconds) and on-screen time (timealive) once per
            // game, and every frame the misses allowed and the points per hit, ChipMunk.PointValue
            // being shared by all chipmunks. Unknown names leave the level's own values.
            switch (Title.DifficultySetting)
            {
                case "Easy":
                    if (DifficultySet == false)
                    {
                        Levels[0].seconds = 3.2;
                        Levels[0].timealive = 2.6;
                        DifficultySet = true;
                    }

                    Levels[0].AllowableMissedTotal = 5;
                    ChipMunk.PointValue = 5;
                    break;

                case "Medium":
                    if (DifficultySet == false)
                    {
                        Levels[0].seconds = 2.8;
                        Levels[0].timealive = 2.2;
                        DifficultySet = true;
                    }

                    Levels[0].AllowableMissedTotal = 3;
                    ChipMunk.PointValue = 10;
                    break;

                case "Hard":
                    if (DifficultySet == false)
                    {
                        Levels[0].seconds = 1.9;
                        Levels[0].timealive = 1.6;
                        DifficultySet = true;
                    }

                    Levels[0].AllowableMissedTotal = 2;
                    ChipMunk.PointValue = 15;
                    break;

                default:
                    break;
            }
          
            // Every Playing frame resets the last-chance round, so it always starts fresh at swap
            // 0, with the overlay on its first frame, the chipmunk back at the left and the
            // message empty.
            LevelLoaded = false;
            swapincrement = 0;
            LastChanceRoundActivated = false;
            LastOverlayView.Y = 0;
            LastChanceBalls[0].imageview.X = -258;
            LastChanceBalls[1].imageview.X = -258;
            LastChanceBalls[2].imageview.X = -258;
            LastChanceChipmunk.Position.X = 81;
            chipmunkarrived = false;
            LastChanceMessage = "";
            // Drawn every Playing frame, so the start ball for the next last chance is whichever
            // was drawn on the final frame before the switch.
            SetChipmunkInBall();

            // Fuse graphic row: 0 to 3 blown fuses select Y 0, 44, 88 or 132, and larger totals
            // keep the row already set.
            switch (FusesBlownTotal)
            {
                case 0:
                    FuseView.Y = 0;
                    break;
                case 1:
                    FuseView.Y = 44;
                    break;
                case 2:
                    FuseView.Y = 88;
                    break;
                case 3:
                    FuseView.Y = 132;
                    break;
                default:
                    break;
            }

            // End-of-level checks, skipped on the first frame after setup. Order matters: too many
            // misses is checked before clearing the last light, and both before the fuses. On
            // Medium 3 misses are allowed, so the fourth leads to Lost.
            if (!RoundJustStarted)
            {
                if (MissedChipmonks > Levels[0].AllowableMissedTotal)
                {
                    CurrentState = GameState.Lost;
                    return;
                }

                // Returning here also keeps the Rounds lookup below from reading past the last
                // light.
                if (increment >= Levels[0].LightsPerRound)
                {
                    CurrentState = GameState.Won;
                    return;
                }

                if (FusesBlownTotal > 3)
                {
                    CurrentState = GameState.LastChance;
                    return;
                }

            }
            else
            {
                if (RoundJustStarted)
                {
                    CurrentState = GameState.Playing;
                }
            }
            
            // From the next frame on the end checks apply.
            RoundJustStarted = false;
            PausedGameMenuComplete = false;
            
            // Start or Enter pauses, though the rest of this frame still runs.
            if (GamePadState.Buttons.Start == ButtonState.Pressed || KeyboardState.IsKeyDown(Keys.Enter))
            {
                CurrentState = GameState.Paused;
            }

            ChipMunkRound = Levels[0].Rounds[increment];

            IsMultiChipmunkInRound(ChipMunkRound);
            
            // Single chipmunk: the light waits Levels[0].seconds, then the chipmunk is up for
            // Levels[0].timealive while its ball shows frame 93.
            if (MultipleChipmunksThisRound == false)
            {
                timeSinceLastFrame += gameTime.ElapsedGameTime.TotalSeconds;

                if (timeSinceLastFrame >= Levels[0].seconds)
                {
                    StartedRound = true; 
                    reactioncounter += gameTime.ElapsedGameTime.TotalSeconds;
                    XmasBalls[ChipMunkRound].imageview.X = 93;
                    AnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;

                    if (ChipOneDead == false)
                    {
                        if (AnimationSpeed >= 25)
                        {
                            // Pop-up animation: one 146-pixel frame per 25 milliseconds, held on
                            // the last frame at X 1752, the thirteenth.
                            ChipMunks[ChipMunkRound].imageview.X += 146;
                            if (ChipMunks[ChipMunkRound].imageview.X >= 1752)
                            {
                                ChipMunks[ChipMunkRound].imageview.X = 1752;
                            }
                            AnimationSpeed = 0;
                        }
                    }
                    else if (ChipOneDead == true)
                    {
                        // The hit animation switches to row Y 134 at frame 0 once, then advances
                        // every 30 milliseconds and loops from X 1898 back to 146.
                        if (ChipOneHitAnimationDone == false)
                        {
                            ChipMunks[ChipMunkRound].imageview.Y = 134;
                            ChipMunks[ChipMunkRound].imageview.X = 0;
                        }

                        if (AnimationSpeed >= 30)
                        {
                            ChipMunks[ChipMunkRound].imageview.X += 146;
                            if (ChipMunks[ChipMunkRound].imageview.X >= 1898)
                            {
                                ChipMunks[ChipMunkRound].imageview.X = 146;
                            }
                            AnimationSpeed = 0;
                            ChipOneHitAnimationDone = true;
                        }
                    }

                    aliveseconds += gameTime.ElapsedGameTime.TotalSeconds;
                    // The needed button is assigned before scoring, since the scoring compares
                    // presses with KeyAssignment.
                    if (PlayingOnXbox == true)
                    {
                        XboxAssignKeys(ChipMunkRound);
                        AddXboxScore(gameTime, ChipMunkRound, 0);
                    }
                    if (PlayingOnXbox == false)
                    {
                        AssignKeys(ChipMunkRound);
                        AddScore(gameTime, ChipMunkRound, 0);
                    }

                    // Light over: the sprite is reset and ResetRoundVariables moves on. A light
                    // with no score change and no blown fuse counts as one miss; a wrong press
                    // leaves FusesBlown at 1, so it costs a fuse instead of a miss.
                    if (aliveseconds >= Levels[0].timealive)
                    {
                        ChipMunks[ChipMunkRound].imageview = new Rectangle(0, 0, 146, 134);
                        ChipOneHitAnimationDone = false;
                        ResetRoundVariables();
                        GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
                        HitChipMunk.Stop();
                        if (Oldscore == Score && FusesBlown == 0)
                        {
                            if (SoundEffectsOn)
                            {
                                MissedChipMunk.Volume = SoundEffectVolume;
                                MissedChipMunk.Play();
                            }
                            MissedChipmonks += 1;
                        }
                        Oldscore = Score;
                        FusesBlown = 0;
                        FusesBlown2 = 0;
                        FuseTestComplete = false;


                    }
                }
            }
             
            if (MultipleChipmunksThisRound == true)
            {
                
            // Grab the 1st digit number 
                int FirstChipMunk = Math.Abs(ChipMunkRound);
                while (FirstChipMunk >= 10)
                {
                 FirstChipMunk /= 10;
                }

            // Grab the 2nd digit number
                int SecondChipMunk = Convert.ToInt16(ChipMunkRound.ToString().Substring(1, 1));
                
                timeSinceLastFrame += gameTime.ElapsedGameTime.TotalSeconds;

                // Both chipmunks share one pop-up time but have their own animation timers and hit
                // flags.
                if (timeSinceLastFrame >= Levels[0].seconds)
                {
                    StartedRound = true;
                    reactioncounter += gameTime.ElapsedGameTime.TotalSeconds;
                    XmasBalls[FirstChipMunk].imageview.X = 93;
                    XmasBalls[SecondChipMunk].imageview.X = 93;
                    AnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
                    AnimationSpeed2 += gameTime.ElapsedGameTime.Milliseconds;

                    if (ChipOneDead == false)
                    {

                        if (AnimationSpeed >= 25)
                        {
                            ChipMunks[FirstChipMunk].imageview.X += 146; 
                            if (ChipMunks[FirstChipMunk].imageview.X >= 1752)
                            {
                                ChipMunks[FirstChipMunk].imageview.X = 1752; 
                            }
                            AnimationSpeed = 0;
                        }
                    } 
                    else if (ChipOneDead == true) 
                    {
                        if (ChipOneHitAnimationDone == false)
                        {
                            ChipMunks[FirstChipMunk].imageview.Y = 134; 
                            ChipMunks[FirstChipMunk].imageview.X = 0;
                        }

                        if (AnimationSpeed >= 30)
                        {
                            ChipMunks[FirstChipMunk].imageview.X += 146; 
                            if (ChipMunks[FirstChipMunk].imageview.X >= 1898)
                            {
                                ChipMunks[FirstChipMunk].imageview.X = 146; 
                            }
                            AnimationSpeed = 0;
                            ChipOneHitAnimationDone = true;
                        }
                    }

                    if (ChipTwoDead == false)
                    {
                        if (AnimationSpeed2 >= 25)
                        {
                            ChipMunks[SecondChipMunk].imageview.X += 146;
                            if (ChipMunks[SecondChipMunk].imageview.X >= 1752)
                            {
                                ChipMunks[SecondChipMunk].imageview.X = 1752;
                            }
                            AnimationSpeed2 = 0;
                        }
                    } 
                    else if (ChipTwoDead == true)
                    {
                        if (ChipTwoHitAnimationDone == false)
                        {
                            ChipMunks[SecondChipMunk].imageview.Y = 134;
                            ChipMunks[SecondChipMunk].imageview.X = 0;
                        }

                        if (AnimationSpeed2 >= 30)
                        {
                            ChipMunks[SecondChipMunk].imageview.X += 146;
                            if (ChipMunks[SecondChipMunk].imageview.X >= 1898)
                            {
                                ChipMunks[SecondChipMunk].imageview.X = 146;
                            }
                            AnimationSpeed2 = 0;
                            ChipTwoHitAnimationDone = true;
                        }
                    }
                    
                    aliveseconds += gameTime.ElapsedGameTime.TotalSeconds;
                    if (PlayingOnXbox == true)
                    {
                        XboxAssignKeys(FirstChipMunk);
                        XboxAssignKeys2(SecondChipMunk);
                        AddXboxScore(gameTime, FirstChipMunk, SecondChipMunk);

                    }
                    if (PlayingOnXbox == false)
                    {
                        AssignKeys(FirstChipMunk);
                        AssignKeys2(SecondChipMunk);
                        AddScore(gameTime, FirstChipMunk, SecondChipMunk);
                    }
                   
                    // Pair light over: both sprites reset and ResetRoundVariables moves on.
                    // Nothing scored and no fuse gives two misses; one hit with no fuse, or no hit
                    // with one fuse, gives one. With PointValue 10, Oldscore 50 and Score 60 and
                    // no fuse, one miss is added.
                    if (aliveseconds >= Levels[0].timealive)
                    {
                        ChipMunks[FirstChipMunk].imageview = new Rectangle(0, 0, 146, 134);
                        ChipMunks[SecondChipMunk].imageview = new Rectangle(0, 0, 146, 134);
                        ChipOneHitAnimationDone = false;
                        ChipTwoHitAnimationDone = false;
                        HitChipMunk.Stop();
                        HitChipMunk2.Stop();
                        GamePad.SetVibration(PlayerOne, 0.0f, 0.0f);
                        ResetRoundVariables();
                        
                        if (Oldscore == Score && FusesBlown == 0)
                        {
                            if (SoundEffectsOn)
                            {
                                MissedChipMunk.Volume = SoundEffectVolume;
                                MissedChipMunk.Play();
                            }
                            MissedChipmonks += 2;
                        }

                        if ((Score - Oldscore == ChipMunk.PointValue && FusesBlown == 0) || (Oldscore == Score && FusesBlown == 1))
                        {
                            if (SoundEffectsOn)
                            {
                                MissedChipMunk.Volume = SoundEffectVolume;
                                MissedChipMunk.Play();
                            }
                            MissedChipmonks += 1;
                        }
                        Oldscore = Score;
                        FusesBlown = 0;
                        FusesBlown2 = 0;
                        FuseTestComplete = false;


                    }
                } 
            }

            // Super Chipmunk Controls
            if (Levels[0].AllowSuperChipmunk == true)
            {
                // Levels that allow it run the super chipmunk alongside the normal lights every
                // frame.
                UpdateSuperChipmunk(gameTime);
            }
        }

        /// <summary>
        /// Resets the current round to its base level.
        /// </summary>
        public void ResetRoundVariables()
        {
            // Moves on to the next light. Timers are reduced rather than zeroed:
            // timeSinceLastFrame keeps running through the pop-up, so on Medium it is about 5.0
            // when the light ends and 2.2 after subtracting 2.8, and the next chipmunk appears
            // about 0.6 seconds later.
            for (int a = 0; a < 8; a++)
            {
                XmasBalls[a].imageview.X = 0;
                ChipMunks[a].imageview.X = 0;
                ChipMunks[a].imageview.Y = 0;
            }
            aliveseconds -= Levels[0].timealive;
            timeSinceLastFrame -= Levels[0].seconds;
            // increment and CurrentLight advance together; the win check and the super chipmunk
            // thresholds read them.
            increment += 1;
            CurrentLight += 1;
            clickedtotal = 0;
            clickedtotal2 = 0;
            NumberOfButtonClicks = 0;
            MaxButtonsReached = false;
            reactioncounter = 0;
            StartedRound = false;
            ChipOneDead = false;
            ChipTwoDead = false;
            SuperChipOneHitAnimationDone = false;
            SuperChipTwoHitAnimationDone = false;

            }

        /// <summary>
        /// Updates Super Chipmunk behaviour.
        /// </summary>
        private void UpdateSuperChipmunk(GameTime gameTime)
        {
            // Refreshes the light thresholds, then advances both run timers; the single-runner
            // branch reads JumpRoundMulti[0] and the two-runner branch [0] and [1].
            SuperChipmunkJumpRound();
            SuperAnimationSpeed += gameTime.ElapsedGameTime.Milliseconds;
            SuperAnimationSpeed2 += gameTime.ElapsedGameTime.Milliseconds;

            // One runner: from the threshold light on it runs right from X 684 by ChipmunkSpeed
            // each 25 milliseconds, cycling run frames 155 to 775.
            if (Levels[0].NumSuperChipmunks == 1)
            {
                if (CurrentLight >= Levels[0].JumpRoundMulti[0])
                {
                    superreactioncounter += gameTime.ElapsedGameTime.TotalSeconds;

                    if (SuperChipOneDead == false && SuperRound1TimedOut == false)
                    {
                        if (SuperChipFlipped == true)
                        {
                            this.SuperChipMunk.SuperEffects = SpriteEffects.None;
                            SuperChipFlipped = false;
                        }

                        if (SuperAnimationSpeed >= 25)
                        {
                            this.SuperChipMunk.Position.X += ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            this.SuperChipMunk.imageview.Y = 0;
                            this.SuperChipMunk.imageview.X += 155;
                            if (this.SuperChipMunk.imageview.X >= 930)
                            {
                                this.SuperChipMunk.imageview.X = 155;
                            }
                            SuperAnimationSpeed = 0;
                        }
                    
                    }
                    else if (SuperChipOneDead == true)
                    {
                        // Once hit it is flipped, switches to row 125 and runs back left; hit
                        // frames cycle while X is above 730, and below 720 it shows frame 0 of the
                        // first row.
                        SuperAliveTime += gameTime.ElapsedGameTime.TotalSeconds;
                        
                        if (SuperAnimationSpeed >= 25)
                        {
                            if (SuperChipOneHitAnimationDone == false)
                            {
                                this.SuperChipMunk.imageview.Y = 125;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.SuperEffects = SpriteEffects.FlipHorizontally;
                                SuperChipFlipped = true;                                                                                
                                SuperChipOneHitAnimationDone = true;
                            }

                            this.SuperChipMunk.Position.X -= ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            if (this.SuperChipMunk.Position.X > 730)
                            {
                                this.SuperChipMunk.imageview.X += 155;
                                if (this.SuperChipMunk.imageview.X >= 1860)
                                {
                                    this.SuperChipMunk.imageview.X = 0;
                                }
                            }
                            else if (this.SuperChipMunk.Position.X < 720)
                            {
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.imageview.Y = 0;
                            }

                            SuperAnimationSpeed = 0;
                        }
                    }

                    // Any fresh press of Space, a shoulder button or a trigger hits the runner, at
                    // most maxbuttonpresses times per runner per level, until it has run off
                    // screen. These counters are reset in ResetSuperChipMunks.
                    if ((KeyboardState.IsKeyDown(Keys.Space) ||
                        GamePadState.Buttons.RightShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.RightTrigger) ||
                        GamePadState.Buttons.LeftShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.LeftTrigger)) &&
                        superclickedtotal < Levels[0].maxbuttonpresses && SuperRound1TimedOut == false &&
                        (IsNewKeyPress(Keys.Space) ||
                        (GamePadState.Buttons.RightShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.RightShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.RightTrigger) && PrevGamePadState.IsButtonUp(Buttons.RightTrigger)) ||
                        (GamePadState.Buttons.LeftShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.LeftShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.LeftTrigger) && PrevGamePadState.IsButtonUp(Buttons.LeftTrigger))))
                    {
                        if (SoundEffectsOn)
                        {
                            SuperChipmunkHit.Volume = SoundEffectVolume;
                            SuperChipmunkHit.Play();
                        }

                        // Super hits score SuperChipmunkValue and record their reaction time in
                        // the same list as normal hits.
                        Score += ChipmunkChristmas.SuperChipMunk.SuperChipmunkValue;
                        superclickedtotal += 1;
                        SuperChipOneDead = true;
                        ReactionTimes.Add(superreactioncounter);
                        superreactioncounter = 0;
                    }
                    
                    if (SuperChipOneDead == false)
                    {

                        // An unhit runner passing X 1280 counts as a miss, returns to 684 and
                        // times out, ending that run for the level.
                        if (this.SuperChipMunk.Position.X > 1280)
                            {
                                if (SoundEffectsOn)
                                {
                                    MissedChipMunk.Volume = SoundEffectVolume;
                                    MissedChipMunk.Play();
                                }

                                this.SuperChipMunk.imageview.Y = 0;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.Position.X = 684;
                                MissedChipmonks += 1;
                                SuperRound1TimedOut = true;
                                SuperChipOneHitAnimationDone = false;
                                SuperAliveTime = 0.0;
                            }
                    }
                }
            }
                // Two runners share one sprite: the first runs from light JumpRoundMulti[0] until
                // JumpRoundMulti[1], the second from JumpRoundMulti[1] on, each with its own
                // timer, hit flag and time-out flag.
                if (Levels[0].NumSuperChipmunks > 1)
                {
                if (CurrentLight >= Levels[0].JumpRoundMulti[0] && CurrentLight < Levels[0].JumpRoundMulti[1])
                {
                    superreactioncounter += gameTime.ElapsedGameTime.TotalSeconds;

                    if (SuperChipOneDead == false && SuperRound1TimedOut == false)
                    {
                        if (SuperChipFlipped == true)
                        {
                            this.SuperChipMunk.SuperEffects = SpriteEffects.None;
                            SuperChipFlipped = false;
                        }
                        if (SuperAnimationSpeed >= 25)
                        {
                            this.SuperChipMunk.Position.X += ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            this.SuperChipMunk.imageview.Y = 0;
                            this.SuperChipMunk.imageview.X += 155;
                            if (this.SuperChipMunk.imageview.X >= 930)
                            {
                                this.SuperChipMunk.imageview.X = 155;
                            }
                            SuperAnimationSpeed = 0;
                        }

                    }
                    else if (SuperChipOneDead == true)
                    {
                        SuperAliveTime += gameTime.ElapsedGameTime.TotalSeconds;
                        
                        if (SuperAnimationSpeed >= 25)
                        {
                            if (SuperChipOneHitAnimationDone == false)
                            {
                                this.SuperChipMunk.imageview.Y = 125;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.SuperEffects = SpriteEffects.FlipHorizontally;
                                SuperChipFlipped = true;
                                SuperChipOneHitAnimationDone = true;
                            }

                            this.SuperChipMunk.Position.X -= ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            if (this.SuperChipMunk.Position.X > 730)
                            {
                                this.SuperChipMunk.imageview.X += 155;
                                if (this.SuperChipMunk.imageview.X >= 1860)
                                {
                                    this.SuperChipMunk.imageview.X = 0;
                                }
                            }
                            else if (this.SuperChipMunk.Position.X < 720)
                            {
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.imageview.Y = 0;
                                // Here a hit first runner is also put back at X 684 once it is
                                // left of 720, ready for the second run.
                                this.SuperChipMunk.Position.X = 684;
                            }

                            SuperAnimationSpeed = 0;
                        }
                    }


                    if ((KeyboardState.IsKeyDown(Keys.Space) ||
                        GamePadState.Buttons.RightShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.RightTrigger) ||
                        GamePadState.Buttons.LeftShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.LeftTrigger)) &&
                        superclickedtotal < Levels[0].maxbuttonpresses && SuperRound1TimedOut == false &&
                        (IsNewKeyPress(Keys.Space) ||
                        (GamePadState.Buttons.RightShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.RightShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.RightTrigger) && PrevGamePadState.IsButtonUp(Buttons.RightTrigger)) ||
                        (GamePadState.Buttons.LeftShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.LeftShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.LeftTrigger) && PrevGamePadState.IsButtonUp(Buttons.LeftTrigger))))
                    {
                        if (SoundEffectsOn)
                        {
                            SuperChipmunkHit.Volume = SoundEffectVolume;
                            SuperChipmunkHit.Play();
                        }

                        Score += ChipmunkChristmas.SuperChipMunk.SuperChipmunkValue;
                        superclickedtotal += 1;
                        SuperChipOneDead = true;
                        ReactionTimes.Add(superreactioncounter);
                        superreactioncounter = 0;
                    }

                    if (SuperChipOneDead == false)
                    {
                        if (this.SuperChipMunk.Position.X > 1280)
                            {
                                if (SoundEffectsOn)
                                {
                                    MissedChipMunk.Volume = SoundEffectVolume;
                                    MissedChipMunk.Play();
                                }

                                this.SuperChipMunk.imageview.Y = 0;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.Position.X = 684;
                                MissedChipmonks += 1;
                                SuperRound1TimedOut = true;
                                SuperChipOneHitAnimationDone = false;
                                SuperAliveTime = 0.0;
                            }
                    } 
                }

                if (CurrentLight >= Levels[0].JumpRoundMulti[1])
                {
                    // Second run with the same movement, hit and miss rules, tracked by
                    // SuperAnimationSpeed2, SuperChipTwoDead and SuperRound2TimedOut;
                    // superreactioncounter is zeroed only by a hit, so it keeps counting from the
                    // first window if that runner was missed.
                    superreactioncounter += gameTime.ElapsedGameTime.TotalSeconds;

                    if (SuperChipTwoDead == false && SuperRound2TimedOut == false)
                    {
                        if (SuperChipFlipped == true)
                        {
                            this.SuperChipMunk.SuperEffects = SpriteEffects.None;
                            SuperChipFlipped = false;
                        }
                        if (SuperAnimationSpeed2 >= 25)
                        {
                            this.SuperChipMunk.Position.X += ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            this.SuperChipMunk.imageview.Y = 0;
                            this.SuperChipMunk.imageview.X += 155;
                            if (this.SuperChipMunk.imageview.X >= 930)
                            {
                                this.SuperChipMunk.imageview.X = 155;
                            }
                            SuperAnimationSpeed2 = 0;
                        }

                    }
                    else if (SuperChipTwoDead == true)
                    {
                        SuperAliveTime2 += gameTime.ElapsedGameTime.TotalSeconds;
                        
                        if (SuperAnimationSpeed2 >= 25)
                        {
                            if (SuperChipTwoHitAnimationDone == false)
                            {
                                this.SuperChipMunk.imageview.Y = 125;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.SuperEffects = SpriteEffects.FlipHorizontally;
                                SuperChipFlipped = true;
                                SuperChipTwoHitAnimationDone = true;
                            }

                            this.SuperChipMunk.Position.X -= ChipmunkChristmas.SuperChipMunk.ChipmunkSpeed;
                            if (this.SuperChipMunk.Position.X > 730)
                            {
                                this.SuperChipMunk.imageview.X += 155;
                                if (this.SuperChipMunk.imageview.X >= 1860)
                                {

                                    this.SuperChipMunk.imageview.X = 0;
                                }
                            }
                            else if (this.SuperChipMunk.Position.X < 720)
                            {
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.imageview.Y = 0;
                            }

                            SuperAnimationSpeed2 = 0;
                        }
                    }


                    // Capped by superclickedtotal2, so the second run has its own hit limit.
                    if ((KeyboardState.IsKeyDown(Keys.Space) ||
                        GamePadState.Buttons.RightShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.RightTrigger) ||
                        GamePadState.Buttons.LeftShoulder == ButtonState.Pressed ||
                        GamePadState.IsButtonDown(Buttons.LeftTrigger)) &&
                        superclickedtotal2 < Levels[0].maxbuttonpresses && SuperRound2TimedOut == false &&
                        (IsNewKeyPress(Keys.Space) ||
                        (GamePadState.Buttons.RightShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.RightShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.RightTrigger) && PrevGamePadState.IsButtonUp(Buttons.RightTrigger)) ||
                        (GamePadState.Buttons.LeftShoulder == ButtonState.Pressed && PrevGamePadState.Buttons.LeftShoulder == ButtonState.Released) ||
                        (GamePadState.IsButtonDown(Buttons.LeftTrigger) && PrevGamePadState.IsButtonUp(Buttons.LeftTrigger))))
                    {
                        if (SoundEffectsOn)
                        {
                            SuperChipmunkHit.Volume = SoundEffectVolume;
                            SuperChipmunkHit.Play();
                        }

                        Score += ChipmunkChristmas.SuperChipMunk.SuperChipmunkValue;
                        superclickedtotal2 += 1;
                        SuperChipTwoDead = true;
                        ReactionTimes.Add(superreactioncounter);
                        superreactioncounter = 0;
                    }

                    if (SuperChipTwoDead == false)
                    {
                        if (this.SuperChipMunk.Position.X > 1280)
                            {
                                if (SoundEffectsOn)
                                {
                                    MissedChipMunk.Volume = SoundEffectVolume;
                                    MissedChipMunk.Play();
                                }

                                this.SuperChipMunk.imageview.Y = 0;
                                this.SuperChipMunk.imageview.X = 0;
                                this.SuperChipMunk.Position.X = 684;
                                MissedChipmonks += 1;
                                SuperRound2TimedOut = true;
                                SuperChipTwoHitAnimationDone = false;
                                SuperAliveTime2 = 0.0;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates a round of multiple super chipmunks in one round.
        /// </summary>
        public void SuperChipmunkJumpRound()
        {
            // Thresholds come from LightsPerRound by integer division: with 22 lights two runners
            // start at lights 5 and 15 (22 / 4 = 5, 5 * 3 = 15), and a single runner at light 11.
            if (Levels[0].NumSuperChipmunks > 1)
            {
                Levels[0].JumpRoundMulti.Add(Math.Abs(Levels[0].LightsPerRound / 4));
                Levels[0].JumpRoundMulti.Add(Math.Abs((Levels[0].LightsPerRound / 4) * 3));
            }
            else if (Levels[0].NumSuperChipmunks == 1)
            {
                Levels[0].JumpRoundMulti.Add(Math.Abs(Levels[0].LightsPerRound / 2));
            }
        }

        /// <summary>
        /// Actions that assigning keys.
        /// </summary>
        protected void AssignKeys(int assignval)
        {
            // Chipmunk index to colour repeats every four (0 and 4 blue, 1 and 5 green, 2 and 6
            // red, 3 and 7 yellow), then colour to arrow: yellow Up, red Down, blue Left, green
            // Right. An index outside 0 to 7 keeps the colour from the previous call.
            switch (assignval)
            {
                case 0:
                    SelectedColour = "Blue";
                    break;
                case 1:
                    SelectedColour = "Green";
                    break;
                case 2:
                    SelectedColour = "Red";
                    break;
                case 3:
                    SelectedColour = "Yellow";
                    break;
                case 4:
                    SelectedColour = "Blue";
                    break;
                case 5:
                    SelectedColour = "Green";
                    break;
                case 6:
                    SelectedColour = "Red";
                    break;
                case 7:
                    SelectedColour = "Yellow";
                    break;
            }

            if (SelectedColour == "Yellow")
            {
                KeyAssignment = "Up";
            }

            if (SelectedColour == "Red")
            {
                KeyAssignment = "Down";
            }

            if (SelectedColour == "Blue")
            {
                KeyAssignment = "Left";
            }

            if (SelectedColour == "Green")
            {
                KeyAssignment = "Right";
            }
        }


        /// <summary>
        /// Second set of actions that assigning keys.
        /// </summary>
        protected void AssignKeys2(int assignval)
        {
            // Same mapping for the second chipmunk, written to KeyAssignment2.
            switch (assignval)
            {
                case 0:
                    SelectedColour = "Blue";
                    break;
                case 1:
                    SelectedColour = "Green";
                    break;
                case 2:
                    SelectedColour = "Red";
                    break;
                case 3:
                    SelectedColour = "Yellow";
                    break;
                case 4:
                    SelectedColour = "Blue";
                    break;
                case 5:
                    SelectedColour = "Green";
                    break;
                case 6:
                    SelectedColour = "Red";
                    break;
                case 7:
                    SelectedColour = "Yellow";
                    break;
            }

            if (SelectedColour == "Yellow")
            {
                KeyAssignment2 = "Up";
            }

            if (SelectedColour == "Red")
            {
                KeyAssignment2 = "Down";
            }

            if (SelectedColour == "Blue")
            {
                KeyAssignment2 = "Left";
            }

            if (SelectedColour == "Green")
            {
                KeyAssignment2 = "Right";
            }
        }

        /// <summary>
        /// Actions that assigning keys to the XBOX controller.
        /// </summary>
        protected void XboxAssignKeys(int assignval)
        {
            // Same colour cycle, mapped to the controller face button of that colour: yellow Y,
            // red B, blue X, green A.
            switch (assignval)
            {
                case 0:
                    SelectedColour = "Blue";
                    break;
                case 1:
                    SelectedColour = "Green";
                    break;
                case 2:
                    SelectedColour = "Red";
                    break;
                case 3:
                    SelectedColour = "Yellow";
                    break;
                case 4:
                    SelectedColour = "Blue";
                    break;
                case 5:
                    SelectedColour = "Green";
                    break;
                case 6:
                    SelectedColour = "Red";
                    break;
                case 7:
                    SelectedColour = "Yellow";
                    break;
            }

            if (SelectedColour == "Yellow")
            {
                KeyAssignment = "Y";
            }

            if (SelectedColour == "Red")
            {
                KeyAssignment = "B";
            }

            if (SelectedColour == "Blue")
            {
                KeyAssignment = "X";
            }

            if (SelectedColour == "Green")
            {
                KeyAssignment = "A";
            }
        }


        /// <summary>
        /// Second set of Actions that assigning keys to the XBOX controller.
        /// </summary>
        protected void XboxAssignKeys2(int assignval)
        {
            // Second-chipmunk version, written to KeyAssignment2.
            switch (assignval)
            {
                case 0:
                    SelectedColour = "Blue";
                    break;
                case 1:
                    SelectedColour = "Green";
                    break;
                case 2:
                    SelectedColour = "Red";
                    break;
                case 3:
                    SelectedColour = "Yellow";
                    break;
                case 4:
                    SelectedColour = "Blue";
                    break;
                case 5:
                    SelectedColour = "Green";
                    break;
                case 6:
                    SelectedColour = "Red";
                    break;
                case 7:
                    SelectedColour = "Yellow";
                    break;
            }

            if (SelectedColour == "Yellow")
            {
                KeyAssignment2 = "Y";
            }

            if (SelectedColour == "Red")
            {
                KeyAssignment2 = "B";
            }

            if (SelectedColour == "Blue")
            {
                KeyAssignment2 = "X";
            }

            if (SelectedColour == "Green")
            {
                KeyAssignment2 = "A";
            }
        }

        /// <summary>
        /// Uses keyboard to decide how much the score can be added to overall score.
        /// Xbox controller can be used instead of keyboard.
        /// </summary>
        private void AddScore(GameTime gameTime, int ChipMunkRound_1, int ChipMunkRound_2)
        {
            // Keyboard scoring. TooManyButtonPresses runs first and adds a fuse per new arrow
            // press; a press on the assigned key then scores and clears FusesBlown, so only wrong
            // presses leave a fuse for TestFuse. Down for a red ball gives 1 then 0; Up instead
            // leaves 1 and TestFuse blows it.
            if (MultipleChipmunksThisRound == false)
            {
                TooManyButtonPresses();
                if (MaxButtonsReached == false)
                {
                    if (KeyboardState.IsKeyDown(Keys.Up) && KeyAssignment == "Up" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Up))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Down) && KeyAssignment == "Down" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Down))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Left) && KeyAssignment == "Left" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Left))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Right) && KeyAssignment == "Right" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Right))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }
                    
                    if (MaxButtonsReached == true)
                    {
                        FusesBlown -= 1;
                    }

                    TestFuse();
                }
            }

            // Pair version: each chipmunk has its own assigned key, counter and hit sound. A hit
            // turns FusesBlown 1 into 0 and 2 into 1, taking back the fuse its own press added, so
            // one right and one wrong press leave a single fuse.
            if (MultipleChipmunksThisRound == true)
            {
                TooManyButtonPresses();
                if (MaxButtonsReached == false)
                {
                    if (KeyboardState.IsKeyDown(Keys.Up) && KeyAssignment == "Up" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Up))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Down) && KeyAssignment == "Down" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Down))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Left) && KeyAssignment == "Left" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Left))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Right) && KeyAssignment == "Right" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Right))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }
                    
                    // Second-chipmunk keys, checked against KeyAssignment2 and capped by
                    // clickedtotal2.
                    if (KeyboardState.IsKeyDown(Keys.Up) && KeyAssignment2 == "Up" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Up))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Down) && KeyAssignment2 == "Down" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Down))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Left) && KeyAssignment2 == "Left" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Left))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (KeyboardState.IsKeyDown(Keys.Right) && KeyAssignment2 == "Right" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (IsNewKeyPress(Keys.Right))
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (MaxButtonsReached == true)
                    {
                        FusesBlown -= 1;
                    }

                    MathHelper.Clamp(FusesBlown, 0, 2);
                    MathHelper.Clamp(FusesBlown2, 0, 1);
                    TestFuse();
                }
            }

        }

        /// <summary>
        /// Uses states of the XBOX 360 controller to recognize y, x, b and a buttons pressed.
        /// </summary>
        private void AddXboxScore(GameTime gameTime, int ChipMunkRound, int ChipMunkRound2)
        {
            // Gamepad scoring, with the same fuse bookkeeping as AddScore plus a short rumble on
            // each hit; the light end and the reset methods stop the rumble.
            if (MultipleChipmunksThisRound == false)
            {
                TooManyButtonPresses_Xbox();
                if (MaxButtonsReached == false)
                {
                    // Each button is checked twice, held and assigned, then newly pressed this
                    // frame, so holding it scores only once.
                    if (GamePadState.Buttons.Y == ButtonState.Pressed && KeyAssignment == "Y" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (GamePadState.Buttons.B == ButtonState.Pressed && KeyAssignment == "B" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (GamePadState.Buttons.X == ButtonState.Pressed && KeyAssignment == "X" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (GamePadState.Buttons.A == ButtonState.Pressed && KeyAssignment == "A" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = 0;
                        }
                    }

                    if (MaxButtonsReached == true)
                    {
                        FusesBlown -= 1;
                    }

                    TestFuse();
                }
            }

            // Pair version for the gamepad, as in AddScore, with the second chipmunk's hits played
            // on HitChipMunk2.
            if (MultipleChipmunksThisRound == true)
            {
                TooManyButtonPresses_Xbox();
                if (MaxButtonsReached == false)
                {
                    if (GamePadState.Buttons.Y == ButtonState.Pressed && KeyAssignment == "Y" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.B == ButtonState.Pressed && KeyAssignment == "B" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.X == ButtonState.Pressed && KeyAssignment == "X" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.A == ButtonState.Pressed && KeyAssignment == "A" && StartedRound && clickedtotal < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk.Volume = SoundEffectVolume;
                                HitChipMunk.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipOneDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.Y == ButtonState.Pressed && KeyAssignment2 == "Y" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.B == ButtonState.Pressed && KeyAssignment2 == "B" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.X == ButtonState.Pressed && KeyAssignment2 == "X" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (GamePadState.Buttons.A == ButtonState.Pressed && KeyAssignment2 == "A" && StartedRound && clickedtotal2 < Levels[0].maxbuttonpresses)
                    {
                        if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
                        {
                            if (SoundEffectsOn)
                            {
                                HitChipMunk2.Volume = SoundEffectVolume;
                                HitChipMunk2.Play();
                            }

                            GamePad.SetVibration(PlayerOne, 0.1f, 0.2f);
                            Score += ChipMunk.PointValue;
                            clickedtotal2 += 1;
                            ReactionTimes.Add(reactioncounter);
                            ChipTwoDead = true;
                            FusesBlown = (FusesBlown > 1) ? 1 : 0;
                            FusesBlown2 = (FusesBlown > 1) ? 1 : 0;
                        }
                    }

                    if (MaxButtonsReached == true)
                    {
                        FusesBlown -= 1;
                    }

                    MathHelper.Clamp(FusesBlown, 0, 2);
                    MathHelper.Clamp(FusesBlown2, 0, 1);
                    TestFuse();
                }
            }

        }

        /// <summary>
        /// Value to see if new key pressed is pressed only once, even if user holds down the key.
        /// </summary>
        private bool IsNewKeyPress(Keys key)
            {
                // True only on the first frame a key is down, since the previous snapshot must
                // show it up.
                return (KeyboardState.IsKeyDown(key) && PrevKeyboardState.IsKeyUp(key));
            }

        /// <summary>
        /// Multiple chipmunks in a round will allow for a second key to be false.
        /// Single chipmunk rounds will loose the fuses blown.
        /// Blue fuse will blow twice in a round before the round ends.
        /// </summary>
        public void TooManyButtonPresses()
        {
            // Counts new arrow presses during a light, allowing 1 for a single chipmunk and 2 for
            // a pair, and adds a fuse per press for AddScore to take back on a hit. Going over, as
            // a second press on a single light gives 2 > 1, sets MaxButtonsReached and takes one
            // off the count.
            if (MultipleChipmunksThisRound == false)
            {
                TotalAllowableClicks = 1;
            } 
            else if (MultipleChipmunksThisRound == true)
            {
                TotalAllowableClicks = 2;
            }

            if (MaxButtonsReached == false)
            {
                if (KeyboardState.IsKeyDown(Keys.Up) && IsNewKeyPress(Keys.Up))
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (KeyboardState.IsKeyDown(Keys.Down) && IsNewKeyPress(Keys.Down))
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (KeyboardState.IsKeyDown(Keys.Left) && IsNewKeyPress(Keys.Left))
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (KeyboardState.IsKeyDown(Keys.Right) && IsNewKeyPress(Keys.Right))
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }
            }

            if (NumberOfButtonClicks > TotalAllowableClicks)
            {
                MaxButtonsReached = true;
                NumberOfButtonClicks -= 1;
            }

        }

        /// <summary>
        /// Multiple chipmunks in a round will allow for a second key to be false.
        /// Single chipmunk rounds will loose the fuses blown.
        /// Blue fuse will blow twice in a round before the round ends.
        /// Xbox controller is used instead of keyboard.
        /// </summary>
        public void TooManyButtonPresses_Xbox()
        {
            // Same counting for the four gamepad face buttons.
            if (MultipleChipmunksThisRound == false)
            {
                TotalAllowableClicks = 1;
            }
            else if (MultipleChipmunksThisRound == true)
            {
                TotalAllowableClicks = 2;
            }

            if (MaxButtonsReached == false)
            {
                if (GamePadState.Buttons.Y == ButtonState.Pressed && PrevGamePadState.Buttons.Y == ButtonState.Released)
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (GamePadState.Buttons.B == ButtonState.Pressed && PrevGamePadState.Buttons.B == ButtonState.Released)
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (GamePadState.Buttons.X == ButtonState.Pressed && PrevGamePadState.Buttons.X == ButtonState.Released)
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }

                if (GamePadState.Buttons.A == ButtonState.Pressed && PrevGamePadState.Buttons.A == ButtonState.Released)
                {
                    NumberOfButtonClicks += 1;
                    FusesBlown += 1;
                }
            }

            if (NumberOfButtonClicks > TotalAllowableClicks)
            {
                MaxButtonsReached = true;
                NumberOfButtonClicks -= 1;
            }

        }

        /// <summary>
        /// Tests how many fuses are blown per round.
        /// </summary>
        public void TestFuse()
            {
                // Runs at most once per light, the first time FusesBlown is above 0: all eight
                // balls show frame 93, the wrong-button sound plays and the light's fuses join
                // FusesBlownTotal. A total of 3 plus 1 gives 4, which the next Playing frame turns
                // into LastChance.
                if (FusesBlown > 0 && FuseTestComplete == false)
                {
                    for (int a = 0; a < 8; a++)
                    {
                        XmasBalls[a].imageview.X = 93;
                    }

                    if (MultipleChipmunksThisRound == false)
                    {
                        if (SoundEffectsOn)
                        {
                            WrongButton.Volume = SoundEffectVolume;
                            WrongButton.Play();
                        }

                        FusesBlownTotal += FusesBlown;
                    }
                    else if (MultipleChipmunksThisRound == true)
                    {
                        if (SoundEffectsOn)
                        {
                            WrongButton.Volume = SoundEffectVolume;
                            WrongButton.Play();
                        }

                        FusesBlownTotal += (FusesBlown + FusesBlown2);
                    }
                    FuseTestComplete = true;
                }
            }

        /// <summary>
        /// Is there 2 Chipmunks in the round number chosen ?
        /// </summary>
        public void IsMultiChipmunkInRound(int ChipMunkNum)
        {
            // Values 0 to 9 are one chipmunk and 10 and above two, for example 5 against 26.
            if (ChipMunkNum < 10)
            {
                MultipleChipmunksThisRound = false;
            }
            else if (ChipMunkNum > 9)
            {
                MultipleChipmunksThisRound = true;
            }
        }

        /// <summary>
        /// Saves new high score from user into the high score table.
        /// </summary>
        private void SaveHighScore()
        {
            // Loads the table and finds the first entry Score strictly beats, so ties keep the
            // older entry above. Lower entries shift down one place, dropping the last, and name,
            // score and level fill the gap before saving. Scores 500, 300, 100 with Score 350
            // become 500, 350, 300. When nothing is beaten nothing is saved, but HighScoreSaved is
            // still set.
            ControllerDetect.CheckPlayerName();
            ChipmunkGame.LoadHighScores();

            int i = -1;
            for (int e = 0; e < ChipmunkGame.data.Count; e++)
            {
                if (Score > ChipmunkGame.data.Score[e])
                {
                    i = e;
                    break;
                }
            }

            if (i > -1)
            {
                for (int e = ChipmunkGame.data.Count - 1; e > i; e--)
                {
                    ChipmunkGame.data.PlayerName[e] = ChipmunkGame.data.PlayerName[e - 1];
                    ChipmunkGame.data.Score[e] = ChipmunkGame.data.Score[e - 1];
                    ChipmunkGame.data.Level[e] = ChipmunkGame.data.Level[e - 1];
                }

                ChipmunkGame.data.PlayerName[i] = PlayerSignedInName;
                ChipmunkGame.data.Score[i] = Score;
                ChipmunkGame.data.Level[i] = CurrentLevel;
                ChipmunkGame.SaveHighScores();
            }
            HighScoreSaved = true;
        }

    }
}
