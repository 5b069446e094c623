namespace hr.brarerix.wap.wbxml.tokens
{
	/// <summary> The token of a string that may occur inside attribute values, on an attribute
	/// code page.
	/// </summary>
	public class AttrValueToken
	{
		private readonly int page;
		private readonly int token;
		private readonly string value;

		public AttrValueToken(int page, int token, string value)
		{
			this.page = page;
			this.token = token;
			this.value = value;
		}

		internal int getPage()
		{
			return page;
		}

		internal int getToken()
		{
			return token;
		}

		internal string getValue()
		{
			return value;
		}
	}
}
