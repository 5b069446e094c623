/*
 * Adds HTTP Basic authentication to SOAP client calls: setting Username or Password rebuilds a
 * base64 "username:password" value, and GetWebRequest adds it as an Authorization header on each
 * request once either has been set.
 */
using System;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Xml.Serialization.Advanced;
using System.Xml.Schema;
using System.Text;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace org.csapi.www.schema.parlayx.common.v1_0 {
	public abstract class Stub : SoapHttpClientProtocol {
		
		private string _username;
	
		private string _password;
	
		private string _base64authorisation;

		
		public string Username {
			set {
				_username = value;
				ASCIIEncoding encoding = new ASCIIEncoding();
				// Either setter may run first; a null partner concatenates as empty, so setting
				// only the username encodes "name:".
				_base64authorisation = Convert.ToBase64String(encoding.GetBytes(_username + ":" + _password));
			}
		}
		
		public string Password {
			set {
				_password = value;
				ASCIIEncoding encoding = new ASCIIEncoding();
				_base64authorisation = Convert.ToBase64String(encoding.GetBytes(_username + ":" + _password));
			}
		}

		
		protected override System.Net.WebRequest GetWebRequest(System.Uri uri) {
			System.Net.HttpWebRequest httpWebRequest = (System.Net.HttpWebRequest)base.GetWebRequest(uri);
			// Stays null until a setter runs, so no header is sent.
			if((_base64authorisation != null)) {
				httpWebRequest.Headers.Add("Authorization", "Basic " + _base64authorisation);
			}
			httpWebRequest.KeepAlive = false;
			return httpWebRequest;
		}
	}
}
