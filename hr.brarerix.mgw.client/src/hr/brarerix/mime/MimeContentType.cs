/*
 * A Content-type MIME header built from the given content type value.
 */
namespace hr.brarerix.mime
{
    public class MimeContentType : MimeHeader
    {
        public MimeContentType(string theContentType) : base("Content-type", theContentType)
        {
        }
    }
}
