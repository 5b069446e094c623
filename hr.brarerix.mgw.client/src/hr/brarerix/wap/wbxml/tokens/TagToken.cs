namespace hr.brarerix.wap.wbxml.tokens
{
	/// <summary> The token of an element name on a tag code page.
	/// </summary>
	public class TagToken
	{
		private readonly int page;
		private readonly int token;
		private readonly string name;

		public TagToken(int page, int token, string name)
		{
			this.page = page;
			this.token = token;
			this.name = name;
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
	}
}
