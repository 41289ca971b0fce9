/*
 * Asks the SmsPress RPC service for a user's remaining SMS credits, the VAT rate and the list of
 * credit bundles that can be bought. SetInputParameters stores the credentials. WriteRequest sends
 * them with a fixed largebundle flag. ProcessSuccessResponse parses the reply into the count, the
 * rate and an ArrayList of SmsMTCreditsProduct. The three GetOutputParameters overloads each read
 * the same fields, returning only the count, the count and list, or all three.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Collections;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcUserSmsMTCreditsGet : Rpc
	{
		private string userName;
		private string password;

		private int smsMTCreditsRemaining;
		/// <summary>
		/// Holds SmsMTCreditsProduct items as object, so readers must cast them; it stays null
		/// until a success response is parsed.
		/// </summary>
		private ArrayList productList;
		/// <summary>
		/// Parsed from the reply's VAT element and handed out by the three-argument
		/// GetOutputParameters.
		/// </summary>
		private decimal VATRate;

		public RpcUserSmsMTCreditsGet( Form parentForm, InternetConnection internetConnection )
			:
			base( parentForm, internetConnection, "UserSmsMTCreditsGet", "SmsPress", "1.0" )
		{

		}

		public void SetInputParameters( string userName, string password )
		{
			this.userName = userName;
			this.password = password;
		}

		public void GetOutputParameters( out int smsMTCreditsRemaining )
		{
			smsMTCreditsRemaining = this.smsMTCreditsRemaining;
		}

		public void GetOutputParameters( out int smsMTCreditsRemaining, out ArrayList productList )
		{
			smsMTCreditsRemaining = this.smsMTCreditsRemaining;
			productList = this.productList;
		}

       
		/// <summary>
		/// The vat parameter returns VATRate unchanged, as parsed, with no scaling applied.
		/// </summary>
		public void GetOutputParameters( out int smsMTCreditsRemaining, out ArrayList productList, out decimal vat )
		{
			smsMTCreditsRemaining = this.smsMTCreditsRemaining;
			productList = this.productList;
            vat = this.VATRate;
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

			xtw.WriteStartElement( "UserSmsMTCreditsGet" );

			// Always sent as "true" on the UserSmsMTCreditsGet element; no input parameter changes
			// it.
			xtw.WriteAttributeString( "largebundle", "true" );

			// Write the element for user name.

			xtw.WriteStartElement( "User" );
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
			// Get SMSCredits remaining
			XmlElement creditsElt = (XmlElement) rpcResponseElt.GetElementsByTagName("SmsMTCredits")[0];
			// This takes the first SmsMTCredits anywhere under the response, so a credits element
			// placed before it elsewhere in the reply would be read instead.
			smsMTCreditsRemaining = Int32.Parse( creditsElt.InnerText );

			// This variable holds the StaticData element, which contains the product list read
			// below.
			XmlElement billingProductListElt = (XmlElement) rpcResponseElt.GetElementsByTagName("StaticData")[0];

			// Get VAT
			XmlElement vatElt = (XmlElement)rpcResponseElt.GetElementsByTagName("VAT")[0];
			// The reply uses "." as its decimal point, and decimal.Parse reads with the current
			// culture. With a comma culture, for example, "17.5" becomes "17,5" and parses to
			// 17.5.
			VATRate = Decimal.Parse( vatElt.InnerText.Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator) );

			productList = new ArrayList();
			// Missing list or product child elements make [0] null, so the property read that
			// follows throws and leaves productList holding only the products parsed so far.
			XmlElement productListElt = (XmlElement) billingProductListElt.GetElementsByTagName("SmsMTCreditsBillingProductList")[0];
			XmlNodeList productNodeList = productListElt.GetElementsByTagName("SmsMTCreditsBillingProduct");
			foreach( XmlElement productElt in productNodeList )
			{
				// Get the name
				XmlElement nameElt = (XmlElement) productElt.GetElementsByTagName("Name")[0];
				string name = nameElt.InnerText;

				// Get Billing order element
				XmlElement orderElt= (XmlElement) productElt.GetElementsByTagName("BillingOrderLine")[0];

				// Get quantity
				XmlElement quantityElt = (XmlElement) orderElt.GetElementsByTagName("Quantity")[0];
				// The quantity goes into the product unchanged; a non-integer value throws
				// FormatException.
				int quantity = Int32.Parse( quantityElt.InnerText );

				// Get code
				XmlElement codeElt = (XmlElement) orderElt.GetElementsByTagName("Code")[0];
				string code = codeElt.InnerText;

				// Get amount
				XmlElement amountElt = (XmlElement) orderElt.GetElementsByTagName("Amount")[0];
				// This uses the same point-to-culture-separator swap as the VAT value above, so
				// "4.99" parses to 4.99 under any current culture.
				decimal amount = Decimal.Parse(amountElt.InnerText.Replace(".",NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator));
 
				// Create a new product
				SmsMTCreditsProduct smsMTCreditsProduct = new SmsMTCreditsProduct(
					name, 
					quantity,
					code,
					amount);
				
				// Products keep the order of SmsMTCreditsBillingProduct elements in the reply.
				productList.Add( smsMTCreditsProduct );
			}

		}
	}
}
