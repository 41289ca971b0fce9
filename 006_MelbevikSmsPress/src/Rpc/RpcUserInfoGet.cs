/*
 * Fetches a user's stored profile and three lookup lists (countries, market sectors, purchase
 * channels) from the SmsPress RPC service. The caller stores the credentials with
 * SetInputParameters. WriteRequest, an override of the Rpc hook, sends the credentials as a small
 * XML body. ProcessSuccessResponse, another Rpc hook, copies the reply's UserInfo values and
 * StaticData lists into the private fields. GetOutputParameters then hands those fields back, so
 * until a successful response has been processed it returns null strings, zero ids and null
 * collections.
 */
using System.Collections.Specialized;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserInfoGet : Rpc
	{
		/// <summary>
		/// Credentials are only written into the request; no response value replaces them.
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
		/// Filled by int.Parse, so a reply value of "12" gives 12 and a non-numeric value throws
		/// before this is set.
		/// </summary>
		private int marketSectorID;
		private int purchaseChannelID;

		/// <summary>
		/// Each list maps a code or id attribute to a display name; NameValueCollection.Add appends
		/// to an existing key, so a repeated code yields one key with several values that Get
		/// returns comma-joined.
		/// </summary>
		private NameValueCollection countryCollection;
		private NameValueCollection marketSectorCollection;
		private NameValueCollection purchaseChannelCollection;

		public RpcUserInfoGet( Form parentForm, InternetConnection internetConnection )
		:
		base( parentForm, internetConnection, "UserInfoGet", "SmsPress", "1.0" )
		{

		}

		public void SetInputParameters( string userName, string password )
		{
			this.userName = userName;
			this.password = password;
		}

		/// <summary>
		/// The collections are returned as references to the stored instances, so changes made by
		/// the caller are visible through this object too.
		/// </summary>
		public void GetOutputParameters( out string firstName, out string lastName, out string email, out string mobileNumber, out string organisation, out string address1, out string address2, out string address3, out string town, out string county, out string postCode, out string countryCode, out int marketSectorID, out int purchaseChannelID, out NameValueCollection countryCollection, out NameValueCollection marketSectorCollection, out NameValueCollection purchaseChannelCollection )
		{
			firstName = this.firstName;
			lastName = this.lastName;
			email = this.email;
			mobileNumber = this.mobileNumber;
			organisation = this.organisation;
			address1 = this.address1;
			address2 = this.address2;
			address3 = this.address3;
			town = this.town;
			county = this.county;
			postCode = this.postCode;
			countryCode = this.countryCode;
			marketSectorID = this.marketSectorID;
			purchaseChannelID = this.purchaseChannelID;
			countryCollection = this.countryCollection;
			marketSectorCollection = this.marketSectorCollection;
			purchaseChannelCollection = this.purchaseChannelCollection;
		}

		/// <summary>
		/// Produces &lt;InterfaceName xmlns=… version=…&gt;&lt;UserInfoGet&gt;&lt;User name=…
		/// password=…/&gt;&lt;/UserInfoGet&gt;&lt;/InterfaceName&gt;; closing the XmlTextWriter
		/// also closes the underlying stream it wraps.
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

			xtw.WriteStartElement( "UserInfoGet" );

			// Write the element for user name.

			xtw.WriteStartElement( "User" );
			// XmlTextWriter escapes quotes, ampersands and angle brackets in the attribute values,
			// so credentials holding those characters still produce well-formed XML.
			xtw.WriteAttributeString( "name", userName );
			xtw.WriteAttributeString( "password", password );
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

		// This is called by the base class to communicate success.
		protected override void ProcessSuccessResponse( XmlDocument doc, XmlElement rpcResponseElt )
		{
			// Get the user info element...
			XmlElement outputUserInfoElt = ( XmlElement ) rpcResponseElt.GetElementsByTagName( "UserInfo" )[0];

			// GetElementsByTagName searches every descendant, and [0] takes the first match in
			// document order; if the tag is absent, [0] is null and the InnerText read throws
			// NullReferenceException. Fields set before the failure keep their new values while
			// later fields keep their old ones.
			XmlElement uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "FirstName" )[0];
			firstName = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "LastName" )[0];
			lastName = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Email" )[0];
			email = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "MobileNumber" )[0];
			mobileNumber = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Organisation" )[0];
			organisation = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Address1" )[0];
			address1 = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Address2" )[0];
			address2 = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Address3" )[0];
			address3 = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "Town" )[0];
			town = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "County" )[0];
			county = uiElt.InnerText;
			
			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "PostCode" )[0];
			postCode = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "CountryCode" )[0];
			countryCode = uiElt.InnerText;

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "MarketSectorID" )[0];
			// int.Parse uses the current culture and throws FormatException on empty or
			// non-numeric text, so an empty MarketSectorID element aborts the rest of the parse,
			// including the static lists.
			marketSectorID = int.Parse( uiElt.InnerText );

			uiElt = ( XmlElement ) outputUserInfoElt.GetElementsByTagName( "PurchaseChannelID" )[0];
			purchaseChannelID = int.Parse( uiElt.InnerText );

			// Static element.
			XmlElement staticDataElt = ( XmlElement ) rpcResponseElt.GetElementsByTagName( "StaticData" )[0];

			// Country List Elt
			countryCollection = new NameValueCollection();
			// The lists come from StaticData, a sibling of UserInfo, so they are looked up from
			// rpcResponseElt rather than from outputUserInfoElt.
			XmlElement countryListElt = ( XmlElement ) staticDataElt.GetElementsByTagName( "CountryList" )[0];
			XmlNodeList countryNodeList = countryListElt.GetElementsByTagName("Country");
			foreach( XmlElement category in countryNodeList )
			{
				// This countryCode is a loop local, so each list entry does not overwrite the
				// user's countryCode field assigned above.
				string countryCode = category.GetAttribute("code");
				string countryName = category.GetAttribute("name");
				// The code becomes the key and the name becomes the value; for example, an entry
				// with code "GB" and a name is later looked up by "GB".
				countryCollection.Add( countryCode, countryName );
			}

			// Market Sector Elt
			marketSectorCollection = new NameValueCollection();
			XmlElement marketSectorListElt = ( XmlElement ) staticDataElt.GetElementsByTagName( "MarketSectorList" )[0];
			XmlNodeList marketSectorNodeList = marketSectorListElt.GetElementsByTagName("MarketSector");
			foreach( XmlElement category in marketSectorNodeList )
			{
				string marketSectorId = category.GetAttribute("id");
				string marketSectorName = category.GetAttribute("name");
				marketSectorCollection.Add( marketSectorId, marketSectorName );
			}

			// Purchase Channel Elt
			purchaseChannelCollection = new NameValueCollection();
			XmlElement purchaseChannelListElt = ( XmlElement ) staticDataElt.GetElementsByTagName( "PurchaseChannelList" )[0];
			XmlNodeList purchaseChannelNodeList = purchaseChannelListElt.GetElementsByTagName("PurchaseChannel");
			foreach( XmlElement category in purchaseChannelNodeList )
			{
				string purchaseChannelId = category.GetAttribute("id");
				string purchaseChannelName = category.GetAttribute("name");
				purchaseChannelCollection.Add( purchaseChannelId, purchaseChannelName );
			}
		}
	}
}
