namespace hr.brarerix.mime
{
	/// <summary> A MIME body part: its content and content type.
	/// </summary>
	public class MimeBodyPart
	{
		private readonly byte[] content;
		private readonly MimeContentType contentType;

		public MimeBodyPart(byte[] content, MimeContentType contentType)
		{
			this.content = content;
			this.contentType = contentType;
		}

		internal byte[] getContent()
		{
			return content;
		}

		internal MimeContentType getContentType()
		{
			return contentType;
		}
	}
}
