namespace hr.brarerix.ems
{
	/// <summary> The user data header element for application port addressing with 16-bit port
	/// numbers (IEI 0x05): destination port, then originator port.
	/// </summary>
	public class PortNumbers
	{
		private const int IEI = 0x05;

		private readonly int sourcePort;
		private readonly int destPort;

		public PortNumbers(int sourcePort, int destPort)
		{
			this.sourcePort = sourcePort;
			this.destPort = destPort;
		}

		internal byte[] toByteArray()
		{
			return new byte[] { IEI, 4, (byte) (destPort >> 8), (byte) destPort, (byte) (sourcePort >> 8), (byte) sourcePort };
		}
	}
}
