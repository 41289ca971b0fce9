/*
 * Sends a user's edited profile to the SmsPress RPC service. SetInputParameters stores the
 * credentials and every profile value. WriteRequest, the Rpc hook override, then serialises them
 * as a UserInfo block whose child element names match those RpcUserInfoGet reads, so values
 * fetched there can be edited and sent straight back. There is no ProcessSuccessResponse override
 * and GetOutputParameters has an empty body, so nothing from the reply is kept here.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserInfoUpdate : Rpc
	{
		/// <summary>
		/// Sent as attributes of the User element, exactly as in the other requests of this
		/// namespace.
		/// </summary>
		private string userName;
		private string password;

		private string firstName;
		private string lastName;
		private string email;
		private string mobileNumber;

		private string organisation;
		private string address1;
		private string address2;
		private string address3;
		private string town;
		private string county;
		private string postCode;
		private string countryCode;

		/// <summary>
		/// Written with ToString, so an id of 7 goes out as the text "7".
		/// </summary>
		private int marketSectorID;
		private int purchaseChannelID;


		public RpcUserInfoUpdate( Form parentForm, InternetConnection internetConnection )
		:
		base( parentForm, internetConnection, "UserInfoUpdate", "SmsPress", "1.0" )
		{

		}

		/// <summary>
		/// Must be called before the request is written; fields left unset are null strings or zero
		/// ids.
		/// </summary>
		public void SetInputParameters( string userName, string password, string firstName, string lastName, string email, string mobileNumber, string organisation, string address1, string address2, string address3, string town, string county, string postCode, string countryCode, int marketSectorID, int purchaseChannelID )
		{
			this.userName = userName;
			this.password = password;
			this.firstName = firstName;
			this.lastName = lastName;
			this.email = email;
			this.mobileNumber = mobileNumber;
			this.organisation = organisation;
			this.address1 = address1;
			this.address2 = address2;
			this.address3 = address3;
			this.town = town;
			this.county = county;
			this.postCode = postCode;
			this.countryCode = countryCode;
			this.marketSectorID = marketSectorID;
			this.purchaseChannelID = purchaseChannelID;
		}

		/// <summary>
		/// Takes no out parameters and copies nothing, keeping the same call shape as the other Rpc
		/// classes.
		/// </summary>
		public void GetOutputParameters()
		{
		}

		/// <summary>
		/// The nesting is InterfaceName, then UserInfoUpdate, then User followed by UserInfo; each
		/// WriteEndElement below closes the most recently opened element, so their count and order
		/// must match the start calls.
		/// </summary>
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

			xtw.WriteStartElement( "UserInfoUpdate" );

			// Write the element for user name.

			xtw.WriteStartElement( "User" );
			xtw.WriteAttributeString( "name", userName );
			xtw.WriteAttributeString( "password", password );
			xtw.WriteEndElement();

			// Opens the UserInfo container; it is closed only after PurchaseChannelID, so adding a
			// field means inserting it before that end call.
			xtw.WriteStartElement( "UserInfo" );

			xtw.WriteStartElement( "FirstName" );
			// WriteString writes no text for a null or empty value, so an unset field still
			// appears as an empty element rather than being left out.
			xtw.WriteString( firstName );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "LastName" );
			xtw.WriteString( lastName );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Email" );
			xtw.WriteString( email );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "MobileNumber" );
			xtw.WriteString( mobileNumber );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Organisation" );
			xtw.WriteString( organisation );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Address1" );
			xtw.WriteString( address1 );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Address2" );
			xtw.WriteString( address2 );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Address3" );
			xtw.WriteString( address3 );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Town" );
			xtw.WriteString( town );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "County" );
			xtw.WriteString( county );
			xtw.WriteEndElement();
			
			xtw.WriteStartElement( "PostCode" );
			xtw.WriteString( postCode );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "CountryCode" );
			xtw.WriteString( countryCode );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "MarketSectorID" );
			// The int is turned into text because the element content is written as a string.
			xtw.WriteString( marketSectorID.ToString() );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "PurchaseChannelID" );
			xtw.WriteString( purchaseChannelID.ToString() );
			xtw.WriteEndElement();

			// End of user info element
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
