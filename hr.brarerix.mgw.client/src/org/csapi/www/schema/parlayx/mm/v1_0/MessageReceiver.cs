/*
 * Fetches the attachments of a stored multimedia message over SOAP using PocketSOAP, and turns
 * server faults into client exceptions. The write-only properties hold the credentials, endpoint
 * and timeout, so they must be set before getMessage, which reads them. getMessage builds a
 * getMessage envelope, sends it through an attachment manager wrapped around an HTTP transport,
 * and parses the reply. A parse failure goes to HandleException, which maps a SOAP fault to a
 * named exception or rethrows the original error. Any error while reading the attachments gives an
 * empty array instead of an exception.
 */
using System;

using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.message;
using PocketSOAP;
using PocketSOAPAttachments;

namespace org.csapi.www.schema.parlayx.mm.v1_0
{
	
	/// <summary>
	/// This class exposes external interface for mGW2 Parlay X MessageReceiver.
	/// </summary>
	/// <seealso cref="hr.brarerix.mgw.client.message.MessageReceiver2"/>
	internal class MessageReceiver
	{
		private System.String _username, _password;
		private System.String _URL;
		private int _timeout;
		public System.String Username
		{
			set
			{
				_username = value;
			}
			
		}
		public System.String Password
		{
			set
			{
				_password = value;
			}
			
		}
		public System.String URL
		{
			set
			{
				_URL = value;
			}
			
		}
		public int Timeout
		{
			set
			{
				_timeout = value;
			}
			
		}
		public MessageReceiver()
		{
		}
		
		
		public hr.brarerix.mgw.client.message.Attachment[] getMessage(System.String messageRefId)
		{
			CoEnvelope reqEnv = new CoEnvelopeClass();
			reqEnv.SetMethod("getMessage", "http://www.csapi.org/wsdl/parlayx/mm");
			CoAttachmentManager reqAttman = new CoAttachmentManagerClass();
			reqAttman.Format = AttachmentFormat.SOAPMIMEAttachment;
			reqEnv.Parameters.Create("messageRefIdentifier", messageRefId, null, "string", null);
			IHTTPTransportAdv transport = new HTTPTransportClass();
			transport.SOAPAction = "ReceiveMessage#getMessage";
			// Authentication is applied only when a username was set; the password is passed as
			// is, even if null.
			if (_username != null)
				transport.Authentication(_username, _password);
			transport.Timeout = _timeout;
			reqAttman.Transport = (ISOAPTransport)transport;
			// Sending through the attachment manager rather than the raw transport is what fills
			// reqAttman.Response with the reply's MIME parts.
			ISOAPTransport it = (ISOAPTransport) reqAttman;
			it.Send(_URL, reqEnv.Serialize());
			System.String responseEncoding = "";
			try
			{
				reqEnv.Parse(it, responseEncoding);
			}
			catch (System.Exception e)
			{
				// On a fault this throws, so the attachment loop below runs only after a
				// successful parse.
				this.HandleException(e, reqEnv);
			}
			try
			{
				reqEnv.Serialize();
				if (reqAttman.Response != null && reqAttman.Response.Count > 0)
				{
					int length = reqAttman.Response.Count;
					// The first response part is skipped, so the array holds one fewer entry: with
					// 3 parts, attachments[0] and [1] come from Response[1] and Response[2].
					hr.brarerix.mgw.client.message.Attachment[] attachments = new hr.brarerix.mgw.client.message.Attachment[length - 1];
					for (int i = 0; i < length - 1; i++)
					{
						CoSoapAttachment responseAttachment = reqAttman.Response[i + 1];
						System.String type = null;
						System.String subtype = null;
						System.String charset = null;
						// Splits the part's MIME type name into its type, subtype and charset for
						// the Attachment constructor.
						hr.brarerix.mgw.client.message.Attachment.ParseContentType(responseAttachment.TypeName, ref type, ref subtype, ref charset);
						attachments[i] = new hr.brarerix.mgw.client.message.Attachment((byte[]) responseAttachment.body, type, subtype, charset);
					}
					return attachments;
				}
			}
			catch (System.Exception)
			{
			}
			// Reached when there are no response parts or when reading any part threw.
			return new hr.brarerix.mgw.client.message.Attachment[0];
		}
		
		private void HandleException(System.Exception e, CoEnvelope env)
		{
			// Only a SOAP fault is translated; any other parse error is rethrown unchanged.
			if (env.MethodName == "Fault")
			{
				System.String details = null;
				System.String exceptionName = null;
				try
				{
					ISOAPNode detailsNode = null;
					try
					{
						detailsNode = env.Parameters.get_ItemByName("detail", "");
					}
					catch (System.Exception)
					{
					}
					ISOAPNode exNameNode = null;
					try
					{
						exNameNode = detailsNode.Nodes.get_ItemByName("exceptionName", "");
					}
					catch (System.Exception)
					{
					}
					ISOAPNode faultActorNode = null;
					try
					{
						faultActorNode = env.Parameters.get_ItemByName("faultactor", "");
					}
					catch (System.Exception)
					{
					}
					
					System.String exceptionNameString = null;
					if (exNameNode != null)
					{
						exceptionNameString = exNameNode.Value.ToString();
						// Keeps the last dotted segment, so "a.b.PolicyException" gives exName
						// "PolicyException".
						System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("^(\\w+\\.)*(?<exName>\\w+)");
						System.Text.RegularExpressions.Match match = regex.Match(exceptionNameString);
						exceptionName = match.Groups["exName"].Value;
					}
					// With no usable exception name in the detail, the fault actor value is used
					// as the name instead.
					if (exceptionName == null || exceptionName.Equals(""))
					{
						if (faultActorNode != null)
						{
							exceptionName = faultActorNode.Value.ToString();
						}
					}
					// Each lookup below appends the node's value plus CRLF to details; a missing
					// node, or a null detail node, just skips that piece.
					try
					{
						ISOAPNode exNode = detailsNode.Nodes.get_ItemByName(exceptionName, "");
						details = exNode.Value.ToString();
						details = details + "\r\n";
					}
					catch (System.Exception)
					{
					}
					try
					{
						ISOAPNode exNode = detailsNode.Nodes.get_ItemByName("faultData", "");
						details = details + exNode.Value.ToString();
						details = details + "\r\n";
					}
					catch (System.Exception)
					{
					}
					try
					{
						ISOAPNode exNode = detailsNode.Nodes.get_ItemByName("ServiceException", "");
						details = details + exNode.Value.ToString();
						details = details + "\r\n";
					}
					catch (System.Exception)
					{
					}
					try
					{
						ISOAPNode exNode = detailsNode.Nodes.get_ItemByName("string", "");
						details = details + exNode.Value.ToString();
						details = details + "\r\n";
					}
					catch (System.Exception)
					{
					}
				}
				catch (System.Exception)
				{
					throw e;
				}
				// Passes the gathered name and details, with the original error, to the shared
				// handler that picks the exception to raise.
				hr.brarerix.mgw.client.exceptions.ExceptionHandler.MessageHandleException(exceptionName, details, e);
			}
			else
				throw e;
		}
	}
}
