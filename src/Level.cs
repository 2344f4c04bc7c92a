/*
 * Builds the settings for one level: lights per round, two timing values, whether multiple or
 * super chipmunks are allowed, and a random list of stop positions. Init is the entry point. It
 * may carry over the previous level's timings, then CalculateLevelParams sets counts and scales
 * timings by level number, and then LoadRounds fills Rounds using the final LightsPerRound and
 * MultiChipmonks. Many level bands change values relative to what the instance already holds, so
 * results depend on its current state.
 */
using System;
using System.Collections.Generic;

namespace ChipmunkChristmas
{
    class Level
    {
        public int LightsPerRound = 12;
        public List<int> Rounds = new List<int>();
        public bool MultiChipmonks = false;
        public double seconds;
        public double timealive;
        public int maxbuttonpresses = 1;
        public bool AllowSuperChipmunk = false;
        public int NumSuperChipmunks = 1;
        public int AllowableMissedTotal;
        public List<int> JumpRoundMulti = new List<int>();

        /// <summary>
        /// Timings are copied only when both previous values are positive; otherwise seconds and
        /// timealive keep what the instance holds, which is 0 on a new one, and scaling 0 leaves 0.
        /// </summary>
        public void Init(int CurLevel, double PrevRoundSeconds, double PrevRoundtimealive)
        {
            if (PrevRoundSeconds > 0 && PrevRoundtimealive > 0)
            {
                seconds = PrevRoundSeconds;
                timealive = PrevRoundtimealive;
            }

            // Order matters: LoadRounds reads LightsPerRound and MultiChipmonks, which
            // CalculateLevelParams sets.
            CalculateLevelParams(CurLevel);
            LoadRounds();
        }

        /// <summary>
        /// Appends LightsPerRound positions to Rounds without clearing it, so another call on the
        /// same instance adds more entries.
        /// </summary>
        public void LoadRounds()
        {
            var RandLevelGenerator = new Random();
            for (int j = 0; j < LightsPerRound; j++)
            {
                int SetPosition;

                if (MultiChipmonks)
                {
                    // Next(0, 17) gives 0 to 16; the switch maps 8, 9, 11 and 15 onto 6, 14, 16
                    // and 7, so those four never appear and 6, 7, 14 and 16 come up twice as
                    // often, e.g. a roll of 9 stores 14.
                    SetPosition = RandLevelGenerator.Next(0, 17);

                    switch (SetPosition)
                    {
                        case 8:
                            SetPosition = 6;
                            break;
                        case 9:
                            SetPosition = 14;
                            break;
                        case 11:
                            SetPosition = 16;
                            break;
                        case 15:
                            SetPosition = 7;
                            break;
                        case 10:
                            break;
                    }
                    Rounds.Add(SetPosition);
                }
                else if (!MultiChipmonks)
                {
                    //Adjust randomness of superchipmunk
                    SetPosition = RandLevelGenerator.Next(0, 8);
                    if (SetPosition == 8)
                    {
                        Rounds.Add(7); 
                    }
                    else if (SetPosition < 8)
                    {
                        // Next(0, 8) gives 0 to 7, each stored as rolled.
                        Rounds.Add(SetPosition);  //save the position that you're going to need to stop at
                    }
                }
            }

        }

        /// <summary>
        /// CurLevel below 1 matches no branch and changes nothing. Timings scale as value / 100 *
        /// percent, e.g. seconds 2.0 at 90 becomes 1.8; flags are only set true here, never
        /// cleared.
        /// </summary>
        public void CalculateLevelParams(int CurLevel)
        {
            //Difficulty of next chipmunk ahead will be calculated as player progresses
            if (CurLevel == 1)
            {
                LightsPerRound = 12;
            }
            else if (CurLevel == 2)
            {
                LightsPerRound = 15;
                seconds = (seconds / 100) * 90;
                this.timealive = timealive / 100 * 90;
            } //end level 2
            else if (CurLevel == 3)
            {
                LightsPerRound = 20;
                seconds = (seconds / 100) * 90;
                this.timealive = timealive / 100 * 90;
                AllowSuperChipmunk = true;
            } //end level 3
            else if (CurLevel > 3 && CurLevel < 5)
            {
                // Covers level 4 only; lights grow from the current count, so a new instance with
                // the default 12 gets 14, and timings drop to 95%.
                AllowSuperChipmunk = true;
                LightsPerRound += 2;
                seconds = (seconds / 100) * 95;
                this.timealive = timealive / 100 * 95;

            } //end level 4
            else if (CurLevel == 5)
            {
                // Level 5 turns on MultiChipmonks, which switches LoadRounds to the 0 to 16 range,
                // and has the steepest cut, to 80%.
                LightsPerRound = 30;
                seconds = (seconds / 100) * 80;
                this.timealive = timealive / 100 * 80;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
            }
            else if (CurLevel > 5 && CurLevel < 10)
            {
                LightsPerRound += 2;
                seconds = (seconds / 100) * 95;
                this.timealive = timealive / 100 * 95;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
            }
            else if (CurLevel == 10)
            {
                // Level 10 fixes the count at 40 and sets two super chipmunks but leaves both
                // timings unchanged.
                LightsPerRound = 40;
                AllowSuperChipmunk = true;
                NumSuperChipmunks = 2;
                MultiChipmonks = true;
            }
            else if (CurLevel > 10 && CurLevel < 15)
            {
                LightsPerRound += 1;
                NumSuperChipmunks = 2;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
                seconds = (seconds / 100) * 95;
                this.timealive = timealive / 100 * 95;
            }
            else if (CurLevel == 15)
            {
                LightsPerRound = 50;
                AllowSuperChipmunk = true;
                NumSuperChipmunks = 2;
                MultiChipmonks = true;
                seconds = (seconds / 100) * 98;
                this.timealive = timealive / 100 * 98;
            }
            else if (CurLevel > 15 && CurLevel < 20)
            {
                LightsPerRound += 1;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
                NumSuperChipmunks = 2;
                seconds = (seconds / 100) * 98;
                this.timealive = timealive / 100 * 98;
            }
            else if (CurLevel == 20)
            {
                // Level 20 adds 2 lights and each later level 5; every one of them cuts time by
                // 10%, e.g. 1.0 seconds becomes 0.9.
                LightsPerRound += 2;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
                NumSuperChipmunks = 2;
                seconds = (seconds / 100) * 90;
                this.timealive = timealive / 100 * 90;
            }
            else if (CurLevel > 20)
            {
                LightsPerRound += 5;
                AllowSuperChipmunk = true;
                MultiChipmonks = true;
                NumSuperChipmunks = 2;
                seconds = (seconds / 100) * 90;
                this.timealive = timealive / 100 * 90;
            }
        }
    }
}
