/*
 * Describes one find-and-replace rule. It holds the text or regex pattern to find, the positions
 * where a match may occur, whether a match is optional, required or forbidden, an optional
 * replacement and an ordering index.
 */
global using System;
global using System.Linq;
global using System.Text;
global using System.Text.RegularExpressions;

using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Storage
{
    internal class Substring
    {
        internal enum Mode
        {
            Optional,
            RequireExist,
            RequireAbsent
        }

        [Flags]
        internal enum Positions
        {
            /// <summary>
            /// Bit flags, so positions combine; Everywhere equals Start | Middle | End.
            /// </summary>
            Start = 0b001,
            Middle = 0b010,
            End = 0b100,
            Everywhere = 0b111
        }

        internal string Find { get; set; }
        internal bool IsRegex { get; set; }
        internal Positions FindPositions { get; set; }
        internal Mode FindMode { get; set; }
        internal string? Replace { get; set; }
        internal int OrderIndex { get; set; }
    }
}
