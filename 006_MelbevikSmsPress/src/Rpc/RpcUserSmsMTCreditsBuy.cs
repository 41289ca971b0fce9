using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Globalization;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserSmsMTCreditsBuy : Rpc
	{
		private string userName;
		private string password;

		private SmsMTCreditsProduct product;
		private UserCreditCard card;

		private int smsMTCreditsBought;
		private int smsMTCreditsRemaining;

		private decimal orderAmount;

		private int currencyid;

		public RpcUserSmsMTCreditsBuy( Form parentForm, InternetConnection internetConnection )
			: 
			base( parentForm, internetConnection, "UserSmsMTCreditsBuy", "SmsPress", "1.0" )
		{

		}

		public void SetInputParameters( string userName, string password, SmsMTCreditsProduct product, UserCreditCard card )
		{
			this.userName = userName;
			this.password = password;
			this.product = product;
			this.card = card;
		}

		public void SetInputParameters( string userName, string password, SmsMTCreditsProduct product, UserCreditCard card, int currencyid )
		{
			this.userName = userName;
			this.password = password;
			this.product = product;
			this.card = card;
			this.currencyid = currencyid;
		}

		public void GetOutputParameters( out int smsMTCreditsBought, out int smsMTCreditsRemaining, out decimal orderAmount )
		{
			smsMTCreditsBought = this.smsMTCreditsBought;
			smsMTCreditsRemaining = this.smsMTCreditsRemaining;
			orderAmount = this.orderAmount;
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

			xtw.WriteStartElement( "UserSmsMTCreditsBuy" );

			// Write the element for user name.

			xtw.WriteStartElement( "User" );
			xtw.WriteAttributeString( "name", userName );
			xtw.WriteAttributeString( "password", password );
			xtw.WriteEndElement();

			// Write the element for the billing order.

			xtw.WriteStartElement( "BillingOrder" );		
			xtw.WriteAttributeString( "currencyid", currencyid.ToString() );


			xtw.WriteStartElement( "BillingOrderCardDetails" );

			xtw.WriteStartElement( "CustomerName" );
			xtw.WriteString( card.CustomerName );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Number" );
			xtw.WriteString( card.Number );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "CCV" );
			xtw.WriteString( card.CCVNumber.ToString() );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Start" ); 
			xtw.WriteString( card.Start );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Expiry" );
			xtw.WriteString( card.Expiry );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Issue" );
			xtw.WriteString( card.Issue );
			xtw.WriteEndElement();		

			xtw.WriteEndElement();


			xtw.WriteStartElement( "BillingOrderLine" );

			xtw.WriteStartElement( "Quantity" );
			xtw.WriteString( product.Quantity.ToString() );
			xtw.WriteEndElement();

			xtw.WriteStartElement( "Code" );
			xtw.WriteString( product.Code.ToString() );
			xtw.WriteEndElement();

			// End of billing order line
			xtw.WriteEndElement();

			// End of billing order element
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
			// Get the confirmation element. (containing SMS credits etc).
			XmlElement outputConfirmationElt = (XmlElement) rpcResponseElt.GetElementsByTagName("SmsMTCreditsOrderConfirmation")[0];

			
			// Get SMSCredits remaining
			XmlElement creditsElt = (XmlElement) outputConfirmationElt.GetElementsByTagName("SmsMTCredits")[0];
			smsMTCreditsRemaining = Int32.Parse( creditsElt.InnerText );

			// Get SMSCredits bought
			creditsElt = (XmlElement) outputConfirmationElt.GetElementsByTagName("SmsMTCreditsBought")[0];
			smsMTCreditsBought = Int32.Parse( creditsElt.InnerText );

			// Get order amount
			creditsElt = (XmlElement) outputConfirmationElt.GetElementsByTagName("Amount")[0];
			string amountString = creditsElt.InnerText.Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator);
			orderAmount = decimal.Parse( amountString );

		}

	}
}
