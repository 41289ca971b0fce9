using System.IO;
using System.Xml;
using System.Text;
using System.Security;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserProductKeyVerify : Rpc
	{
		private string productKey;
		private string email;
		private string syspin;

		public RpcUserProductKeyVerify( Form parentForm, InternetConnection internetConnection )
		:
		base( parentForm, internetConnection, "UserProductKeyVerify", "SmsPress", "1.0" )
		{

		}

		public void SetInputParameters( string productKey, string email, string syspin )
		{
			this.productKey = productKey;
			this.email = email;
			this.syspin = syspin;
		}

		// This is called by the base class to communicate success.
		protected override void ProcessSuccessResponse( XmlDocument doc, XmlElement rpcResponseElt )
		{
			XmlElement productKeyElt = ( XmlElement ) rpcResponseElt.GetElementsByTagName( "ProductKey" )[0];

			// Get output params
			productKey = productKeyElt.GetAttribute("value");
		}

		public void GetOutputParameters( out string productKey )
		{
			productKey = this.productKey;
		}

		protected override void WriteRequest( Stream stream )
		{
			// Get a "Xml Writer".
			XmlTextWriter xtw = new XmlTextWriter( stream, Encoding.UTF8 );

			// Write the document header.
			xtw.WriteStartDocument();

			// Write start element.
			xtw.WriteStartElement( InterfaceName );

			// Write the namespace and schema.
			xtw.WriteAttributeString( "xmlns", SchemaNamespace );
			xtw.WriteAttributeString( "version", InterfaceVersion );

			// Write the element start tag.

			xtw.WriteStartElement( "UserProductKeyVerify" );

			// Write the element for product key.

			xtw.WriteStartElement( "ProductKey" );
			xtw.WriteAttributeString( "value", productKey );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "SysPinInfo" );
			xtw.WriteAttributeString( "email", email );
			xtw.WriteAttributeString( "syspin", syspin );
			xtw.WriteEndElement();

			// Write the element end tag.
			xtw.WriteEndElement();

			// Write the end element.
			xtw.WriteEndElement();

			// Write the document end.
			xtw.WriteEndDocument();

			// Close doc.
			xtw.Close();
		}
	}
}
