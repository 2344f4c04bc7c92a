#region Using Statements
using System;
using System.Xml.Serialization;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
#endregion

namespace ChipmunkChristmas
{
    /// <summary>
    /// This struct holds all of the data that goes into the hiscore table.
    /// </summary>
    [Serializable]
    public struct HighScoreData
    {
        /// <summary>
        /// PlayerName, Score and Level are parallel arrays; entry i in each belongs to the same
        /// table row.
        /// </summary>
        public string[] PlayerName;
        public Int32[] Score;
        public Int32[] Level;

        public Int32 Count;

        /// <summary>
        /// All three arrays get length count, and Count records that length.
        /// </summary>
        public HighScoreData(Int32 count)
        {
            PlayerName = new string[count];
            Score = new Int32[count];
            Level = new Int32[count];

            Count = count;
        }
    }
}
