/*
 * Holds a match text and its position flags, and copies both to and from an Android Bundle and a
 * storage-layer ContactMatch. A new instance starts with the Start and End flags set.
 */
using Android.OS;
using Taltedex.Android.Core.Recycling;
using Storage = Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.ContactMatches
{
    public class ContactMatch : BundleableEntity
    {
        internal string? Match { get; set; }
        internal Storage.ContactMatch.Positions Positions { get; set; }

        public ContactMatch()
        {
            Positions = Storage.ContactMatch.Positions.Start | Storage.ContactMatch.Positions.End;
        }

        /// <summary>
        /// Reads the same keys that ToBundle writes. The flags travel as their int value, so any
        /// combination of them survives the round trip.
        /// </summary>
        internal override void FromBundle(Bundle bundle)
        {
            Match = bundle.GetString(nameof(Match));
            Positions = (Storage.ContactMatch.Positions)bundle.GetInt(nameof(Positions));
        }

        internal override Bundle ToBundle()
        {
            Bundle bundle = new Bundle();
            bundle.PutString(nameof(Match), Match);
            bundle.PutInt(nameof(Positions), (int)Positions);
            return bundle;
        }

        internal Storage.ContactMatch ToStorage() =>
            new Storage.ContactMatch() { Match = Match, MatchPositions = Positions };

        internal void FromStorage(Storage.ContactMatch contactMatch)
        {
            Match = contactMatch.Match;
            Positions = contactMatch.MatchPositions;
        }
    }
}
