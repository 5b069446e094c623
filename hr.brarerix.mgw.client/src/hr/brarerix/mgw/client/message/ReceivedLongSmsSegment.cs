/*
 * Immutable record of one received segment of a long SMS, as passed to
 * MessageListener2.longSmsReceived. Besides the text, addresses and registration identifier, it
 * keeps three SAR numbers: a reference shared by all segments of one message, the total segment
 * count, and this segment's sequence number. These are what grouping and ordering segments before
 * joining their text would key on. The class itself stores and reports them only; it neither
 * checks their ranges nor joins segments.
 */
using System;
using System.Text;

namespace hr.brarerix.mgw.client.message
{
    public class ReceivedLongSmsSegment
    {
        private string registrationIdentifier;
        private string text;
        private string senderAddress;
        private string destinationAddress;

        /// <summary>
        /// These three fields have no access modifier, so they are private like the rest. The
        /// values come straight from the constructor with no check that the sequence number lies
        /// within the total.
        /// </summary>
        int sarMsgRefNum;
        int sarTotalSegments;
        int sarSegmentSeqNum;

        /// <summary>
        /// All three trailing ints share one type, so swapping sarTotalSegments and
        /// sarSegmentSeqNum at a call site compiles silently.
        /// </summary>
        public ReceivedLongSmsSegment(
            string registrationIdentifier,
            string text,
            string senderAddress,
            string destinationAddress,
            int sarMsgRefNum,
            int sarTotalSegments,
            int sarSegmentSeqNum)
        {
            this.registrationIdentifier = registrationIdentifier;
            this.text = text;
            this.senderAddress = senderAddress;
            this.destinationAddress = destinationAddress;
            this.sarMsgRefNum = sarMsgRefNum;
            this.sarTotalSegments = sarTotalSegments;
            this.sarSegmentSeqNum = sarSegmentSeqNum;
        }

        public String RegistrationIdentifier
        {
            get
            {
                return registrationIdentifier;
            }
        }

        public String Text
        {
            get
            {
                return text;
            }
        }

        public String SenderAddress
        {
            get
            {
                return senderAddress;
            }
        }

        public String DestinationAddress
        {
            get
            {
                return destinationAddress;
            }
        }

        public int SarMsgRefNum
        {
            get
            {
                return sarMsgRefNum;
            }
        }

        public int SarTotalSegments
        {
            get
            {
                return sarTotalSegments;
            }
        }

        public int SarSegmentSeqNum
        {
            get
            {
                return sarSegmentSeqNum;
            }
        }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ReceivedLongSmsSegment {");
            // The segment text is appended without a label, right after the opening brace.
            str.Append(text);
            str.Append(", Sender Address: ").Append(senderAddress);
            str.Append(", Dest. Address: ").Append(destinationAddress);
            str.Append(", SarMsgRefNum: ").Append(sarMsgRefNum);
            str.Append(", SarTotalSegments: ").Append(sarTotalSegments);
            str.Append(", SarSegmentSeqNum: ").Append(sarSegmentSeqNum);
            str.Append(", Registration ID: ").Append(registrationIdentifier);
            str.Append('}');

            return str.ToString();
        }
    }
}
