/*
 * Sends a Parlay X multimedia message through PocketSOAP as a hand-built RPC-encoded SOAP
 * envelope, with each Attachment carried as a MIME part. The caller first sets URL, timeout and
 * optionally Username and Password through write-only properties, then calls one of the two send
 * methods. Each send builds its own envelope, transport and attachment manager, posts the request,
 * parses the reply and hands any parse failure to HandleException. HandleException maps SOAP
 * faults through ExceptionHandler. sendMessage returns the raw result string, while
 * sendMessageWithResult reads requestIdentifier and count into a SendResult. Both return null when
 * the expected nodes are absent.
 */
using System;
using PocketSOAP;
using PocketSOAPAttachments;
using hr.brarerix.mgw.client.exceptions;
using hr.brarerix.mgw.client.message;


namespace org.csapi.www.schema.parlayx.mm.v1_0
{
	/// <summary>
	///Calls the sendMessage(...) sync method of the server.
	///</summary>
	internal class MessageSender
	{

		#region Setter methods

		/// <summary>
		/// Sets Username property
		/// </summary>
		public string Username 
		{
			// The stored values are read only when a send method runs, so a change affects the
			// next send.
			set
			{
				_username = value;
			}
		}

		/// <summary>
		/// Sets Password property
		/// </summary>
		public string Password
		{
			set
			{
				_password = value;
			}
		}

		/// <summary>
		/// Setsthe URL of the server
		/// </summary>
		public string URL 
		{
			set 
			{
				_URL = value;
			}
		}

		/// <summary>
		/// Sets the timeout value for the soap request
		/// </summary>
		public int Timeout 
		{
			set
			{
				_timeout = value;
			}
		}


		#endregion

		#region Private properties

		/// <summary>
		/// A null username means no HTTP authentication is set on the transport; _password is
		/// ignored in that case.
		/// </summary>
		private string _username = null;
		private string _password = null;
		private string _URL = null;
		/// <summary>
		/// Passed unchanged to the transport on every send, including the default of 0.
		/// </summary>
		private int _timeout = 0;
		

		#endregion
		
		/*
		 * This method calls sync sendMessage(..) of the server.
		 * If the call was sent successfully , returns the msgId
		 */
		public String sendMessage(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] 
			destinationAddressSet,
			String senderAddress,
			String subject,
			MessagePriority priority,
			String charging,
			Attachment[] attachments)
		{
			//Objects
			CoEnvelope env = new CoEnvelopeClass();
			CoAttachmentManager manager = new
				CoAttachmentManagerClass();
			manager.Format =
				AttachmentFormat.attachmentFormatMime;
			IHTTPTransportAdv transport = new HTTPTransportClass();
			// The SOAPAction header value is fixed and matches the sendMessage operation of the
			// service.
			transport.SOAPAction = "SendMessage#sendMessage";

			//If authentication property has beet set
			//sets the HTTP authentication
			if(_username != null)
			{
				transport.Authentication(_username,_password);
			}
			
			transport.Timeout = _timeout;
			// The HTTP transport is placed inside the attachment manager, and the manager itself
			// is then used as the transport. As a result, Send packages the envelope together with
			// every part created on manager.Request as one MIME message.
			manager.Transport = (ISOAPTransport)transport;
			
			ISOAPTransport soap = manager as ISOAPTransport;
			

			//Generates the soap envelope
			String reqBody = CreateSoapRequest(destinationAddressSet,
				senderAddress,
				subject,
				priority,
				charging);


			//Attachments
			for(int i = 0; i < attachments.Length ; i++)
			{
				// Each attachment becomes a MIME-typed part holding its bytes and content type.
				// Its ContentId is then copied over from the Attachment.
				ISoapAttachment attachment = 
					(manager.Request.Create(
						attachments[i].Bytes,
						TypeNameFormat.typeNameFormatMime,
						attachments[i].GetContentType()) );
				attachment.ContentId = attachments[i].ContentId;
				
			}

			//send the envelope
			soap.Send(_URL, reqBody);

			//parse response
			String responseEncoding = "";
			try
			{
				// An empty encoding string is passed to Parse. If parsing fails, HandleException
				// either throws a mapped client exception or rethrows the original.
				env.Parse(soap, responseEncoding);
			}
			catch(Exception e)
			{
				HandleException(e,env);
			}
			
			//Returns nodeValue from soap envelope
			CoSoapNode resultNode = null;
			try
			{
				// A missing result element is absorbed here: the lookup exception is discarded,
				// resultNode stays null, and the method returns null.
				resultNode = env.Parameters.get_ItemByName("result",null);;
			}
			catch(Exception e)
			{
				e.ToString();
			}

			// The result node's value is returned as the message identifier string.
			if(resultNode != null)
				return (System.Convert.ToString(resultNode.Value));
			else
				return null;
		} //end of sendMessage


