using System.IO;

namespace hr.brarerix.ems
{
	/// <summary> Builds a user data header: the header length byte, then the elements written,
	/// the length byte kept up to date.
	/// </summary>
	public class EMSOutputStream : MemoryStream
	{
		public void Write(PortNumbers portNumbers)
		{
			writeElement(portNumbers.toByteArray());
		}

		public void Write(Concatenation concatenation)
		{
			writeElement(concatenation.toByteArray());
		}

		private void writeElement(byte[] element)
		{
			if (Length == 0)
			{
				WriteByte(0);
			}
			Write(element, 0, element.Length);
			GetBuffer()[0] = (byte) (Length - 1);
		}
	}
}
