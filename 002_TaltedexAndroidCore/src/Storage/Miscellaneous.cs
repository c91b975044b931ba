/*
 * Extension helpers for the storage layer. They cover null-aware puts into ContentValues, cursor
 * reads by index or by column name, building "?" placeholder lists and string argument arrays, a
 * purchase expiry test, and helpers that delete a message's attachment files or load groups by id.
 * The readers that take a column name look up the index and defer to the index-based readers, so
 * null handling lives in one place.
 */
using Android.Content;
using Android.Database;
using Taltedex.Android.Core.Messaging;
using System;
using System.Collections.Generic;
using System.Text;

namespace Taltedex.Android.Core.Storage
{
    internal static class Miscellaneous
    {
        /// <summary>
        /// Thirty days in milliseconds: 30 × 24 × 60 × 60 × 1000 = 2,592,000,000. This exceeds
        /// int's range, so the L suffix keeps the product in long arithmetic.
        /// </summary>
        private const long PurchaseRefreshExpiresIn = 30L * 24 * 60 * 60 * 1000;

        /// <summary>
        /// A null value writes an explicit null under the key rather than leaving the key out.
        /// Given ContentValues semantics, an update with these values sets the column to null.
        /// </summary>
        internal static void PutNullable (this ContentValues values, string key, int? value)
        {
            if (value == null)
            {
                values.PutNull (key);
            }
            else
            {
                values.Put (key, value.Value);
            }
        }

        internal static void PutNullable (this ContentValues values, string key, long? value)
        {
            if (value == null)
            {
                values.PutNull (key);
            }
            else
            {
                values.Put (key, value.Value);
            }
        }

        /// <summary>
        /// IsNull is checked first because GetInt has no way to report a null column as null.
        /// </summary>
        internal static int? GetNullableInt (this ICursor cursor, int index)
        {
            if (cursor.IsNull (index))
            {
                return null;
            }
            else
            {
                return cursor.GetInt (index);
            }
        }

        internal static long? GetNullableLong (this ICursor cursor, int index)
        {
            if (cursor.IsNull (index))
            {
                return null;
            }
            else
            {
                return cursor.GetLong (index);
            }
        }

        /// <summary>
        /// Emits one "?" per element, separated by ", ". For three values the capacity is 3 * 3 - 2
        /// = 7, and the result "?, ?, ?" is exactly seven characters. An empty array gives a
        /// capacity of -2, which the StringBuilder constructor rejects, so callers need at least
        /// one element.
        /// </summary>
        internal static string ToPlaceholders<T> (this T[] values)
        {
            int arrayLength = values.Length;
            StringBuilder builder = new StringBuilder (arrayLength * 3 - 2);

            builder.Append ("?");

            for (int i = 1; i < arrayLength; i += 1)
            {
                builder.Append (", ?");
            }

            return builder.ToString ();
        }

        /// <summary>
        /// Each element is converted with ToString. A null element of a reference type makes this
        /// throw NullReferenceException.
        /// </summary>
        internal static string[] ToStringArray<T> (this T[] array)
        {
            int length = array.Length;
            string[] strings = new string[length];

            for (int i = 0; i < length; i += 1)
            {
                strings[i] = array[i].ToString ();
            }

            return strings;
        }

        /// <summary>
        /// Returns a new array with the values placed after the originals; the input array is left
        /// unchanged.
        /// </summary>
        internal static string[] Append (this string[] array, params string[] values)
        {
            List<string> list = new List<string> (array);

            list.AddRange (values);

            return list.ToArray ();
        }

        internal static string ToIntString (this bool value)
        {
            if (value)
            {
                return "1";
            }
            else
            {
                return "0";
            }
        }

        /// <summary>
        /// Column names are not checked. A name the cursor lacks makes GetColumnIndex return -1,
        /// and that index goes straight to the typed getter; the same holds for every name-based
        /// reader below.
        /// </summary>
        internal static long GetLong (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetLong (index);
        }

        internal static long? GetNullableLong (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetNullableLong (index);
        }

        internal static string? GetString (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetString (index);
        }

        internal static int GetInt (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetInt (index);
        }

        internal static int? GetNullableInt (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetNullableInt (index);
        }

        internal static byte[]? GetBlob (this ICursor cursor, string columnName)
        {
            int index = cursor.GetColumnIndex (columnName);

            return cursor.GetBlob (index);
        }

        /// <summary>
        /// Both values are Unix milliseconds, and a purchase counts as expired only once now is
        /// strictly past the last refresh plus thirty days. Refreshed at t, it is still valid at
        /// exactly t + 2,592,000,000 and expired one millisecond later.
        /// </summary>
        internal static bool IsExpired (this Purchase purchase)
        {
            long nowMilliseconds = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
            long expirationTimestamp = purchase.LastRefreshedOn + PurchaseRefreshExpiresIn;
            bool isExpired = nowMilliseconds > expirationTimestamp;

            return isExpired;
        }

        /// <summary>
        /// Attachments and each attachment's Location must be non-null. The ! operators only
        /// silence nullable warnings and do not guard against null.
        /// </summary>
        internal static void DeleteAttachmentFiles (this Message message, Context context)
        {
            foreach (Message.Attachment attachment in message.Attachments!)
            {
                AttachmentsContentProvider.DeleteAttachmentFile (context, attachment.Location!);
            }
        }

        /// <summary>
        /// Loads groups one at a time and keeps the order of groupIds. The ! checks nothing, so an
        /// id for which GetGroup returns null leaves a null entry in the result.
        /// </summary>
        internal static Group[] GetGroups (this Repository repository, long[] groupIds)
        {
            int length = groupIds.Length;
            Group[] groups = new Group[length];

            for (int i = 0; i < length; i += 1)
            {
                long groupId = groupIds[i];
                Group? group = repository.GetGroup (groupId);

                groups[i] = group!;
            }

            return groups;
        }
    }
}
