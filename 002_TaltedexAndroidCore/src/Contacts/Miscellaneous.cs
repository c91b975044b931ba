/*
 * Helpers that look up device contacts, and that classify and compare contact resources. The
 * lookups query the contacts provider and return null when nothing matches. They turn a Java
 * security exception into ReadContactsUnauthorizedException so callers can react to a missing
 * read-contacts permission. The classification helpers decide whether a string is an alphabetic
 * short code or an email address, and ResourcesEqual uses them to choose how two resources are
 * compared.
 */
using System;
using Android.Content;
using Android.Database;
using Android.Provider;
using Android.Telephony;
using Android.Util;
using Taltedex.Android.Core.Storage;
using System.Text.RegularExpressions;
using JavaSecurityException = Java.Lang.SecurityException;

namespace Taltedex.Android.Core.Contacts
{
    internal static class Miscellaneous
    {
        internal static string? GetContactName(this ContentResolver contentResolver, long contactId)
        {
            try
            {
                string? name = null;
                // Filters on the contact id column with a bound selection argument. Only the first
                // row's display name is used, and no row gives null.
                using (ICursor? cursor = contentResolver.Query(ContactsContract.Contacts.ContentUri!,
                    new string[] { ContactsContract.Contacts.InterfaceConsts.DisplayName },
                    ContactsContract.Contacts.InterfaceConsts.Id + " = ?", new string[] { contactId.ToString() }, null))
                {
                    if (cursor!.MoveToNext())
                        name = cursor.GetString(ContactsContract.Contacts.InterfaceConsts.DisplayName);
                    cursor.Close();
                }

                return name;
            }
            catch (JavaSecurityException ex)
            {
                throw new ReadContactsUnauthorizedException(ex);
            }
        }

        internal static long? GetContactId(this ContentResolver contentResolver, string phoneNumber)
        {
            // Blank numbers return null without querying the provider.
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return null;

            try
            {
                long? contactId = null;

                // The number is URI-encoded before being appended as a path segment, so characters
                // such as spaces or slashes stay inside one segment of the phone lookup URI.
                string encodedPhoneNumber = global::Android.Net.Uri.Encode(phoneNumber)!;
                using global::Android.Net.Uri uri = global::Android.Net.Uri.WithAppendedPath(ContactsContract.PhoneLookup.ContentFilterUri!, encodedPhoneNumber)!;
                using (ICursor? cursor = contentResolver.Query(uri, new string[] { ContactsContract.PhoneLookup.InterfaceConsts.Id }, null, null, null))
                {
                    // When several contacts share the number, only the first match's id is
                    // returned.
                    if (cursor!.MoveToFirst())
                        contactId = cursor.GetLong(0);
                    cursor.Close();
                }

                return contactId;
            }
            catch (JavaSecurityException ex)
            {
                throw new ReadContactsUnauthorizedException(ex);
            }
        }

        internal static string? GetContactName(this ContentResolver contentResolver, string phoneNumber)
        {
            if (string.IsNullOrWhiteSpace(phoneNumber))
                return null;

            try
            {
                string? name = null;

                string encodedPhoneNumber = global::Android.Net.Uri.Encode(phoneNumber)!;
                using global::Android.Net.Uri uri = global::Android.Net.Uri.WithAppendedPath(ContactsContract.PhoneLookup.ContentFilterUri!, encodedPhoneNumber)!;
                using (ICursor? cursor = contentResolver.Query(uri, new string[] { ContactsContract.PhoneLookup.InterfaceConsts.DisplayName }, null, null, null))
                {
                    if (cursor!.MoveToFirst())
                        name = cursor.GetString(0);
                    cursor.Close();
                }

                return name;
            }
            catch (JavaSecurityException ex)
            {
                throw new ReadContactsUnauthorizedException(ex);
            }
        }

        /// <summary>
        /// Uses Android's built-in email address pattern and requires the whole string to match.
        /// </summary>
        internal static bool IsEmail(this string resource) =>
            Patterns.EmailAddress!.Matcher(resource)!.Matches();

        /// <summary>
        /// Accepts only strings of one or more letters, dots, hyphens, underscores and spaces.
        /// "Info-Line" passes, while anything with a digit or a plus sign, such as a phone number,
        /// fails.
        /// </summary>
        internal static bool IsAlphabeticShortCode(this string resource) =>
            Regex.Match(resource, @"^[A-Za-z\.\-_ ]+$", RegexOptions.CultureInvariant).Success;

        internal static bool ResourcesEqual(this Context context, string first, string second)
        {
            string trimmedFirst = first.Trim();
            string trimmedSecond = second.Trim();

            bool firstIsAlphabeticShortCode = trimmedFirst.IsAlphabeticShortCode();
            bool secondIsAlphabeticShortCode = trimmedSecond.IsAlphabeticShortCode();

            // Example: " Info " and "INFO" are both short codes after trimming, and they compare
            // equal ignoring case. A short code never equals a string that is not one.
            if (firstIsAlphabeticShortCode && secondIsAlphabeticShortCode)
                return string.Equals(trimmedFirst, trimmedSecond, StringComparison.InvariantCultureIgnoreCase);

            if (firstIsAlphabeticShortCode != secondIsAlphabeticShortCode)
                return false;

            bool firstIsEmail = trimmedFirst.IsEmail();
            bool secondIsEmail = trimmedSecond.IsEmail();

            // Emails also compare ignoring case, and an email against a non-email is false. Only
            // two strings that are neither short codes nor emails reach the phone-number
            // comparison.
            if (firstIsEmail && secondIsEmail)
                return string.Equals(trimmedFirst, trimmedSecond, StringComparison.InvariantCultureIgnoreCase);

            if (firstIsEmail != secondIsEmail)
                return false;

            return PhoneNumberUtils.Compare(context, trimmedFirst, trimmedSecond);
        }
    }

    /// <summary>
    /// Raised by the contact lookups when the provider refuses access; the Java exception is kept
    /// as the inner exception.
    /// </summary>
    internal class ReadContactsUnauthorizedException : Exception
    {
        internal ReadContactsUnauthorizedException(JavaSecurityException innerException) :
            base("Read contacts permission not granted", innerException)
        { }
    }
}
