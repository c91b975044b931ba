// Stand-in for Android.Telephony.PhoneNumberUtils: Android's loose number comparison and SMS address check, written after AOSP's.
using System.Text;
using Android.Content;

namespace Android.Telephony
{
	public class PhoneNumberUtils : Java.Lang.Object
	{
		const char Pause = ',';
		const char Wait = ';';
		const char Wild = 'N';
		const int MinMatch = 7;

		PhoneNumberUtils () { }

		static bool IsDialable (char c) => c >= '0' && c <= '9' || c == '*' || c == '#' || c == '+' || c == Wild;

		static bool IsNonSeparator (char c) => IsDialable (c) || c == Wait || c == Pause;

		static bool IsIsoDigit (char c) => c >= '0' && c <= '9';

		/// <summary>
		/// Whether two numbers are the same. The phone compares loosely, as Android's default
		/// configuration does: their last digits match from the end (at least 7, or all of both),
		/// separators ignored, and what is left is at most an international or trunk prefix with a
		/// country code.
		/// </summary>
		public static bool Compare (Context context, string? a, string? b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Length == 0 || b.Length == 0)
				return false;
			int ia = IndexOfLastNetworkChar (a), ib = IndexOfLastNetworkChar (b);
			int matched = 0, nonDialableInA = 0, nonDialableInB = 0;
			while (ia >= 0 && ib >= 0) {
				var skip = false;
				char ca = a [ia], cb = b [ib];
				if (!IsDialable (ca)) {
					ia--;
					skip = true;
					nonDialableInA++;
				}
				if (!IsDialable (cb)) {
					ib--;
					skip = true;
					nonDialableInB++;
				}
				if (!skip) {
					if (cb != ca && ca != Wild && cb != Wild)
						break;
					ia--;
					ib--;
					matched++;
				}
			}
			if (matched < MinMatch) {
				int effectiveA = a.Length - nonDialableInA, effectiveB = b.Length - nonDialableInB;
				return effectiveA == effectiveB && effectiveA == matched;
			}
			if (ia < 0 || ib < 0)
				return true;
			return MatchIntlPrefix (a, ia + 1) && MatchIntlPrefix (b, ib + 1)
				|| MatchTrunkPrefix (a, ia + 1) && MatchIntlPrefixAndCountryCode (b, ib + 1)
				|| MatchTrunkPrefix (b, ib + 1) && MatchIntlPrefixAndCountryCode (a, ia + 1);
		}

		static int IndexOfLastNetworkChar (string a)
		{
			int pause = a.IndexOf (Pause), wait = a.IndexOf (Wait);
			var trim = pause >= 0 && wait >= 0 ? Math.Min (pause, wait) : Math.Max (pause, wait);
			return trim < 0 ? a.Length - 1 : trim - 1;
		}

		/// <summary>All of a up to length is '+', "00" or "011" amid separators.</summary>
		static bool MatchIntlPrefix (string a, int length) => IntlPrefixState (a, length, false) is 1 or 3 or 5;

		/// <summary>All of a up to length is an international prefix and a 1 to 3 digit country code.</summary>
		static bool MatchIntlPrefixAndCountryCode (string a, int length) => IntlPrefixState (a, length, true) is 6 or 7 or 8;

		/// <summary>
		/// Reads a up to length, skipping separators: '+', "00" or "011" end in states 1, 3 or 5;
		/// with a country code its 1 to 3 digits then lead to states 6 to 8. Any other digit or
		/// dialing character gives -1.
		/// </summary>
		static int IntlPrefixState (string a, int length, bool countryCode)
		{
			var state = 0;
			for (int i = 0; i < length; i++) {
				var c = a [i];
				var next = state switch {
					0 => c == '+' ? 1 : c == '0' ? 2 : -1,
					2 => c == '0' ? 3 : c == '1' ? 4 : -1,
					4 => c == '1' ? 5 : -1,
					1 or 3 or 5 when countryCode => IsIsoDigit (c) ? 6 : -1,
					6 or 7 when countryCode => IsIsoDigit (c) ? state + 1 : -1,
					_ => -1,
				};
				if (next >= 0)
					state = next;
				else if (IsNonSeparator (c))
					return -1;
			}
			return state;
		}

		/// <summary>All of a up to length is one trunk prefix '0' amid separators.</summary>
		static bool MatchTrunkPrefix (string a, int length)
		{
			var found = false;
			for (int i = 0; i < length; i++) {
				var c = a [i];
				if (c == '0' && !found)
					found = true;
				else if (IsNonSeparator (c))
					return false;
			}
			return found;
		}

		/// <summary>Whether the address's network part (its digits, a leading '+', '*', '#') is a number one can send an SMS to.</summary>
		public static bool IsWellFormedSmsAddress (string? address)
		{
			if (address == null)
				return false;
			var network = new StringBuilder ();
			foreach (var c in address) {
				if (char.IsDigit (c))
					network.Append ((char) ('0' + (int) char.GetNumericValue (c)));
				else if (c == '+') {
					var prefix = network.ToString ();
					if (prefix.Length == 0 || prefix == "*31#" || prefix == "#31#")
						network.Append (c);
				} else if (IsDialable (c))
					network.Append (c);
				else if (c == Pause || c == Wait)
					break;
			}
			var portion = network.ToString ();
			return portion.Length != 0 && portion != "+" && portion.All (IsDialable);
		}
	}
}
