/*
 * Translates between the client's own types and the Parlay X schema types. String addresses
 * convert to and from EndUserIdentifier URIs, client enums convert to and from Parlay X enums by
 * member name, and Parlay X delivery-status and location records become client objects. The class
 * is static-only with a private constructor. Address conversion is symmetric: a bare number gains
 * a tel: scheme going out and loses its scheme coming back, and null travels as a placeholder URI.
 * Most enum conversions catch a failed name match and return a fixed default, while the
 * location-accuracy ones let the exception escape.
 */
using System;

namespace hr.brarerix.mgw.client
{
    public class ParlayXConverter
    {
        /// <summary>
        /// Placeholder URI for a null address; its scheme equals NULL_SCHEME so
        /// fromEndUserIdentifier can turn it back into null.
        /// </summary>
        private static readonly String NULL_URI = "null://null";
        private static readonly String NULL_SCHEME = "null";
        private static readonly String TEL_SCHEME = "tel:";

        private ParlayXConverter()
        {
        }

        public static org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier toEndUserIdentifier(String address)
        {
            String uri;
            if (address != null)
            {
                // Only an address with no colon gets the tel: prefix. "12345" becomes "tel:12345",
                // while "tel:12345" or "mailto:a@b" pass through unchanged.
                uri = address.IndexOf(':') == -1 ? TEL_SCHEME + address : address;
            }
            else
            {
                // A null address is sent as the placeholder so the identifier's value is never
                // null.
                uri = NULL_URI;
            }

            return (new org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier { value = uri });
        }

