namespace hr.brarerix.wap.wbxml.tokens
{
	/// <summary> The token that starts an attribute, on an attribute code page. It stands for the
	/// attribute name, optionally followed by the first part of its value; with an encoder, the
	/// value is written as opaque data instead.
	/// </summary>
	public class AttrStartToken
	{
		private readonly int page;
		private readonly int token;
		private readonly string name;
		private readonly string valuePrefix;
		private readonly OpaqueDataEncoder encoder;

		public AttrStartToken(int page, int token, string name) : this(page, token, name, "")
		{
		}

		public AttrStartToken(int page, int token, string name, string valuePrefix)
		{
			this.page = page;
			this.token = token;
			this.name = name;
			this.valuePrefix = valuePrefix;
		}

		public AttrStartToken(int page, int token, string name, OpaqueDataEncoder encoder) : this(page, token, name, "")
		{
			this.encoder = encoder;
		}

		internal int getPage()
		{
			return page;
		}

		internal int getToken()
		{
			return token;
		}

		internal string getName()
		{
			return name;
		}

		internal string getValuePrefix()
		{
			return valuePrefix;
		}

		internal OpaqueDataEncoder getEncoder()
		{
			return encoder;
		}
	}
}
