using System;

namespace hr.brarerix.ems
{
	/// <summary> The user data header element for concatenated short messages with an 8-bit
	/// reference (IEI 0x00): reference, number of segments, 1-based sequence number.
	/// </summary>
	public class Concatenation
	{
		private const int IEI = 0x00;

		private static readonly Random RANDOM = new Random();

		private int reference;
		private int max;
		private int seq;

		public void generateRandomRef()
		{
			lock (RANDOM)
			{
				reference = RANDOM.Next(256);
			}
		}

		public void setMax(int max)
		{
			this.max = max;
		}

		public void setSeq(int seq)
		{
			this.seq = seq;
		}

		internal byte[] toByteArray()
		{
			return new byte[] { IEI, 3, (byte) reference, (byte) max, (byte) seq };
		}
	}
}
