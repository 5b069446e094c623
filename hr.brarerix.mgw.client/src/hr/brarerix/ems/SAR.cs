/*
 * Splits a byte payload into message segments of at most 140 bytes, each led by a port-number
 * header; when several segments are needed, a concatenation header with one random reference and
 * the segment count follows, making 12 header bytes instead of 7.
 */
using System;
using System.Collections;

namespace hr.brarerix.ems
{
	/// <summary> This class converts data to SMS / EMS messages.
	/// </summary>
	public class SAR
	{
		private SAR()
		{
		}
		
		public static IList split(byte[] data, int sourcePort, int destPort)
		{
			int segmentCount = 1;
			// Up to 133 bytes fits one segment with its 7-byte header; beyond that each segment
			// carries 128 data bytes, e.g. 300 bytes gives (300+127)/128 = 3 segments.
			if (data.Length > (133))
			{
				segmentCount = (data.Length + 127) / 128;
			}
			IList retval = new ArrayList(segmentCount);
			PortNumbers portNum = new PortNumbers(sourcePort, destPort);
			try
			{
				if (segmentCount > 1)
				{
					Concatenation ec = new Concatenation();
					ec.generateRandomRef();
					ec.setMax(segmentCount);

					for (int i = 0; i < segmentCount; i++)
					{
						EMSOutputStream os = new EMSOutputStream();
						// Sequence numbers are 1-based, running from 1 to segmentCount.
						ec.setSeq(i + 1);
						os.Write(portNum);
						os.Write(ec);
						byte[] buffer;

						if (i < (segmentCount - 1))
						{
							buffer = new byte[140];
						}
						else
						{
							// The last segment takes the remainder: for 300 bytes, 300-256 = 44
							// data bytes, 56 bytes in all.
							buffer = new byte[(data.Length - i * 128) + 12];
						}
						Array.Copy(os.ToArray(), 0, buffer, 0, 12);
						Array.Copy(data, i * 128, buffer, 12, buffer.Length - 12);
						retval.Add(buffer);
						os.Close();
					}
				}
				else
				{
					EMSOutputStream os = new EMSOutputStream();
					os.Write(portNum);
					byte[] buffer = new byte[data.Length + 7];
					Array.Copy(os.ToArray(), 0, buffer, 0, 7);
					Array.Copy(data, 0, buffer, 7, data.Length);
					retval.Add(buffer);
				}
			}
			catch (System.IO.IOException)
			{
			}
			return retval;
		}
	}
}
