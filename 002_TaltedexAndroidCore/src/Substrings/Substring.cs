/*
 * Holds one substring rule as a list entity. It round-trips through a Bundle for saved state, and
 * converts to and from Storage.Substring for persistence. Property names double as the bundle
 * keys.
 */
using Android.OS;

using Taltedex.Android.Core.Recycling;
using Taltedex.Android.Core.Storage;

namespace Taltedex.Android.Core.Substrings;

public class Substring : BundleableEntity
{
    internal string Find { get; set; }
    internal bool IsRegex { get; set; }
    internal Storage.Substring.Positions Positions { get; set; }
    internal Storage.Substring.Mode Mode { get; set; }
    internal string? Replace { get; set; }
    internal int OrderIndex { get; set; }

    /// <summary>
    /// Defaults match a new item in EditSubstringDialog: Start and End positions, a zero mode and
    /// no replacement.
    /// </summary>
    public Substring()
    {
        Positions = Storage.Substring.Positions.Start | Storage.Substring.Positions.End;
    }

    /// <summary>
    /// Enums are read back from ints. Replace can still come back null when it was saved as null;
    /// the ! only silences the nullability check.
    /// </summary>
    internal override void FromBundle(Bundle bundle)
    {
        Find = bundle.GetString(nameof(Find))!;
        IsRegex = bundle.GetBoolean(nameof(IsRegex));
        Positions = (Storage.Substring.Positions)bundle.GetInt(nameof(Positions));
        Mode = (Storage.Substring.Mode)bundle.GetInt(nameof(Mode));
        Replace = bundle.GetString(nameof(Replace))!;
        OrderIndex = bundle.GetInt(nameof(OrderIndex));
    }

    internal override Bundle ToBundle()
    {
        var bundle = new Bundle();
        bundle.PutString(nameof(Find), Find);
        bundle.PutBoolean(nameof(IsRegex), IsRegex);
        bundle.PutInt(nameof(Positions), (int)Positions);
        bundle.PutInt(nameof(Mode), (int)Mode);
        bundle.PutString(nameof(Replace), Replace);
        bundle.PutInt(nameof(OrderIndex), OrderIndex);
        return bundle;
    }

    /// <summary>
    /// Storage names two properties differently: Positions is stored as FindPositions and Mode as
    /// FindMode.
    /// </summary>
    internal Storage.Substring ToStorage()
    {
        return new Storage.Substring
        {
            Find = Find,
            IsRegex = IsRegex,
            FindPositions = Positions,
            FindMode = Mode,
            Replace = Replace,
            OrderIndex = OrderIndex
        };
    }

    internal  void FromStorage(Storage.Substring substring)
    {
        Find = substring.Find;
        IsRegex = substring.IsRegex;
        Positions = substring.FindPositions;
        Mode = substring.FindMode;
        Replace = substring.Replace;
        OrderIndex = substring.OrderIndex;
    }
}
