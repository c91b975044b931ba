/*
 * A stored message as plain data: its content and attachments, when and from whom it arrived, and
 * separate recipient lists for SMS, email and MMS. SMS recipients hold a list of parts, each with
 * its own index and send time. Email and MMS recipients carry a single send time.
 * Miscellaneous.DeleteAttachmentFiles walks Attachments and hands each Location to
 * AttachmentsContentProvider.
 */
using Android.Content;
using Android.Database;

namespace Taltedex.Android.Core.Storage
{
    internal class Message
    {
        internal class Attachment
        {
            internal string? FileName
            {
                get;
                set;
            }

            internal string? ContentType
            {
                get;
                set;
            }

            /// <summary>
            /// Miscellaneous.DeleteAttachmentFiles passes this to
            /// AttachmentsContentProvider.DeleteAttachmentFile, so it needs to be non-null for
            /// every attachment of a message being cleaned up.
            /// </summary>
            internal string? Location
            {
                get;
                set;
            }
        }

        internal class SmsRecipient
        {
            /// <summary>
            /// Each part has its own index and a nullable SentAt, so the parts of one recipient can
            /// carry different send times or none.
            /// </summary>
            internal class Part
            {
                internal int PartIndex
                {
                    get;
                    set;
                }

                internal long? SentAt
                {
                    get;
                    set;
                }
            }

            internal Contact? Contact
            {
                get;
                set;
            }

            internal Part[]? Parts
            {
                get;
                set;
            }
        }

        internal class EmailRecipient
        {
            internal Contact? Contact
            {
                get;
                set;
            }

            internal long? SentAt
            {
                get;
                set;
            }
        }

        internal class MmsRecipient
        {
            internal Contact? Contact
            {
                get;
                set;
            }

            internal long? SentAt
            {
                get;
                set;
            }
        }

        internal long? Id
        {
            get;
            set;
        }

        /// <summary>
        /// A plain long, unlike the nullable Id above and the nullable Configuration.Id.
        /// </summary>
        internal long ConfigurationId
        {
            get;
            set;
        }

        internal int? IncomingSubscriptionId
        {
            get;
            set;
        }

        internal string? Content
        {
            get;
            set;
        }

        internal Attachment[]? Attachments
        {
            get;
            set;
        }

        /// <summary>
        /// Not nullable, unlike the SentAt values of the recipients and parts.
        /// </summary>
        internal long ReceivedAt
        {
            get;
            set;
        }

        internal Contact? ReceivedFrom
        {
            get;
            set;
        }

        internal SmsRecipient[]? SmsRecipients
        {
            get;
            set;
        }

        internal EmailRecipient[]? EmailRecipients
        {
            get;
            set;
        }

        internal MmsRecipient[]? MmsRecipients
        {
            get;
            set;
        }
    }
}
