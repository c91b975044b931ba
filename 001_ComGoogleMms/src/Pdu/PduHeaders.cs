/*
 * Exposes a Java MMS PDU header class to .NET through Xamarin.Android JNI bindings. It has two
 * parts: a table of int and string constants that name header fields and their allowed values, and
 * protected virtual get/set accessors keyed by an int field code. Each accessor packs its
 * arguments into a stackalloc'd JniArgumentValue buffer and calls the Java method with the same
 * registered name through the shared _members cache, then converts any returned handle or array
 * back into a managed value. For calls in the other direction, each accessor has a static
 * connector that lazily builds a delegate to an n_ callback, so Java calls on a managed subclass
 * reach its override. Many numeric codes repeat across groups (129 is Bcc, ValueNo, PriorityNormal
 * and others), so a value means something only together with the field it is stored under.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Google.Mms.Pdu
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']"
	[global::Android.Runtime.Register("com/google/mms/pdu/PduHeaders", DoNotGenerateAcw=true)]
	public class PduHeaders : global::Java.Lang.Object
	{
		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='ADAPTATION_ALLOWED']"
		[Register ("ADAPTATION_ALLOWED")]
		public const int AdaptationAllowed = (int) 188;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='ADDITIONAL_HEADERS']"
		[Register ("ADDITIONAL_HEADERS")]
		public const int AdditionalHeaders = (int) 176;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='APPLIC_ID']"
		[Register ("APPLIC_ID")]
		public const int ApplicId = (int) 183;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='ATTRIBUTES']"
		[Register ("ATTRIBUTES")]
		public const int Attributes = (int) 168;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='AUX_APPLIC_ID']"
		[Register ("AUX_APPLIC_ID")]
		public const int AuxApplicId = (int) 185;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='BCC']"
		[Register ("BCC")]
		public const int Bcc = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CANCEL_ID']"
		[Register ("CANCEL_ID")]
		public const int CancelId = (int) 190;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CANCEL_STATUS']"
		[Register ("CANCEL_STATUS")]
		public const int CancelStatus = (int) 191;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CANCEL_STATUS_REQUEST_CORRUPTED']"
		[Register ("CANCEL_STATUS_REQUEST_CORRUPTED")]
		public const int CancelStatusRequestCorrupted = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CANCEL_STATUS_REQUEST_SUCCESSFULLY_RECEIVED']"
		[Register ("CANCEL_STATUS_REQUEST_SUCCESSFULLY_RECEIVED")]
		public const int CancelStatusRequestSuccessfullyReceived = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CC']"
		[Register ("CC")]
		public const int Cc = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT']"
		[Register ("CONTENT")]
		public const int Content = (int) 174;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS']"
		[Register ("CONTENT_CLASS")]
		public const int ContentClass = (int) 186;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_CONTENT_BASIC']"
		[Register ("CONTENT_CLASS_CONTENT_BASIC")]
		public const int ContentClassContentBasic = (int) 134;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_CONTENT_RICH']"
		[Register ("CONTENT_CLASS_CONTENT_RICH")]
		public const int ContentClassContentRich = (int) 135;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_IMAGE_BASIC']"
		[Register ("CONTENT_CLASS_IMAGE_BASIC")]
		public const int ContentClassImageBasic = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_IMAGE_RICH']"
		[Register ("CONTENT_CLASS_IMAGE_RICH")]
		public const int ContentClassImageRich = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_MEGAPIXEL']"
		[Register ("CONTENT_CLASS_MEGAPIXEL")]
		public const int ContentClassMegapixel = (int) 133;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_TEXT']"
		[Register ("CONTENT_CLASS_TEXT")]
		public const int ContentClassText = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_VIDEO_BASIC']"
		[Register ("CONTENT_CLASS_VIDEO_BASIC")]
		public const int ContentClassVideoBasic = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_CLASS_VIDEO_RICH']"
		[Register ("CONTENT_CLASS_VIDEO_RICH")]
		public const int ContentClassVideoRich = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_LOCATION']"
		[Register ("CONTENT_LOCATION")]
		public const int ContentLocation = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CONTENT_TYPE']"
		[Register ("CONTENT_TYPE")]
		public const int ContentType = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='CURRENT_MMS_VERSION']"
		[Register ("CURRENT_MMS_VERSION")]
		public const int CurrentMmsVersion = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='DATE']"
		[Register ("DATE")]
		public const int Date = (int) 133;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='DELIVERY_REPORT']"
		[Register ("DELIVERY_REPORT")]
		public const int DeliveryReport = (int) 134;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='DELIVERY_TIME']"
		[Register ("DELIVERY_TIME")]
		public const int DeliveryTime = (int) 135;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='DISTRIBUTION_INDICATOR']"
		[Register ("DISTRIBUTION_INDICATOR")]
		public const int DistributionIndicator = (int) 177;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='DRM_CONTENT']"
		[Register ("DRM_CONTENT")]
		public const int DrmContent = (int) 187;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='ELEMENT_DESCRIPTOR']"
		[Register ("ELEMENT_DESCRIPTOR")]
		public const int ElementDescriptor = (int) 178;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='EXPIRY']"
		[Register ("EXPIRY")]
		public const int Expiry = (int) 136;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='FROM']"
		[Register ("FROM")]
		public const int From = (int) 137;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='FROM_ADDRESS_PRESENT_TOKEN']"
		[Register ("FROM_ADDRESS_PRESENT_TOKEN")]
		public const int FromAddressPresentToken = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='FROM_ADDRESS_PRESENT_TOKEN_STR']"
		[Register ("FROM_ADDRESS_PRESENT_TOKEN_STR")]
		public const string FromAddressPresentTokenStr = (string) "address-present-token";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='FROM_INSERT_ADDRESS_TOKEN']"
		[Register ("FROM_INSERT_ADDRESS_TOKEN")]
		public const int FromInsertAddressToken = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='FROM_INSERT_ADDRESS_TOKEN_STR']"
		[Register ("FROM_INSERT_ADDRESS_TOKEN_STR")]
		public const string FromInsertAddressTokenStr = (string) "insert-address-token";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='LIMIT']"
		[Register ("LIMIT")]
		public const int Limit = (int) 179;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MBOX_QUOTAS']"
		[Register ("MBOX_QUOTAS")]
		public const int MboxQuotas = (int) 172;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MBOX_TOTALS']"
		[Register ("MBOX_TOTALS")]
		public const int MboxTotals = (int) 170;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS']"
		[Register ("MESSAGE_CLASS")]
		public const int MessageClass = (int) 138;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_ADVERTISEMENT']"
		[Register ("MESSAGE_CLASS_ADVERTISEMENT")]
		public const int MessageClassAdvertisement = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_ADVERTISEMENT_STR']"
		[Register ("MESSAGE_CLASS_ADVERTISEMENT_STR")]
		public const string MessageClassAdvertisementStr = (string) "advertisement";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_AUTO']"
		[Register ("MESSAGE_CLASS_AUTO")]
		public const int MessageClassAuto = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_AUTO_STR']"
		[Register ("MESSAGE_CLASS_AUTO_STR")]
		public const string MessageClassAutoStr = (string) "auto";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_INFORMATIONAL']"
		[Register ("MESSAGE_CLASS_INFORMATIONAL")]
		public const int MessageClassInformational = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_INFORMATIONAL_STR']"
		[Register ("MESSAGE_CLASS_INFORMATIONAL_STR")]
		public const string MessageClassInformationalStr = (string) "informational";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_PERSONAL']"
		[Register ("MESSAGE_CLASS_PERSONAL")]
		public const int MessageClassPersonal = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_CLASS_PERSONAL_STR']"
		[Register ("MESSAGE_CLASS_PERSONAL_STR")]
		public const string MessageClassPersonalStr = (string) "personal";

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_COUNT']"
		[Register ("MESSAGE_COUNT")]
		public const int MessageCount = (int) 173;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_ID']"
		[Register ("MESSAGE_ID")]
		public const int MessageId = (int) 139;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_SIZE']"
		[Register ("MESSAGE_SIZE")]
		public const int MessageSize = (int) 142;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE']"
		[Register ("MESSAGE_TYPE")]
		public const int MessageType = (int) 140;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_ACKNOWLEDGE_IND']"
		[Register ("MESSAGE_TYPE_ACKNOWLEDGE_IND")]
		public const int MessageTypeAcknowledgeInd = (int) 133;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_CANCEL_CONF']"
		[Register ("MESSAGE_TYPE_CANCEL_CONF")]
		public const int MessageTypeCancelConf = (int) 151;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_CANCEL_REQ']"
		[Register ("MESSAGE_TYPE_CANCEL_REQ")]
		public const int MessageTypeCancelReq = (int) 150;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_DELETE_CONF']"
		[Register ("MESSAGE_TYPE_DELETE_CONF")]
		public const int MessageTypeDeleteConf = (int) 149;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_DELETE_REQ']"
		[Register ("MESSAGE_TYPE_DELETE_REQ")]
		public const int MessageTypeDeleteReq = (int) 148;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_DELIVERY_IND']"
		[Register ("MESSAGE_TYPE_DELIVERY_IND")]
		public const int MessageTypeDeliveryInd = (int) 134;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_FORWARD_CONF']"
		[Register ("MESSAGE_TYPE_FORWARD_CONF")]
		public const int MessageTypeForwardConf = (int) 138;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_FORWARD_REQ']"
		[Register ("MESSAGE_TYPE_FORWARD_REQ")]
		public const int MessageTypeForwardReq = (int) 137;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_DELETE_CONF']"
		[Register ("MESSAGE_TYPE_MBOX_DELETE_CONF")]
		public const int MessageTypeMboxDeleteConf = (int) 146;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_DELETE_REQ']"
		[Register ("MESSAGE_TYPE_MBOX_DELETE_REQ")]
		public const int MessageTypeMboxDeleteReq = (int) 145;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_DESCR']"
		[Register ("MESSAGE_TYPE_MBOX_DESCR")]
		public const int MessageTypeMboxDescr = (int) 147;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_STORE_CONF']"
		[Register ("MESSAGE_TYPE_MBOX_STORE_CONF")]
		public const int MessageTypeMboxStoreConf = (int) 140;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_STORE_REQ']"
		[Register ("MESSAGE_TYPE_MBOX_STORE_REQ")]
		public const int MessageTypeMboxStoreReq = (int) 139;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_UPLOAD_CONF']"
		[Register ("MESSAGE_TYPE_MBOX_UPLOAD_CONF")]
		public const int MessageTypeMboxUploadConf = (int) 144;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_UPLOAD_REQ']"
		[Register ("MESSAGE_TYPE_MBOX_UPLOAD_REQ")]
		public const int MessageTypeMboxUploadReq = (int) 143;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_VIEW_CONF']"
		[Register ("MESSAGE_TYPE_MBOX_VIEW_CONF")]
		public const int MessageTypeMboxViewConf = (int) 142;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_MBOX_VIEW_REQ']"
		[Register ("MESSAGE_TYPE_MBOX_VIEW_REQ")]
		public const int MessageTypeMboxViewReq = (int) 141;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_NOTIFICATION_IND']"
		[Register ("MESSAGE_TYPE_NOTIFICATION_IND")]
		public const int MessageTypeNotificationInd = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_NOTIFYRESP_IND']"
		[Register ("MESSAGE_TYPE_NOTIFYRESP_IND")]
		public const int MessageTypeNotifyrespInd = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_READ_ORIG_IND']"
		[Register ("MESSAGE_TYPE_READ_ORIG_IND")]
		public const int MessageTypeReadOrigInd = (int) 136;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_READ_REC_IND']"
		[Register ("MESSAGE_TYPE_READ_REC_IND")]
		public const int MessageTypeReadRecInd = (int) 135;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_RETRIEVE_CONF']"
		[Register ("MESSAGE_TYPE_RETRIEVE_CONF")]
		public const int MessageTypeRetrieveConf = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_SEND_CONF']"
		[Register ("MESSAGE_TYPE_SEND_CONF")]
		public const int MessageTypeSendConf = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MESSAGE_TYPE_SEND_REQ']"
		[Register ("MESSAGE_TYPE_SEND_REQ")]
		public const int MessageTypeSendReq = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MMS_VERSION']"
		[Register ("MMS_VERSION")]
		public const int MmsVersion = (int) 141;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MMS_VERSION_1_0']"
		[Register ("MMS_VERSION_1_0")]
		public const int MmsVersion10 = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MMS_VERSION_1_1']"
		[Register ("MMS_VERSION_1_1")]
		public const int MmsVersion11 = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MMS_VERSION_1_2']"
		[Register ("MMS_VERSION_1_2")]
		public const int MmsVersion12 = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MMS_VERSION_1_3']"
		[Register ("MMS_VERSION_1_3")]
		public const int MmsVersion13 = (int) 19;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_FLAGS']"
		[Register ("MM_FLAGS")]
		public const int MmFlags = (int) 164;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_FLAGS_ADD_TOKEN']"
		[Register ("MM_FLAGS_ADD_TOKEN")]
		public const int MmFlagsAddToken = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_FLAGS_FILTER_TOKEN']"
		[Register ("MM_FLAGS_FILTER_TOKEN")]
		public const int MmFlagsFilterToken = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_FLAGS_REMOVE_TOKEN']"
		[Register ("MM_FLAGS_REMOVE_TOKEN")]
		public const int MmFlagsRemoveToken = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE']"
		[Register ("MM_STATE")]
		public const int MmState = (int) 163;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE_DRAFT']"
		[Register ("MM_STATE_DRAFT")]
		public const int MmStateDraft = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE_FORWARDED']"
		[Register ("MM_STATE_FORWARDED")]
		public const int MmStateForwarded = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE_NEW']"
		[Register ("MM_STATE_NEW")]
		public const int MmStateNew = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE_RETRIEVED']"
		[Register ("MM_STATE_RETRIEVED")]
		public const int MmStateRetrieved = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='MM_STATE_SENT']"
		[Register ("MM_STATE_SENT")]
		public const int MmStateSent = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PREVIOUSLY_SENT_BY']"
		[Register ("PREVIOUSLY_SENT_BY")]
		public const int PreviouslySentBy = (int) 160;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PREVIOUSLY_SENT_DATE']"
		[Register ("PREVIOUSLY_SENT_DATE")]
		public const int PreviouslySentDate = (int) 161;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PRIORITY']"
		[Register ("PRIORITY")]
		public const int Priority = (int) 143;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PRIORITY_HIGH']"
		[Register ("PRIORITY_HIGH")]
		public const int PriorityHigh = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PRIORITY_LOW']"
		[Register ("PRIORITY_LOW")]
		public const int PriorityLow = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='PRIORITY_NORMAL']"
		[Register ("PRIORITY_NORMAL")]
		public const int PriorityNormal = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='QUOTAS']"
		[Register ("QUOTAS")]
		public const int Quotas = (int) 171;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='READ_REPLY']"
		[Register ("READ_REPLY")]
		public const int ReadReply = (int) 144;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='READ_REPORT']"
		[Register ("READ_REPORT")]
		public const int ReadReport = (int) 144;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='READ_STATUS']"
		[Register ("READ_STATUS")]
		public const int ReadStatus = (int) 155;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='READ_STATUS__DELETED_WITHOUT_BEING_READ']"
		[Register ("READ_STATUS__DELETED_WITHOUT_BEING_READ")]
		public const int ReadStatusDeletedWithoutBeingRead = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='READ_STATUS_READ']"
		[Register ("READ_STATUS_READ")]
		public const int ReadStatusRead = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RECOMMENDED_RETRIEVAL_MODE']"
		[Register ("RECOMMENDED_RETRIEVAL_MODE")]
		public const int RecommendedRetrievalMode = (int) 180;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RECOMMENDED_RETRIEVAL_MODE_MANUAL']"
		[Register ("RECOMMENDED_RETRIEVAL_MODE_MANUAL")]
		public const int RecommendedRetrievalModeManual = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RECOMMENDED_RETRIEVAL_MODE_TEXT']"
		[Register ("RECOMMENDED_RETRIEVAL_MODE_TEXT")]
		public const int RecommendedRetrievalModeText = (int) 181;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLACE_ID']"
		[Register ("REPLACE_ID")]
		public const int ReplaceId = (int) 189;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_APPLIC_ID']"
		[Register ("REPLY_APPLIC_ID")]
		public const int ReplyApplicId = (int) 184;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING']"
		[Register ("REPLY_CHARGING")]
		public const int ReplyCharging = (int) 156;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_ACCEPTED']"
		[Register ("REPLY_CHARGING_ACCEPTED")]
		public const int ReplyChargingAccepted = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_ACCEPTED_TEXT_ONLY']"
		[Register ("REPLY_CHARGING_ACCEPTED_TEXT_ONLY")]
		public const int ReplyChargingAcceptedTextOnly = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_DEADLINE']"
		[Register ("REPLY_CHARGING_DEADLINE")]
		public const int ReplyChargingDeadline = (int) 157;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_ID']"
		[Register ("REPLY_CHARGING_ID")]
		public const int ReplyChargingId = (int) 158;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_REQUESTED']"
		[Register ("REPLY_CHARGING_REQUESTED")]
		public const int ReplyChargingRequested = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_REQUESTED_TEXT_ONLY']"
		[Register ("REPLY_CHARGING_REQUESTED_TEXT_ONLY")]
		public const int ReplyChargingRequestedTextOnly = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPLY_CHARGING_SIZE']"
		[Register ("REPLY_CHARGING_SIZE")]
		public const int ReplyChargingSize = (int) 159;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='REPORT_ALLOWED']"
		[Register ("REPORT_ALLOWED")]
		public const int ReportAllowed = (int) 145;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS']"
		[Register ("RESPONSE_STATUS")]
		public const int ResponseStatus = (int) 146;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_CONTENT_NOT_ACCEPTED']"
		[Register ("RESPONSE_STATUS_ERROR_CONTENT_NOT_ACCEPTED")]
		public const int ResponseStatusErrorContentNotAccepted = (int) 135;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_MESSAGE_FORMAT_CORRUPT']"
		[Register ("RESPONSE_STATUS_ERROR_MESSAGE_FORMAT_CORRUPT")]
		public const int ResponseStatusErrorMessageFormatCorrupt = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_MESSAGE_NOT_FOUND']"
		[Register ("RESPONSE_STATUS_ERROR_MESSAGE_NOT_FOUND")]
		public const int ResponseStatusErrorMessageNotFound = (int) 133;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_NETWORK_PROBLEM']"
		[Register ("RESPONSE_STATUS_ERROR_NETWORK_PROBLEM")]
		public const int ResponseStatusErrorNetworkProblem = (int) 134;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_ADDRESS_HIDING_NOT_SUPPORTED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_ADDRESS_HIDING_NOT_SUPPORTED")]
		public const int ResponseStatusErrorPermanentAddressHidingNotSupported = (int) 234;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_CONTENT_NOT_ACCEPTED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_CONTENT_NOT_ACCEPTED")]
		public const int ResponseStatusErrorPermanentContentNotAccepted = (int) 229;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_END']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_END")]
		public const int ResponseStatusErrorPermanentEnd = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_FAILURE']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_FAILURE")]
		public const int ResponseStatusErrorPermanentFailure = (int) 224;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_LACK_OF_PREPAID']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_LACK_OF_PREPAID")]
		public const int ResponseStatusErrorPermanentLackOfPrepaid = (int) 235;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_MESSAGE_FORMAT_CORRUPT']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_MESSAGE_FORMAT_CORRUPT")]
		public const int ResponseStatusErrorPermanentMessageFormatCorrupt = (int) 226;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND")]
		public const int ResponseStatusErrorPermanentMessageNotFound = (int) 228;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_FORWARDING_DENIED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_FORWARDING_DENIED")]
		public const int ResponseStatusErrorPermanentReplyChargingForwardingDenied = (int) 232;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_LIMITATIONS_NOT_MET']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_LIMITATIONS_NOT_MET")]
		public const int ResponseStatusErrorPermanentReplyChargingLimitationsNotMet = (int) 230;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_NOT_SUPPORTED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_NOT_SUPPORTED")]
		public const int ResponseStatusErrorPermanentReplyChargingNotSupported = (int) 233;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_REQUEST_NOT_ACCEPTED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_REPLY_CHARGING_REQUEST_NOT_ACCEPTED")]
		public const int ResponseStatusErrorPermanentReplyChargingRequestNotAccepted = (int) 231;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_SENDING_ADDRESS_UNRESOLVED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_SENDING_ADDRESS_UNRESOLVED")]
		public const int ResponseStatusErrorPermanentSendingAddressUnresolved = (int) 227;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_PERMANENT_SERVICE_DENIED']"
		[Register ("RESPONSE_STATUS_ERROR_PERMANENT_SERVICE_DENIED")]
		public const int ResponseStatusErrorPermanentServiceDenied = (int) 225;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_SENDING_ADDRESS_UNRESOLVED']"
		[Register ("RESPONSE_STATUS_ERROR_SENDING_ADDRESS_UNRESOLVED")]
		public const int ResponseStatusErrorSendingAddressUnresolved = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_SERVICE_DENIED']"
		[Register ("RESPONSE_STATUS_ERROR_SERVICE_DENIED")]
		public const int ResponseStatusErrorServiceDenied = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_TRANSIENT_FAILURE']"
		[Register ("RESPONSE_STATUS_ERROR_TRANSIENT_FAILURE")]
		public const int ResponseStatusErrorTransientFailure = (int) 192;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_TRANSIENT_MESSAGE_NOT_FOUND']"
		[Register ("RESPONSE_STATUS_ERROR_TRANSIENT_MESSAGE_NOT_FOUND")]
		public const int ResponseStatusErrorTransientMessageNotFound = (int) 194;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM']"
		[Register ("RESPONSE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM")]
		public const int ResponseStatusErrorTransientNetworkProblem = (int) 195;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_TRANSIENT_PARTIAL_SUCCESS']"
		[Register ("RESPONSE_STATUS_ERROR_TRANSIENT_PARTIAL_SUCCESS")]
		public const int ResponseStatusErrorTransientPartialSuccess = (int) 196;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_TRANSIENT_SENDNG_ADDRESS_UNRESOLVED']"
		[Register ("RESPONSE_STATUS_ERROR_TRANSIENT_SENDNG_ADDRESS_UNRESOLVED")]
		public const int ResponseStatusErrorTransientSendngAddressUnresolved = (int) 193;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_UNSPECIFIED']"
		[Register ("RESPONSE_STATUS_ERROR_UNSPECIFIED")]
		public const int ResponseStatusErrorUnspecified = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_ERROR_UNSUPPORTED_MESSAGE']"
		[Register ("RESPONSE_STATUS_ERROR_UNSUPPORTED_MESSAGE")]
		public const int ResponseStatusErrorUnsupportedMessage = (int) 136;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_STATUS_OK']"
		[Register ("RESPONSE_STATUS_OK")]
		public const int ResponseStatusOk = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RESPONSE_TEXT']"
		[Register ("RESPONSE_TEXT")]
		public const int ResponseText = (int) 147;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS']"
		[Register ("RETRIEVE_STATUS")]
		public const int RetrieveStatus = (int) 153;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_END']"
		[Register ("RETRIEVE_STATUS_ERROR_END")]
		public const int RetrieveStatusErrorEnd = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_PERMANENT_CONTENT_UNSUPPORTED']"
		[Register ("RETRIEVE_STATUS_ERROR_PERMANENT_CONTENT_UNSUPPORTED")]
		public const int RetrieveStatusErrorPermanentContentUnsupported = (int) 227;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_PERMANENT_FAILURE']"
		[Register ("RETRIEVE_STATUS_ERROR_PERMANENT_FAILURE")]
		public const int RetrieveStatusErrorPermanentFailure = (int) 224;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND']"
		[Register ("RETRIEVE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND")]
		public const int RetrieveStatusErrorPermanentMessageNotFound = (int) 226;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_PERMANENT_SERVICE_DENIED']"
		[Register ("RETRIEVE_STATUS_ERROR_PERMANENT_SERVICE_DENIED")]
		public const int RetrieveStatusErrorPermanentServiceDenied = (int) 225;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_TRANSIENT_FAILURE']"
		[Register ("RETRIEVE_STATUS_ERROR_TRANSIENT_FAILURE")]
		public const int RetrieveStatusErrorTransientFailure = (int) 192;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_TRANSIENT_MESSAGE_NOT_FOUND']"
		[Register ("RETRIEVE_STATUS_ERROR_TRANSIENT_MESSAGE_NOT_FOUND")]
		public const int RetrieveStatusErrorTransientMessageNotFound = (int) 193;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM']"
		[Register ("RETRIEVE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM")]
		public const int RetrieveStatusErrorTransientNetworkProblem = (int) 194;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_STATUS_OK']"
		[Register ("RETRIEVE_STATUS_OK")]
		public const int RetrieveStatusOk = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='RETRIEVE_TEXT']"
		[Register ("RETRIEVE_TEXT")]
		public const int RetrieveText = (int) 154;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='SENDER_VISIBILITY']"
		[Register ("SENDER_VISIBILITY")]
		public const int SenderVisibility = (int) 148;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='SENDER_VISIBILITY_HIDE']"
		[Register ("SENDER_VISIBILITY_HIDE")]
		public const int SenderVisibilityHide = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='SENDER_VISIBILITY_SHOW']"
		[Register ("SENDER_VISIBILITY_SHOW")]
		public const int SenderVisibilityShow = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='START']"
		[Register ("START")]
		public const int Start = (int) 175;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS']"
		[Register ("STATUS")]
		public const int Status = (int) 149;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_DEFERRED']"
		[Register ("STATUS_DEFERRED")]
		public const int StatusDeferred = (int) 131;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_EXPIRED']"
		[Register ("STATUS_EXPIRED")]
		public const int StatusExpired = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_FORWARDED']"
		[Register ("STATUS_FORWARDED")]
		public const int StatusForwarded = (int) 134;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_INDETERMINATE']"
		[Register ("STATUS_INDETERMINATE")]
		public const int StatusIndeterminate = (int) 133;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_REJECTED']"
		[Register ("STATUS_REJECTED")]
		public const int StatusRejected = (int) 130;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_RETRIEVED']"
		[Register ("STATUS_RETRIEVED")]
		public const int StatusRetrieved = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_TEXT']"
		[Register ("STATUS_TEXT")]
		public const int StatusText = (int) 182;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_UNREACHABLE']"
		[Register ("STATUS_UNREACHABLE")]
		public const int StatusUnreachable = (int) 135;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STATUS_UNRECOGNIZED']"
		[Register ("STATUS_UNRECOGNIZED")]
		public const int StatusUnrecognized = (int) 132;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE']"
		[Register ("STORE")]
		public const int Store = (int) 162;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORED']"
		[Register ("STORED")]
		public const int Stored = (int) 167;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS']"
		[Register ("STORE_STATUS")]
		public const int StoreStatus = (int) 165;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_END']"
		[Register ("STORE_STATUS_ERROR_END")]
		public const int StoreStatusErrorEnd = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_PERMANENT_FAILURE']"
		[Register ("STORE_STATUS_ERROR_PERMANENT_FAILURE")]
		public const int StoreStatusErrorPermanentFailure = (int) 224;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_PERMANENT_MESSAGE_FORMAT_CORRUPT']"
		[Register ("STORE_STATUS_ERROR_PERMANENT_MESSAGE_FORMAT_CORRUPT")]
		public const int StoreStatusErrorPermanentMessageFormatCorrupt = (int) 226;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND']"
		[Register ("STORE_STATUS_ERROR_PERMANENT_MESSAGE_NOT_FOUND")]
		public const int StoreStatusErrorPermanentMessageNotFound = (int) 227;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_PERMANENT_MMBOX_FULL']"
		[Register ("STORE_STATUS_ERROR_PERMANENT_MMBOX_FULL")]
		public const int StoreStatusErrorPermanentMmboxFull = (int) 228;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_PERMANENT_SERVICE_DENIED']"
		[Register ("STORE_STATUS_ERROR_PERMANENT_SERVICE_DENIED")]
		public const int StoreStatusErrorPermanentServiceDenied = (int) 225;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_TRANSIENT_FAILURE']"
		[Register ("STORE_STATUS_ERROR_TRANSIENT_FAILURE")]
		public const int StoreStatusErrorTransientFailure = (int) 192;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM']"
		[Register ("STORE_STATUS_ERROR_TRANSIENT_NETWORK_PROBLEM")]
		public const int StoreStatusErrorTransientNetworkProblem = (int) 193;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_SUCCESS']"
		[Register ("STORE_STATUS_SUCCESS")]
		public const int StoreStatusSuccess = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='STORE_STATUS_TEXT']"
		[Register ("STORE_STATUS_TEXT")]
		public const int StoreStatusText = (int) 166;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='SUBJECT']"
		[Register ("SUBJECT")]
		public const int Subject = (int) 150;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='TO']"
		[Register ("TO")]
		public const int To = (int) 151;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='TOTALS']"
		[Register ("TOTALS")]
		public const int Totals = (int) 169;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='TRANSACTION_ID']"
		[Register ("TRANSACTION_ID")]
		public const int TransactionId = (int) 152;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='VALUE_ABSOLUTE_TOKEN']"
		[Register ("VALUE_ABSOLUTE_TOKEN")]
		public const int ValueAbsoluteToken = (int) 128;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='VALUE_NO']"
		[Register ("VALUE_NO")]
		public const int ValueNo = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='VALUE_RELATIVE_TOKEN']"
		[Register ("VALUE_RELATIVE_TOKEN")]
		public const int ValueRelativeToken = (int) 129;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/field[@name='VALUE_YES']"
		[Register ("VALUE_YES")]
		public const int ValueYes = (int) 128;
		/// <summary>
		/// Raw JNI class handle for com/google/mms/pdu/PduHeaders, read from the peer type held by
		/// _members. It is static and internal, so code in this assembly can reach the Java class
		/// without creating an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				// The handle is read from _members on every access rather than copied into a field
				// here. The reference belongs to the peer type inside _members, so callers use it
				// but must not delete it.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Every instance returns the same static _members object. Method ID lookups keyed by the
		/// __id strings below are therefore cached once per class and shared by all PduHeaders
		/// wrappers and subclass instances.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members: the Java class handle and the
		/// managed type this binding was generated for. The Java.Lang.Object base compares against
		/// them to tell a plain PduHeaders apart from a managed subclass.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass. It is the type passed to the XAPeerMembers
		/// constructor below, typeof(PduHeaders), not the runtime type of the current instance.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Activation constructor used when a Java object already exists and only a managed wrapper
		/// is needed. GetObject&lt;PduHeaders&gt; in the n_ callbacks relies on it. The transfer
		/// argument says whether the wrapper takes over the given reference or leaves it with the
		/// caller.
		/// </summary>
		protected PduHeaders (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Built once during static initialization. It binds the JNI class path to the managed
		/// type, and every InstanceMethods call below resolves and caches method IDs through it. If
		/// the class string or any __id stops matching the Java side, the method lookup fails at
		/// call time rather than at compile time.
		/// </summary>
		internal static readonly JniPeerMembers _members =  new XAPeerMembers ("com/google/mms/pdu/PduHeaders", typeof (PduHeaders));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/constructor[@name='PduHeaders' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe PduHeaders () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means the object was created from the Java side and activation
			// already attached the Java peer before this body ran. Returning here avoids
			// allocating a second Java object and replacing the existing handle.
			if (Handle != IntPtr.Zero)
				return;

			// GetType() passes the runtime type, not typeof(PduHeaders), so for a managed subclass
			// the Java object is created for that subclass. The "()V" signature selects the Java
			// no-argument constructor, and the result is a local reference.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands ownership of the new local reference to this wrapper. It must
			// run before FinishCreateInstance, because that call needs this object to already
			// carry a valid Handle.
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java no-argument constructor on the object created above. The null argument
			// list matches the empty "()V" signature, so the Java constructor receives no
			// parameters.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Cached delegate for the appendEncodedStringValue callback. It stays null until the
		/// connector below first runs, and afterwards the static field keeps the delegate
		/// reachable, so native code holding a pointer to it is never left with a collected
		/// delegate.
		/// </summary>
		static Delegate cb_appendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector named as the third argument of the Register attribute on
		/// AppendEncodedStringValue. The runtime calls it when it registers native methods for a
		/// managed subclass that overrides the method, and JNINativeWrapper.CreateDelegate wraps
		/// the n_ callback so exceptions are handled at the JNI boundary.
		/// </summary>
		static Delegate GetAppendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_IHandler ()
		{
			// Built only on the first request and reused afterwards. The Action signature lists
			// env, this, value handle and int field, mirroring the JNI descriptor
			// (Lcom/google/mms/pdu/EncodedStringValue;I)V plus the two standard JNI leading
			// arguments.
			if (cb_appendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I == null)
				cb_appendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_AppendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I);
			// Every later registration receives this same instance, so repeated calls create no
			// further delegates.
			return cb_appendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I;
		}

		/// <summary>
		/// Entry point from Java when appendEncodedStringValue is called on an object whose managed
		/// type overrides it. The arguments arrive in JNI order: environment, receiver,
		/// EncodedStringValue handle, then the int field code.
		/// </summary>
		static void n_AppendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I (IntPtr jnienv, IntPtr native__this, IntPtr native_value, int @field)
		{
			// DoNotTransfer looks up or creates the managed wrapper without taking ownership. The
			// receiver reference belongs to the calling Java frame and is released when that frame
			// returns.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The value handle is converted the same way. The managed override sees an
			// EncodedStringValue wrapper rather than a raw IntPtr, and the Java caller keeps
			// ownership of the reference.
			var value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch reaches the subclass override. If that override calls base, the
			// base method below goes through InvokeVirtualVoidMethod, which Java.Interop resolves
			// so the Java implementation runs instead of re-entering this callback.
			__this.AppendEncodedStringValue (value, @field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='appendEncodedStringValue' and count(parameter)=2 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue'] and parameter[2][@type='int']]"
		[Register ("appendEncodedStringValue", "(Lcom/google/mms/pdu/EncodedStringValue;I)V", "GetAppendEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_IHandler")]
		protected virtual unsafe void AppendEncodedStringValue (global::Com.Google.Mms.Pdu.EncodedStringValue value, int @field)
		{
			// The key is "name.signature" and must match the Register attribute exactly. _members
			// caches the resolved method ID under this string, so any typo fails only when the
			// method is first called.
			const string __id = "appendEncodedStringValue.(Lcom/google/mms/pdu/EncodedStringValue;I)V";
			// try/finally makes sure the KeepAlive below runs even when the Java method throws and
			// the exception propagates back into managed code.
			try {
				// Two stack slots, one per Java parameter and in declaration order. stackalloc
				// avoids a heap allocation, and the memory is released when the method returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null value is sent as IntPtr.Zero, which Java sees as null. Otherwise the
				// wrapper's existing handle is passed without creating a new reference, which is
				// why value must stay alive until the call ends.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// The field code passes through unchanged. For example,
				// AppendEncodedStringValue(v, PduHeaders.To) places 151 in slot 1, after the
				// object handle in slot 0.
				__args [1] = new JniArgumentValue (@field);
				// Void call with no result to convert. Any Java exception raised here surfaces as
				// a managed exception thrown from this line.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the value wrapper from being collected while its handle is in use by the
				// JNI call above. Without this, finalization could release the handle mid-call.
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for the getEncodedStringValue callback. Like every cb_ field here, it
		/// starts as null and is filled on the first connector call.
		/// </summary>
		static Delegate cb_getEncodedStringValue_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetEncodedStringValue overrides, referenced by name from the Register
		/// attribute below. Renaming this method without updating that attribute string breaks
		/// native registration for subclasses.
		/// </summary>
		static Delegate GetGetEncodedStringValue_IHandler ()
		{
			// The Func type ends in IntPtr because the Java method returns an object reference.
			// The callback therefore has to hand Java a JNI handle, not a managed object.
			if (cb_getEncodedStringValue_I == null)
				cb_getEncodedStringValue_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetEncodedStringValue_I);
			// Repeated calls return the cached delegate, so exactly one delegate per callback
			// exists for the lifetime of the process.
			return cb_getEncodedStringValue_I;
		}

		/// <summary>
		/// Called from Java with the receiver and an int field code. It returns a JNI handle for
		/// the EncodedStringValue that the managed override produces.
		/// </summary>
		static IntPtr n_GetEncodedStringValue_I (IntPtr jnienv, IntPtr native__this, int @field)
		{
			// Resolves the managed wrapper for the Java receiver without owning its reference,
			// which stays with the Java caller's frame.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle converts the managed result into a local reference that Java
			// receives as the method's return value. Ownership of that reference passes to the
			// Java caller.
			return JNIEnv.ToLocalJniHandle (__this.GetEncodedStringValue (@field));
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='getEncodedStringValue' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getEncodedStringValue", "(I)Lcom/google/mms/pdu/EncodedStringValue;", "GetGetEncodedStringValue_IHandler")]
		protected virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue GetEncodedStringValue (int @field)
		{
			// The descriptor (I)Lcom/google/mms/pdu/EncodedStringValue; includes the return type.
			// An override-compatible Java method with a different return type would not match this
			// key.
			const string __id = "getEncodedStringValue.(I)Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				// One slot holds the single int field argument. For example,
				// GetEncodedStringValue(PduHeaders.Subject) sends 150.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (@field);
				// __rm is a local reference to whatever object Java returned. It is handed
				// straight to GetObject so it is not leaked.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets the conversion consume the local reference. If a managed
				// wrapper for that Java object already exists, the existing wrapper is returned,
				// so identity is kept across calls.
				return global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getEncodedStringValues callback, whose Java method returns an
		/// array of EncodedStringValue rather than a single value.
		/// </summary>
		static Delegate cb_getEncodedStringValues_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetEncodedStringValues overrides. It is wired up only when a managed
		/// subclass overrides the method and the runtime registers its natives.
		/// </summary>
		static Delegate GetGetEncodedStringValues_IHandler ()
		{
			// The Func type returns IntPtr because the Java return type is an object array, which
			// crosses JNI as a single reference.
			if (cb_getEncodedStringValues_I == null)
				cb_getEncodedStringValues_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetEncodedStringValues_I);
			// Returns the cached delegate. Creation is not locked, so the null check and the
			// assignment are not done as one atomic step.
			return cb_getEncodedStringValues_I;
		}

		/// <summary>
		/// Java-to-managed entry for getEncodedStringValues. It receives the field code and returns
		/// a Java array reference built from the managed result.
		/// </summary>
		static IntPtr n_GetEncodedStringValues_I (IntPtr jnienv, IntPtr native__this, int @field)
		{
			// The receiver is resolved without ownership, so no JNI reference is released when
			// this callback returns.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewArray builds a new Java array holding the elements of the managed result
			// and returns its local reference as the Java return value.
			return JNIEnv.NewArray (__this.GetEncodedStringValues (@field));
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='getEncodedStringValues' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getEncodedStringValues", "(I)[Lcom/google/mms/pdu/EncodedStringValue;", "GetGetEncodedStringValues_IHandler")]
		protected virtual unsafe global::Com.Google.Mms.Pdu.EncodedStringValue[] GetEncodedStringValues (int @field)
		{
			// The array return type appears as "[L...;" in the descriptor. It must match the
			// Register attribute, or the cached method lookup fails.
			const string __id = "getEncodedStringValues.(I)[Lcom/google/mms/pdu/EncodedStringValue;";
			try {
				// Single stack slot for the int field argument, the only parameter of the Java
				// method.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (@field);
				// The Java array comes back as a local reference in __rm and is converted on the
				// next line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// JNIEnv.GetArray builds a managed EncodedStringValue[] from the Java array.
				// TransferLocalRef lets it release the local reference once conversion is done, so
				// the caller receives only the managed array.
				return (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getLongInteger callback. Its return value is a primitive long, so
		/// no handle conversion is involved.
		/// </summary>
		static Delegate cb_getLongInteger_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetLongInteger overrides. The runtime looks it up by the name given in the
		/// Register attribute.
		/// </summary>
		static Delegate GetGetLongInteger_IHandler ()
		{
			// Func<IntPtr, IntPtr, int, long>: the trailing long matches the J return type in the
			// descriptor (I)J.
			if (cb_getLongInteger_I == null)
				cb_getLongInteger_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long>) n_GetLongInteger_I);
			// Returns the single cached delegate for this callback.
			return cb_getLongInteger_I;
		}

		/// <summary>
		/// Java-to-managed entry for getLongInteger. Because both the argument and the result are
		/// primitives, nothing needs marshaling beyond the receiver.
		/// </summary>
		static long n_GetLongInteger_I (IntPtr jnienv, IntPtr native__this, int @field)
		{
			// Looks up the managed wrapper for the receiver. Without it, the override could not be
			// invoked.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The override's long result is returned directly to Java as a jlong, with no wrapping
			// or reference handling.
			return __this.GetLongInteger (@field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='getLongInteger' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getLongInteger", "(I)J", "GetGetLongInteger_IHandler")]
		protected virtual unsafe long GetLongInteger (int @field)
		{
			// Descriptor (I)J: one int argument and a 64-bit long result.
			const string __id = "getLongInteger.(I)J";
			try {
				// One slot carries the field code. For example,
				// GetLongInteger(PduHeaders.MessageSize) sends 142.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (@field);
				// InvokeVirtualInt64Method matches the J return type. Using an Int32 invoke here
				// would not match the Java method's return.
				var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getOctet callback.
		/// </summary>
		static Delegate cb_getOctet_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetOctet overrides, named in the Register attribute on GetOctet below.
		/// </summary>
		static Delegate GetGetOctet_IHandler ()
		{
			// Func<IntPtr, IntPtr, int, int>: one int argument and an int result, matching the
			// descriptor (I)I.
			if (cb_getOctet_I == null)
				cb_getOctet_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_GetOctet_I);
			// Returns the cached delegate, so registering the same subclass again reuses it.
			return cb_getOctet_I;
		}

		/// <summary>
		/// Java-to-managed entry for getOctet. It returns the int produced by the managed override
		/// straight back to Java.
		/// </summary>
		static int n_GetOctet_I (IntPtr jnienv, IntPtr native__this, int @field)
		{
			// Resolves the receiver wrapper without taking ownership of Java's reference.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The int result needs no conversion. Even though the name suggests a single byte, the
			// value crosses JNI as a full 32-bit int, so values above 255 are not clipped here.
			return __this.GetOctet (@field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='getOctet' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getOctet", "(I)I", "GetGetOctet_IHandler")]
		protected virtual unsafe int GetOctet (int @field)
		{
			// Descriptor (I)I: the octet getter takes an int field and returns an int.
			const string __id = "getOctet.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One slot with the field code. For example, GetOctet(PduHeaders.Priority) sends
				// 143, and the Java side's answer is returned as-is.
				__args [0] = new JniArgumentValue (@field);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the getTextString callback. That Java method returns a byte array
		/// rather than a string object.
		/// </summary>
		static Delegate cb_getTextString_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for GetTextString overrides, referenced by the Register attribute on
		/// GetTextString.
		/// </summary>
		static Delegate GetGetTextString_IHandler ()
		{
			// The IntPtr return in the Func type carries the Java byte[] reference produced by the
			// callback.
			if (cb_getTextString_I == null)
				cb_getTextString_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetTextString_I);
			// Returns the single cached delegate.
			return cb_getTextString_I;
		}

		/// <summary>
		/// Java-to-managed entry for getTextString. It takes the field code and returns a Java byte
		/// array built from the managed result.
		/// </summary>
		static IntPtr n_GetTextString_I (IntPtr jnienv, IntPtr native__this, int @field)
		{
			// Resolves the receiver wrapper, leaving the JNI reference owned by the Java caller.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JNIEnv.NewArray creates a Java byte[] from the override's managed byte[] and returns
			// its local reference to Java.
			return JNIEnv.NewArray (__this.GetTextString (@field));
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='getTextString' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getTextString", "(I)[B", "GetGetTextString_IHandler")]
		protected virtual unsafe byte[] GetTextString (int @field)
		{
			// Descriptor (I)[B: text values are exchanged as raw byte arrays, so any character
			// encoding is applied by callers, not here.
			const string __id = "getTextString.(I)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// One slot with the field code. For example,
				// GetTextString(PduHeaders.TransactionId) sends 152.
				__args [0] = new JniArgumentValue (@field);
				// The returned Java byte[] arrives as a local reference and is converted on the
				// next line.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetArray with typeof(byte) builds a managed byte[] from the Java array and,
				// under TransferLocalRef, releases the local reference afterwards.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setEncodedStringValue callback. Its shape matches the append
		/// callback above: object value first, int field second.
		/// </summary>
		static Delegate cb_setEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEncodedStringValue overrides, named in the Register attribute below.
		/// </summary>
		static Delegate GetSetEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_IHandler ()
		{
			// Action rather than Func because the Java method returns void. The IntPtr before the
			// int is the EncodedStringValue handle.
			if (cb_setEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I == null)
				cb_setEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I);
			// Returns the cached delegate for reuse across registrations.
			return cb_setEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I;
		}

		/// <summary>
		/// Java-to-managed entry for setEncodedStringValue, called with the receiver, a value
		/// handle and a field code.
		/// </summary>
		static void n_SetEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_I (IntPtr jnienv, IntPtr native__this, IntPtr native_value, int @field)
		{
			// Receiver lookup without ownership, as in the other callbacks.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming value handle for the override without taking ownership. The Java
			// caller still owns that reference.
			var value = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.EncodedStringValue> (native_value, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the override. Calling base from the override reaches the Java
			// implementation through the invoke path below.
			__this.SetEncodedStringValue (value, @field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='setEncodedStringValue' and count(parameter)=2 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue'] and parameter[2][@type='int']]"
		[Register ("setEncodedStringValue", "(Lcom/google/mms/pdu/EncodedStringValue;I)V", "GetSetEncodedStringValue_Lcom_google_mms_pdu_EncodedStringValue_IHandler")]
		protected virtual unsafe void SetEncodedStringValue (global::Com.Google.Mms.Pdu.EncodedStringValue value, int @field)
		{
			// The key shares its signature with appendEncodedStringValue and differs only in name,
			// so the two methods must not be confused when editing the Register attributes.
			const string __id = "setEncodedStringValue.(Lcom/google/mms/pdu/EncodedStringValue;I)V";
			try {
				// Two slots in Java parameter order: the object handle, then the int field code.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null value is sent as IntPtr.Zero (Java null). Otherwise the existing wrapper
				// handle is passed without creating a new reference.
				__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
				// Field code in slot 1. For example, SetEncodedStringValue(v, PduHeaders.Subject)
				// sends 150 after the handle.
				__args [1] = new JniArgumentValue (@field);
				// Void Java call. Any Java exception is rethrown as a managed exception after the
				// finally block runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the wrapper alive until the JNI call above has finished using its handle.
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for the setEncodedStringValues callback, which takes an array of
		/// EncodedStringValue.
		/// </summary>
		static Delegate cb_setEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetEncodedStringValues overrides, named in the Register attribute below.
		/// </summary>
		static Delegate GetSetEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_IHandler ()
		{
			// The array parameter crosses JNI as a single IntPtr, so the Action signature matches
			// the single-object setters.
			if (cb_setEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I == null)
				cb_setEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I);
			// Returns the cached delegate.
			return cb_setEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I;
		}

		/// <summary>
		/// Java-to-managed entry for setEncodedStringValues. native_value is the Java array
		/// reference owned by the Java caller.
		/// </summary>
		static void n_SetEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_I (IntPtr jnienv, IntPtr native__this, IntPtr native_value, int @field)
		{
			// Receiver lookup without ownership.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a managed EncodedStringValue[] from the Java array. DoNotTransfer leaves the
			// array reference with Java, so it is not released here.
			var value = (global::Com.Google.Mms.Pdu.EncodedStringValue[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (global::Com.Google.Mms.Pdu.EncodedStringValue));
			// The override receives the managed array and may change its elements in place.
			__this.SetEncodedStringValues (value, @field);
			// When the managed array is non-null, its elements are copied back into the Java array
			// afterwards, so in-place changes made by the override are visible to the Java caller.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='setEncodedStringValues' and count(parameter)=2 and parameter[1][@type='com.google.mms.pdu.EncodedStringValue[]'] and parameter[2][@type='int']]"
		[Register ("setEncodedStringValues", "([Lcom/google/mms/pdu/EncodedStringValue;I)V", "GetSetEncodedStringValues_arrayLcom_google_mms_pdu_EncodedStringValue_IHandler")]
		protected virtual unsafe void SetEncodedStringValues (global::Com.Google.Mms.Pdu.EncodedStringValue[] value, int @field)
		{
			// Descriptor with an object-array first parameter and an int second. It must match the
			// Register attribute exactly.
			const string __id = "setEncodedStringValues.([Lcom/google/mms/pdu/EncodedStringValue;I)V";
			// The Java array is created before the try block, so the finally block only ever works
			// with an array that was actually built from value.
			var native_value = JNIEnv.NewArray (value);
			try {
				// Two stack slots: the Java array reference, then the field code.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Passes the new Java array, not the managed array. The Java method works on this
				// separate copy.
				__args [0] = new JniArgumentValue (native_value);
				// Field code in slot 1. For example, SetEncodedStringValues(arr, PduHeaders.To)
				// sends 151.
				__args [1] = new JniArgumentValue (@field);
				// After this call, the Java side may have changed elements of native_value. The
				// finally block handles that.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Cleanup runs only for a non-null managed array, the only case in which the
				// copy-back target exists.
				if (value != null) {
					// Copies the Java array's elements back into the caller's managed array, so
					// in-place changes made by Java show up in managed code. The lengths match
					// because the Java array was built from value.
					JNIEnv.CopyArray (native_value, value);
					// Releases the local reference created by NewArray. Without this, repeated
					// calls on one thread would keep adding to that JNI frame's local reference
					// table until the frame returns.
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps the managed array reachable until the copy-back above has completed.
				global::System.GC.KeepAlive (value);
			}
		}

		/// <summary>
		/// Delegate cache for the setLongInteger callback. Both arguments are primitives.
		/// </summary>
		static Delegate cb_setLongInteger_JI;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetLongInteger overrides, named in the Register attribute below.
		/// </summary>
		static Delegate GetSetLongInteger_JIHandler ()
		{
			// Action<IntPtr, IntPtr, long, int>: the long value comes before the int field,
			// matching the descriptor (JI)V.
			if (cb_setLongInteger_JI == null)
				cb_setLongInteger_JI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, long, int>) n_SetLongInteger_JI);
			// Returns the cached delegate.
			return cb_setLongInteger_JI;
		}

		/// <summary>
		/// Java-to-managed entry for setLongInteger. The primitive arguments arrive directly and
		/// need no conversion.
		/// </summary>
		static void n_SetLongInteger_JI (IntPtr jnienv, IntPtr native__this, long value, int @field)
		{
			// Receiver lookup without ownership.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards value and field in the same order they arrived: value first, field second.
			__this.SetLongInteger (value, @field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='setLongInteger' and count(parameter)=2 and parameter[1][@type='long'] and parameter[2][@type='int']]"
		[Register ("setLongInteger", "(JI)V", "GetSetLongInteger_JIHandler")]
		protected virtual unsafe void SetLongInteger (long value, int @field)
		{
			// Descriptor (JI)V: a long value followed by an int field code.
			const string __id = "setLongInteger.(JI)V";
			try {
				// Two slots; the first holds a 64-bit value, and the JniArgumentValue(long)
				// constructor fills it as a J argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Value goes first. SetLongInteger(1000, PduHeaders.MessageSize) places 1000 in
				// slot 0 and 142 in slot 1.
				__args [0] = new JniArgumentValue (value);
				// Field code in the second slot, after the value.
				__args [1] = new JniArgumentValue (@field);
				// Void call. Nothing is returned and no references need cleanup.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setOctet callback.
		/// </summary>
		static Delegate cb_setOctet_II;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetOctet overrides, named in the Register attribute below.
		/// </summary>
		static Delegate GetSetOctet_IIHandler ()
		{
			// Action<IntPtr, IntPtr, int, int>: value and field are both int, matching (II)V.
			if (cb_setOctet_II == null)
				cb_setOctet_II = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int>) n_SetOctet_II);
			// Returns the cached delegate.
			return cb_setOctet_II;
		}

		/// <summary>
		/// Java-to-managed entry for setOctet. Both value and field are plain ints, so the compiler
		/// cannot catch them being swapped.
		/// </summary>
		static void n_SetOctet_II (IntPtr jnienv, IntPtr native__this, int value, int @field)
		{
			// Receiver lookup without ownership.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Keeps the order value, then field. Swapping them here would store a field code as a
			// value with no compile error.
			__this.SetOctet (value, @field);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='setOctet' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("setOctet", "(II)V", "GetSetOctet_IIHandler")]
		protected virtual unsafe void SetOctet (int value, int @field)
		{
			// Descriptor (II)V: two ints, value first and field second.
			const string __id = "setOctet.(II)V";
			try {
				// Two int slots. The order is the only thing that tells value and field apart.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Value first. For example, SetOctet(PduHeaders.PriorityHigh, PduHeaders.Priority)
				// places 130 here and 143 in the next slot.
				__args [0] = new JniArgumentValue (value);
				// Field code second. Passing the arguments the other way round would send 143 as
				// the value for header 130, and the types alone would not reveal the mistake.
				__args [1] = new JniArgumentValue (@field);
				// Void call with no result. Java exceptions surface as managed exceptions here.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Delegate cache for the setTextString callback, whose value is a byte array.
		/// </summary>
		static Delegate cb_setTextString_arrayBI;
#pragma warning disable 0169
		/// <summary>
		/// Connector for SetTextString overrides, named in the Register attribute below.
		/// </summary>
		static Delegate GetSetTextString_arrayBIHandler ()
		{
			// The byte[] parameter crosses JNI as an IntPtr reference, followed by the int field
			// code.
			if (cb_setTextString_arrayBI == null)
				cb_setTextString_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_SetTextString_arrayBI);
			// Returns the cached delegate.
			return cb_setTextString_arrayBI;
		}

		/// <summary>
		/// Java-to-managed entry for setTextString. native_value is a Java byte[] owned by the Java
		/// caller.
		/// </summary>
		static void n_SetTextString_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_value, int @field)
		{
			// Receiver lookup without ownership.
			var __this = global::Java.Lang.Object.GetObject<global::Com.Google.Mms.Pdu.PduHeaders> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Builds a managed byte[] from the Java array without taking its reference, which
			// stays with Java.
			var value = (byte[]) JNIEnv.GetArray (native_value, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The override receives the managed bytes and may modify them in place.
			__this.SetTextString (value, @field);
			// For a non-null managed array, the bytes are written back into the Java array
			// afterwards, so the Java caller sees any in-place edits made by the override.
			if (value != null)
				JNIEnv.CopyArray (value, native_value);
		}
#pragma warning restore 0169
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.mms.pdu']/class[@name='PduHeaders']/method[@name='setTextString' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("setTextString", "([BI)V", "GetSetTextString_arrayBIHandler")]
		protected virtual unsafe void SetTextString (byte[] value, int @field)
		{
			// Descriptor ([BI)V: a byte array value followed by an int field code.
			const string __id = "setTextString.([BI)V";
			// The Java byte[] is created before the try block, so the finally block only cleans up
			// an array that exists.
			var native_value = JNIEnv.NewArray (value);
			try {
				// Two slots: the Java array reference, then the field code.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Passes the Java copy of the bytes. Java works on this array, not directly on the
				// managed one.
				__args [0] = new JniArgumentValue (native_value);
				// Field code second. For example, SetTextString(bytes, PduHeaders.ContentLocation)
				// sends 131.
				__args [1] = new JniArgumentValue (@field);
				// Java may change the bytes of native_value in place during this call. The finally
				// block copies such changes back.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back and release happen only for a non-null managed array.
				if (value != null) {
					// Copies the Java array's bytes back into the caller's byte[], so any in-place
					// changes Java made are reflected in managed code.
					JNIEnv.CopyArray (native_value, value);
					// Releases the local reference from NewArray, so repeated calls on one thread
					// do not keep adding to that frame's JNI local reference table.
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps the managed byte[] reachable until the copy-back above has finished.
				global::System.GC.KeepAlive (value);
			}
		}

	}
}
