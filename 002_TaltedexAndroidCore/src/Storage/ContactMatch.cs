/*
 * Pairs a text to match with the positions where it may occur.
 */
using System;

namespace Taltedex.Android.Core.Storage
{
    internal class ContactMatch
    {
        /// <summary>
        /// Flags combine: Start | End is 5 and Everywhere is 1 + 2 + 4 = 7.
        /// </summary>
        [Flags]
        internal enum Positions
        {
            Start = 1,
            Middle = 2,
            End = 4,
            Everywhere = Start | Middle | End
        }

        internal string? Match
        {
            get;
            set;
        }

        internal Positions MatchPositions
        {
            get;
            set;
        }
    }
}