        public static org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] toEndUserIdentifiers(String[] addresses)
        {
            org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] endUserIdentifiers = new org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[addresses.Length];
            // Arrays convert element by element in order; a null array throws on Length, while
            // null elements become the placeholder URI.
            for (int i = 0; i < addresses.Length; ++i)
            {
                endUserIdentifiers[i] = toEndUserIdentifier(addresses[i]);
            }
            return endUserIdentifiers;
        }

        public static String fromEndUserIdentifier(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier endUserIdentifier)
        {
            if (endUserIdentifier == null || endUserIdentifier.value == null)
            {
                throw new ArgumentNullException("EndUserIdentifier or EndUserIdentifier.Value cannot be null");
            }

            // Uri parsing of "tel:12345" gives scheme "tel" and PathAndQuery "12345", so the
            // scheme is dropped on the way back. A value that Uri cannot parse throws
            // UriFormatException.
            Uri uri = new Uri(endUserIdentifier.value);
            String scheme = uri.Scheme;
            String path = uri.PathAndQuery;
            if (scheme == null || String.Compare(scheme, NULL_SCHEME, true) == 0)
            {
                return null;
            }
            else
            {
                return path;
            }
        }
				
        public static String[] fromEndUserIdentifiers(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] endUserIdentifiers)
        {
            String[] addresses = new String[endUserIdentifiers.Length];
            for (int i = 0; i < endUserIdentifiers.Length; ++i)
            {
                addresses[i] = fromEndUserIdentifier(endUserIdentifiers[i]);
            }
            return addresses;
        }

        public static org.csapi.www.schema.parlayx.mm.v1_0.MessagePriority toParlayXMessagePriority(hr.brarerix.mgw.client.message.Priority priority)
        {
            try
            {
                // Maps by member name, ignoring case, so LOW finds Low. A name that
                // MessagePriority lacks makes Enum.Parse throw, and Default is returned.
                return (org.csapi.www.schema.parlayx.mm.v1_0.MessagePriority)Enum.Parse(typeof(org.csapi.www.schema.parlayx.mm.v1_0.MessagePriority), priority.ToString(), true);
            }
            catch (Exception)
            {
                return org.csapi.www.schema.parlayx.mm.v1_0.MessagePriority.Default;
            }
        }

        public static hr.brarerix.mgw.client.message.Priority fromParlayXMessagePriority(org.csapi.www.schema.parlayx.mm.v1_0.MessagePriority messagePriority)
        {
            try
            {
                // Reverse lookup by name; a MessagePriority with no matching Priority member falls
                // back to DEFAULT.
                return (hr.brarerix.mgw.client.message.Priority)Enum.Parse(typeof(hr.brarerix.mgw.client.message.Priority), messagePriority.ToString(), true);
            }
            catch (Exception)
            {
                return hr.brarerix.mgw.client.message.Priority.DEFAULT;
            }
        }

        public static org.csapi.www.schema.parlayx.sms.v1_0.SmsFormat toParlayXSmsFormat(hr.brarerix.mgw.client.message.Format smsFormat)
        {
            try
            {
                // Format names match SmsFormat members case-insensitively; on no match, Ems is
                // returned.
                return (org.csapi.www.schema.parlayx.sms.v1_0.SmsFormat)Enum.Parse(typeof(org.csapi.www.schema.parlayx.sms.v1_0.SmsFormat), smsFormat.ToString(), true);
            }
            catch (Exception)
            {
                return org.csapi.www.schema.parlayx.sms.v1_0.SmsFormat.Ems;
            }
        }

        public static hr.brarerix.mgw.client.message.Status fromParlayXDeliveryStatus(org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatus deliveryStatus)
        {
            try
            {
                // Both DeliveryStatus overloads map by name and turn any unmatched status into
                // DeliveryUncertain.
                return (hr.brarerix.mgw.client.message.Status)Enum.Parse(typeof(hr.brarerix.mgw.client.message.Status), deliveryStatus.ToString(), true);
            }
            catch (Exception)
            {
                return hr.brarerix.mgw.client.message.Status.DeliveryUncertain;
            }
        }

        public static hr.brarerix.mgw.client.message.Status fromParlayXDeliveryStatus(org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatus deliveryStatus)
        {
            try
            {
                return (hr.brarerix.mgw.client.message.Status)Enum.Parse(typeof(hr.brarerix.mgw.client.message.Status), deliveryStatus.ToString(), true);
            }
            catch (Exception)
            {
                return hr.brarerix.mgw.client.message.Status.DeliveryUncertain;
            }
        }
        public static hr.brarerix.mgw.client.message.DeliveryStatusInfo[] fromParlayXDeliveryStatusTypes(org.csapi.www.schema.parlayx.sms.v1_0.DeliveryStatusType[] types)
        {
            hr.brarerix.mgw.client.message.DeliveryStatusInfo[] infos = new hr.brarerix.mgw.client.message.DeliveryStatusInfo[types.Length];
            for (int i = 0; i < types.Length; ++i)
            {
                // Each entry pairs the destination address, scheme stripped by
                // fromEndUserIdentifier, with the mapped status. A null destination throws
                // ArgumentNullException and aborts the whole array.
                infos[i] = new global::hr.brarerix.mgw.client.message.DeliveryStatusInfo(fromEndUserIdentifier(types[i].destinationAddress), fromParlayXDeliveryStatus(types[i].deliveryStatus));
            }
            return infos;
        }

        public static hr.brarerix.mgw.client.message.DeliveryStatusInfo[] fromParlayXDeliveryStatusTypes(org.csapi.www.schema.parlayx.mm.v1_0.DeliveryStatusType[] types)
        {
            hr.brarerix.mgw.client.message.DeliveryStatusInfo[] infos = new hr.brarerix.mgw.client.message.DeliveryStatusInfo[types.Length];
            for (int i = 0; i < types.Length; ++i)
            {
                infos[i] = new global::hr.brarerix.mgw.client.message.DeliveryStatusInfo(fromEndUserIdentifier(types[i].destinationAddress), fromParlayXDeliveryStatus(types[i].deliveryStatus));
            }
            return infos;
        }

        public static org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationAccuracy toParlayXLocationAccuracy(hr.brarerix.mgw.client.location.Accuracy accuracy)
        {
			// Unlike the priority and format conversions, this parse is case-sensitive and has no
			// fallback. An Accuracy name without an exactly matching LocationAccuracy member
			// throws.
			return (org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationAccuracy)Enum.Parse(typeof(org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationAccuracy), accuracy.ToString());
        }

        public static hr.brarerix.mgw.client.location.Accuracy fromParlayXLocationAccuracy(org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationAccuracy locationAccuracy)
        {
			return (hr.brarerix.mgw.client.location.Accuracy)Enum.Parse(typeof(org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationAccuracy), locationAccuracy.ToString());
        }

        public static hr.brarerix.mgw.client.location.Location fromParlayXLocationInfo(org.csapi.www.schema.parlayx.terminal_location.v1_0.LocationInfo locationInfo)
        {
            // Passes longitude then latitude, the accuracy through fromParlayXLocationAccuracy,
            // and the timestamp unchanged; a null locationInfo throws.
            return new hr.brarerix.mgw.client.location.Location(locationInfo.longitude, locationInfo.latitude, fromParlayXLocationAccuracy(locationInfo.accuracy), locationInfo.dateTime);
        }
    }
}
