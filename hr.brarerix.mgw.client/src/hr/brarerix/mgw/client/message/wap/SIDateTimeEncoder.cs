/*
 * Packs the digits of a date string into bytes, two digits per byte, with the left digit of each
 * pair in the high nibble. Non-digit characters are ignored. Pairing starts from the right, and
 * zero bytes are dropped only while no non-zero byte has yet been written. For example,
 * "2002-04-16T12:00:00Z" gives 20 02 04 16 12.
 */
using System;
using System.IO;
using hr.brarerix.wap.wbxml.tokens;

namespace hr.brarerix.mgw.client.message.wap
{
    /// <summary>
    /// SIDateTimeEncoder
    /// </summary>
    /// Packs the String that represents a date value into the special
    /// BCD-like format for SI, two digits per byte, leaving out trailing zero bytes.

    internal class SIDateTimeEncoder : OpaqueDataEncoder
    {

        public byte[] encode(String data)
        {
            MemoryStream res = new MemoryStream();
            char[] chars = data.ToCharArray();
        
            // The value 0xFF marks that no digit is waiting for its partner; any real digit value
            // is 9 or less.
            Byte last = Convert.ToByte(0xFF);
            bool first = true;
        
            for (int i = chars.Length - 1; i >= 0; i--)
            {
                char c = chars[i];
                if (char.IsDigit(c))
                {
                    Byte b = (Byte)(Char.GetNumericValue(c));
                    if (last == Convert.ToByte(0xFF))
                    {
                        last = b;
                    }
                    else
                    {
                        // With an odd number of digits, the leftmost digit is left pending in last
                        // and is not written.
                        Byte combine = (Byte)((b << 4) | last);
                        last = Convert.ToByte(0xFF);

                        if (!(first && combine == 0x00))
                        {
                            first = false;
                            res.WriteByte(combine);
                        }
                    }
                }
            }
            // Bytes were collected right to left, so reversing them restores the date order.
            Byte[] ba = res.ToArray();
            Byte[] ba_reverse = new Byte[ba.Length];
            for (int i = 0; i < ba_reverse.Length; i++)
            {
                ba_reverse[i] = ba[ba.Length - i - 1];
            }
            return ba_reverse;
       }
    }
}
