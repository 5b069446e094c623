using System.Collections;
using System.Collections.Specialized;

namespace hr.brarerix.mime
{
	/// <summary> A MIME header: a name, a value and the value's parameters in the order they were
	/// set.
	/// </summary>
	public class MimeHeader
	{
		private readonly string name;
		private readonly string value;
		private readonly IDictionary parameters = new ListDictionary();

		public MimeHeader(string name, string value)
		{
			this.name = name;
			this.value = value;
		}

		/// <summary> Sets a parameter, replacing one of the same name.
		/// </summary>
		public void setParam(string name, string value)
		{
			parameters[name] = value;
		}

		internal string getValue()
		{
			return value;
		}

		internal IDictionary getParams()
		{
			return parameters;
		}
	}
}
