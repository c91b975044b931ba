/*
 * Extension methods that keep optional int and long values in WorkManager Data by writing them as
 * strings. A null value is stored by leaving the key out, so it reads back as null.
 */
using AndroidX.Work;

namespace Taltedex.Android.Core.Background
{
    internal static class Miscellaneous
    {
        internal static void PutNullableInt(this Data.Builder builder, string key, int? value)
        {
            if (value != null)
            {
                var text = value.ToString();
                builder.PutString(key, text);
            }
        }

        internal static int? GetNullableInt(this Data data, string key)
        {
            var text = data.GetString(key);
            if (text != null)
            {
                // Throws on text that is not a valid int, for example a long such as 5000000000
                // written by PutNullableLong.
                return int.Parse(text);
            }

            return null;
        }

        internal static void PutNullableLong(this Data.Builder builder, string key, long? value)
        {
            if (value != null)
            {
                var text = value.ToString();
                builder.PutString(key, text);
            }
        }

        internal static long? GetNullableLong(this Data data, string key)
        {
            var text = data.GetString(key);
            if (text != null)
            {
                return long.Parse(text);
            }

            return null;
        }
    }
}
