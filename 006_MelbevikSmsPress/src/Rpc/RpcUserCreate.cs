/*
 * Sends a user name, password and product key as a UserCreate request. A success reply needs no
 * further handling, and an error code reaches the caller as the base class exception, such as
 * UserExistentException or UserProductKeyNonExistentException.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserCreate : Rpc
	{
		private string userName;
		private string password;
		private string productKey;
		
		public RpcUserCreate(System.Windows.Forms.Form parentForm, InternetConnection internetConnection) : base(parentForm, internetConnection, "UserCreate", "SmsPress", "1.0") {}

		/// <summary>
		/// Must be called before Invoke; WriteRequest reads all three values.
		/// </summary>
		public void SetInputParameters(string userName, string password, string productKey)
		{
			this.userName = userName;
			this.password = password;
			this.productKey = productKey;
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
		
			writer.WriteStartElement("UserCreate");

			writer.WriteStartElement("User");
			writer.WriteAttributeString("name", userName);
			writer.WriteAttributeString("password", password);
			writer.WriteEndElement();  // User

			// The product key goes in a separate element beside User, as the value of its "value"
			// attribute.
			writer.WriteStartElement("ProductKey");
			writer.WriteAttributeString("value", productKey);
			writer.WriteEndElement();  // ProductKey

			writer.WriteEndElement();	// UserCreate
			writer.WriteEndElement();	// Rpc name
			writer.WriteEndDocument();
			writer.Close();
		}
	}
}
