namespace hr.brarerix.wap.wbxml.tokens
{
	/// <summary> Turns an attribute value into the bytes written as WBXML opaque data.
	/// </summary>
	public interface OpaqueDataEncoder
	{
		byte[] encode(string data);
	}
}