		/*
		 * This method calls sendMessage(..) of the server.
		 * The method CHANGED in order to support smart messaging options
		 * (result SendResult object has to be returned)
		 * If the call was sent successfully , returns the SendResult
		 */
		public SendResult sendMessageWithResult(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] 
												destinationAddressSet,
												String senderAddress,
												String subject,
												MessagePriority priority,
												String charging,
												Attachment[] attachments)
		{
			//Objects
			CoEnvelope env = new CoEnvelopeClass();
			CoAttachmentManager manager = new
				CoAttachmentManagerClass();
			manager.Format =
				AttachmentFormat.attachmentFormatMime;
			IHTTPTransportAdv transport = new HTTPTransportClass();
			transport.SOAPAction = "SendMessage#sendMessage";

			//If authentication property has beet set
			//sets the HTTP authentication
			if(_username != null)
			{
				transport.Authentication(_username,_password);
			}
			
			transport.Timeout = _timeout;
			manager.Transport = (ISOAPTransport)transport;
			ISOAPTransport soap = manager as ISOAPTransport;
			

			//Generates the soap envelope
			String reqBody = CreateSoapRequest(destinationAddressSet,
				senderAddress,
				subject,
				priority,
				charging);


			//Attachments
			for(int i = 0; i < attachments.Length ; i++)
			{
				ISoapAttachment attachment = 
					(manager.Request.Create(
						attachments[i].Bytes,
						TypeNameFormat.typeNameFormatMime,
						attachments[i].GetContentType()) );
				attachment.ContentId = attachments[i].ContentId;
				
			}

			//send the envelope
			soap.Send(_URL, reqBody);

			//parse response
			String responseEncoding = "";
			try
			{
				env.Parse(soap, responseEncoding);
			}
			catch(Exception e)
			{
				HandleException(e,env);
			}
			
			//Returns nodeValue from soap envelope
			CoSoapNode requestIdentifierNode = null;
			CoSoapNode countNode = null;
			CoSoapNode resultNode = null;
			try
			{
				// The reply is expected to hold a result structure with requestIdentifier and
				// count children. Each lookup is guarded separately, so one missing child does not
				// stop the others.
				resultNode = env.Parameters.get_ItemByName("result",null);
			}
			catch(Exception e)
			{
				e.ToString();
			}

			if(resultNode != null)
			{
				try
				{
					requestIdentifierNode = resultNode.Nodes.get_ItemByName("requestIdentifier",null);
				}
				catch(Exception e)
				{
					e.ToString();
				}
				try
				{
					countNode = resultNode.Nodes.get_ItemByName("count",null);
				}
				catch(Exception e)
				{
					e.ToString();
				}

				// Without a requestIdentifier, the method returns null even when count is present.
				if(requestIdentifierNode != null)
				{
					// Defaults to one part when the server sends no count. With count "3", the
					// SendResult records 3 parts; a non-numeric count makes Convert.ToInt32 throw
					// a FormatException.
					int messageParts = 1;
					if(countNode != null)
					{
						messageParts = Convert.ToInt32(countNode.Value);
					}

					// The identifier is tagged with MESSAGE_PORT before being wrapped with the
					// part count.
					return new SendResult(new MessageId(System.Convert.ToString(requestIdentifierNode.Value),
							MessageId.MESSAGE_PORT), messageParts);
				}
			}
			return null;
		} //end of sendMessage


        /*
         * Creates soap request.
         * destinationAdressSet should have the same size as ReceiverID property
         */
		private String CreateSoapRequest(org.csapi.www.schema.parlayx.common.v1_0.EndUserIdentifier[] 
			destinationAddressSet,
			String senderAddress,
			String subject,
			MessagePriority priority,
			String charging)
		{
			// Builds a SOAP 1.1 section-5 encoded request by string concatenation. String
			// parameters are XML-escaped, and the priority is written as its enum name.
			String request = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
			request += "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" ";
			request += "xmlns:soapenc=\"http://schemas.xmlsoap.org/soap/encoding/\" ";
			request += "xmlns:tns=\"http://www.csapi.org/wsdl/parlayx/mm/v1_0/service\" ";
			request += "xmlns:types=\"http://www.csapi.org/wsdl/parlayx/mm/v1_0/service/encodedTypes\" ";
			request += "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" ";
			request += "xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\">";
			request += "<soap:Body soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">";
			request += "<q1:sendMessage xmlns:q1=\"http://www.csapi.org/wsdl/parlayx/mm\">";
			// The recipients are passed by reference. The array with id1 is placed after the
			// method element, and each element that follows it carries its own id.
			request += "<destinationAddressSet href=\"#id1\" />";
			request += "<senderAddress xsi:type=\"xsd:string\">";
			request += System.Security.SecurityElement.Escape(senderAddress);
			request += "</senderAddress>";
			request += "<subject xsi:type=\"xsd:string\" >";
			request += System.Security.SecurityElement.Escape(subject);
			request += "</subject>";
			request += "<priority xmlns:q2=\"http://www.csapi.org/schema/parlayx/mm/v1_0\" xsi:type=\"q2:MessagePriority\">";
			request += priority.ToString();
			request += "</priority>";
			request += "<charging xsi:type=\"xsd:string\" >";
			request += System.Security.SecurityElement.Escape(charging);
			request += "</charging>";
			request += "</q1:sendMessage>";		
			request += "<soapenc:Array id=\"id1\" ";
			request += "xmlns:q3=\"http://www.csapi.org/schema/parlayx/common/v1_0\" ";
			// The declared array size is the recipient count. For two recipients it reads
			// EndUserIdentifier[2], and the items point to #id2 and #id3.
			request += "soapenc:arrayType=\"q3:EndUserIdentifier[" + 
				System.Convert.ToString(destinationAddressSet.Length) + "]\">";
			for(int i = 0 ; i < destinationAddressSet.Length ; i++) 
			{
				request += "<Item href=\"#id" + System.Convert.ToString(i + 2) + "\" />";
			}
			request += "</soapenc:Array>";

			// This loop must use the same i + 2 numbering as the Item loop above, because each
			// Item href resolves to the element carrying the matching id. id1 is reserved for the
			// array.
			for(int i = 0 ; i < destinationAddressSet.Length ; i++) 
			{
				request += "<q4:EndUserIdentifier id=\"id" + 
					System.Convert.ToString(i + 2) + "\" ";
				request += "xsi:type=\"q4:EndUserIdentifier\" ";
				request += "xmlns:q4=\"http://www.csapi.org/schema/parlayx/common/v1_0\">";
				request += "<value xsi:type=\"xsd:anyURI\">";
				request += System.Security.SecurityElement.Escape(destinationAddressSet[i].value);
				request += "</value>";
				request += "</q4:EndUserIdentifier>";
			}
			request += "</soap:Body></soap:Envelope>";
			return request;
		}

		/*
		 * Used to handle exception fron CoEvelope object...
		 */
		private void HandleException(Exception e, CoEnvelope env)
		{
			// Only a parsed fault envelope is examined; any other failure is rethrown unchanged.
			if(env.MethodName == "Fault") 
			{
				string exceptionBlock = null;
				string fullExceptionCode = null;
				//for .NET server implementations

				try 
				{
					ISOAPNode faultDetail = null;
					try
					{
						// Each node lookup has its own try, so a missing node leaves its variable
						// null. For example, with no detail node, reading faultDetail.Nodes throws
						// and is swallowed, and exceptionName stays null.
						faultDetail = env.Parameters.get_ItemByName("detail","");
					} 
					catch(Exception ex) 
					{
					}

					ISOAPNode exceptionName = null;
					try 
					{
						exceptionName = faultDetail.Nodes.get_ItemByName("exceptionName","");
					}
					catch(Exception ex) 
					{
					}

					ISOAPNode faultActor = null;
					try 
					{
						faultActor = env.Parameters.get_ItemByName("faultactor","");
					}
					catch(Exception ex) 
					{
					}

					string exceptionNameString = null;
					if(exceptionName != null) 
					{
						exceptionNameString = exceptionName.Value.ToString();
						System.Text.RegularExpressions.Regex exceptionRegex =
							new System.Text.RegularExpressions.Regex(@"^(\w+\.)*(?<exName>\w+)");
						System.Text.RegularExpressions.Match m = exceptionRegex.Match(exceptionNameString);
						fullExceptionCode = m.Groups["exName"].Value;
					}
                   
					// When no name was extracted, the faultactor value is used as the code
					// instead.
					if(fullExceptionCode == null || fullExceptionCode.Equals("")) 
					{
						if(faultActor != null) 
						{
							fullExceptionCode = faultActor.Value.ToString();
						}
					}

					//read the fault detail
					try 
					{
						// First the detail child named after the code is read, then faultData,
						// ServiceException and string. Each one found is appended followed by
						// CRLF, and any that are missing are skipped, since appending to a null
						// string starts from empty.
						ISOAPNode fd = faultDetail.Nodes.get_ItemByName(fullExceptionCode,"");
						exceptionBlock = fd.Value.ToString();
						exceptionBlock += "\r\n";
					}
					catch(Exception ex) 
					{
					}

					try 
					{
						ISOAPNode faultData = faultDetail.Nodes.get_ItemByName("faultData","");
						exceptionBlock += faultData.Value.ToString();
						exceptionBlock += "\r\n";
					}
					catch(Exception ex) 
					{
					}

					try 
					{
						ISOAPNode se = faultDetail.Nodes.get_ItemByName("ServiceException","");
						exceptionBlock += se.Value.ToString();
						exceptionBlock += "\r\n";
					}
					catch(Exception ex) 
					{
					}
						
					try 
					{	
						ISOAPNode se = faultDetail.Nodes.get_ItemByName("string","");
						exceptionBlock += se.Value.ToString();
						exceptionBlock += "\r\n";
					}
					catch(Exception ex) 
					{
					}
				} 
				catch(Exception ex) 
				{
					//throw the original PocketSOAP exception
					throw e;
				}

				// The extracted code, the collected detail text and the original exception are
				// handed to ExceptionHandler for mapping.
				ExceptionHandler.MessageHandleException(fullExceptionCode,exceptionBlock,e);

			}
			else 
			{
				//not a SOAP fault - just rethrow the exception
				throw e;
			}

		}//end of HandleException
	}//end of class
}//end of namespace
