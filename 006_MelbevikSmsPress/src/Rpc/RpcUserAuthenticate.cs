/*
 * Sends a user name and password as a UserAuthenticate request. No reply data is read, so a
 * successful check is simply Invoke returning. An error code becomes an exception from the base
 * ProcessErrorResponse.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserAuthenticate : Rpc
	{
		private string userName;
		private string password;

		public RpcUserAuthenticate(System.Windows.Forms.Form parentForm, InternetConnection internetConnection) : base(parentForm, internetConnection, "UserAuthenticate", "SmsPress", "1.0") {}
		
		/// <summary>
		/// Must be called before Invoke; both values are written as attributes of the User element.
		/// </summary>
		public void SetInputParameters(string userName, string password)
		{
			this.userName = userName;
			this.password = password;
		}

		public void GetOutputParameters()
		{
		}

		protected override void WriteRequest(Stream stream)
		{
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			writer.WriteStartDocument();
			writer.WriteStartElement(this.InterfaceName);
			writer.WriteAttributeString("xmlns", this.SchemaNamespace);
			writer.WriteAttributeString("version", this.InterfaceVersion);
		
			writer.WriteStartElement("UserAuthenticate");

			writer.WriteStartElement("User");
			writer.WriteAttributeString("name", userName);
			writer.WriteAttributeString("password", password);
			writer.WriteEndElement();  // User

			writer.WriteEndElement();	// UserAuthenticate
			writer.WriteEndElement();	// Rpc name
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
