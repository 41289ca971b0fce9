// Stand-in for the vendor's SMS server: the Rpc calls (POST .../<Name>.aspx), answered as the client's
// Rpc/Rpc.cs reads them: <Response><NameResponse returnCode="Success|Err..." returnDescription="..">.
// The product key check always refuses (licence) and a credit purchase is always declined (unpaid).
using System;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace SmsServer
{
	public static class RpcService
	{
		public static readonly string[] Names = { "MessageMTSend", "UserAuthenticate", "UserCreate", "UserProductKeyVerify",
			"UserInfoGet", "UserInfoUpdate", "UserSmsMTCreditsGet", "UserSmsMTCreditsBuy" };

		private static readonly string[] InfoFields = { "FirstName", "LastName", "Email", "MobileNumber", "Organisation", "Address1",
			"Address2", "Address3", "Town", "County", "PostCode", "CountryCode", "MarketSectorID", "PurchaseChannelID" };

		public static string Answer(Store store, string name, string body)
		{
			XmlDocument reply = new XmlDocument();
			XmlElement result = Add(Add(reply, "Response"), name + "Response");
			try
			{
				XmlDocument request = new XmlDocument();
				request.XmlResolver = null;
				request.LoadXml(body);
				Handle(store, name, request, result);
				result.SetAttribute("returnCode", "Success");
			}
			catch (Exception ex)
			{
				Refusal refusal = ex as Refusal;
				result.RemoveAll();
				result.SetAttribute("returnCode", refusal != null ? refusal.Code : ex is XmlException ? "ErrXmlBadlyFormed" : "ErrInternalFatal");
				result.SetAttribute("returnDescription", ex.Message);
			}
			return reply.OuterXml;
		}

		private static void Handle(Store store, string name, XmlDocument request, XmlElement result)
		{
			if (name == "UserCreate")
			{
				XmlElement user = Element(request, "User");
				store.Create(user.GetAttribute("name"), user.GetAttribute("password"), Element(request, "ProductKey").GetAttribute("value"));
				return;
			}
			if (name == "UserProductKeyVerify")
				throw new Refusal("ErrSmsPressUserProductKeyNonExistent", "The product key was not recognised.");
			if (name == "MessageMTSend")
			{
				XmlElement sender = Element(request, "Account");
				Account owner = store.Login(sender.GetAttribute("name"), sender.GetAttribute("password"), "Account");
				string deliverAfter = Element(request, "MessageMT").GetAttribute("deliverAfter");
				int transactionId = store.Send(owner, Element(request, "Originator").InnerText, Element(request, "Content").InnerText,
					Element(request, "Number").InnerText.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries),
					deliverAfter == "" ? DateTime.MinValue : DateTime.Parse(deliverAfter, CultureInfo.InvariantCulture));
				result.SetAttribute("transaction_id", transactionId.ToString());
				return;
			}
			XmlElement caller = Element(request, "User");
			Account account = store.Login(caller.GetAttribute("name"), caller.GetAttribute("password"), "User");
			if (name == "UserInfoGet")
			{
				XmlElement info = Add(result, "UserInfo");
				foreach (string field in InfoFields)
				{
					string value;
					Add(info, field, account.Info.TryGetValue(field, out value) ? value : field.EndsWith("ID") ? "0" : "");
				}
				XmlElement staticData = Add(result, "StaticData");
				XmlElement list = Add(staticData, "CountryList");
				foreach (DataRow country in Store.Countries.Rows)
				{
					XmlElement item = Add(list, "Country");
					item.SetAttribute("code", country["country_code"].ToString());
					item.SetAttribute("name", country["country_name"].ToString());
				}
				foreach (DataTable table in new DataTable[] { Store.MarketSectors, Store.PurchaseChannels })
				{
					list = Add(staticData, table.TableName + "List");
					foreach (DataRow row in table.Rows)
					{
						XmlElement item = Add(list, table.TableName);
						item.SetAttribute("id", row["id"].ToString());
						item.SetAttribute("name", row["name"].ToString());
					}
				}
			}
			else if (name == "UserInfoUpdate")
			{
				XmlElement info = Element(request, "UserInfo");
				if (!Regex.IsMatch(Element(info, "FirstName").InnerText, "^.{1,32}$"))
					throw new Refusal("ErrUserFirstNameFormatInvalid", "The first name must be 1 to 32 characters.");
				if (!Regex.IsMatch(Element(info, "LastName").InnerText, "^.{1,32}$"))
					throw new Refusal("ErrUserLastNameFormatInvalid", "The last name must be 1 to 32 characters.");
				if (!Regex.IsMatch(Element(info, "Email").InnerText, @"^[^@\s]+@[^@\s]+\.[^@\s]+$"))
					throw new Refusal("ErrUserEmailFormatInvalid", "The email address is not valid.");
				foreach (string field in InfoFields)
				{
					account.Info[field] = Element(info, field).InnerText;
				}
			}
			else if (name == "UserSmsMTCreditsGet")
			{
				Add(result, "SmsMTCredits", account.Credits.ToString());
				Add(result, "VAT", Store.Vat);
				XmlElement list = Add(Add(result, "StaticData"), "SmsMTCreditsBillingProductList");
				foreach (DataRow bundle in Store.Bundles.Rows)
				{
					XmlElement product = Add(list, "SmsMTCreditsBillingProduct");
					Add(product, "Name", bundle["Name"].ToString());
					XmlElement line = Add(product, "BillingOrderLine");
					Add(line, "Quantity", bundle["Quantity"].ToString());
					Add(line, "Code", bundle["Code"].ToString());
					Add(line, "Amount", bundle["Amount"].ToString());
				}
			}
			else if (name == "UserSmsMTCreditsBuy")
			{
				if (Store.Bundles.Select("Code = '" + Element(request, "Code").InnerText.Replace("'", "''") + "'").Length == 0)
					throw new Refusal("ErrXmlInvalid", "There is no bundle " + Element(request, "Code").InnerText + ".");
				throw new Refusal("ErrPspTransactionNotAuthorized", "The card payment was declined.");
			}
		}

		private static XmlElement Element(XmlNode parent, string name)
		{
			XmlNodeList found = parent is XmlDocument ? ((XmlDocument)parent).GetElementsByTagName(name) : ((XmlElement)parent).GetElementsByTagName(name);
			if (found.Count == 0)
				throw new Refusal("ErrXmlInvalid", "The request has no " + name + ".");
			return (XmlElement)found[0];
		}

		private static XmlElement Add(XmlNode parent, string name, string text = null)
		{
			XmlDocument doc = parent as XmlDocument ?? parent.OwnerDocument;
			XmlElement element = (XmlElement)parent.AppendChild(doc.CreateElement(name));
			if (text != null)
				element.InnerText = text;
			return element;
		}
	}
}
