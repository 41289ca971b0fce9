// Stand-in for the vendor's SMS server: services/moservice.asmx, SOAP 1.1 document/literal for the
// methods of the client's wks20.MOService proxy that OrderMOWizard calls. Number orders are always
// declined (unpaid), so no account ever holds an inbound number.
using System;
using System.Data;
using System.IO;
using System.Xml;

namespace SmsServer
{
	public static class MOService
	{
		private const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
		private const string Ns = "http://dmp.melbevik.com/webservices/";
		private static readonly string[] Methods = { "GetUserMOAccountInfo", "GetMOAccountListWithVer", "GetAvailableMONumbers",
			"AssignMONumberWithVerCCV", "PlaceMORequestWithVerCCV" };

		public static string Answer(Store store, string body, out int status)
		{
			XmlDocument request = new XmlDocument();
			request.XmlResolver = null;
			request.LoadXml(body);
			XmlElement call = (XmlElement)request.GetElementsByTagName("Body", Soap)[0].SelectSingleNode("*");
			string method = call.LocalName;
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("soap", "Envelope", Soap);
			writer.WriteStartElement("soap", "Body", Soap);
			status = 200;
			try
			{
				if (Array.IndexOf(Methods, method) < 0)
					throw new Refusal("", "There is no method " + method + ".");
				store.Login(Arg(call, "username"), Arg(call, "password"), "User");
				writer.WriteStartElement(method + "Response", Ns);
				switch (method)
				{
					case "GetUserMOAccountInfo":
						writer.WriteElementString(method + "Result", Ns, "");
						break;
					case "GetMOAccountListWithVer":
						WriteDataSet(writer, method + "Result", Store.Set("NewDataSet", Store.Plans));
						break;
					case "GetAvailableMONumbers":
						DataRow[] plan = Store.Plans.Select("BillingProductId = " + int.Parse(Arg(call, "BillingProductId")));
						string type = plan.Length > 0 ? plan[0]["AccountType"].ToString() : "";
						if (type == "SHA" && Arg(call, "keyword").Trim() == "")
						{
							writer.WriteElementString(method + "Result", Ns, "Error: A shared number needs a keyword.");
							break;
						}
						DataTable numbers = Store.Numbers.Clone();
						foreach (DataRow number in Store.Numbers.Select("AccountType = '" + type + "'"))
						{
							numbers.ImportRow(number);
						}
						writer.WriteElementString(method + "Result", Ns, "Success");
						WriteDataSet(writer, "DSMONumbers", Store.Set("NewDataSet", numbers));
						WriteDataSet(writer, "DSKeywords", Store.Set("NewDataSet", Store.Table("Table", "keyword")));
						break;
					case "AssignMONumberWithVerCCV":
					case "PlaceMORequestWithVerCCV":
						writer.WriteElementString(method + "Result", Ns, "Error: Error: The card payment was declined.");
						break;
				}
				writer.WriteEndElement();
			}
			catch (Refusal ex)
			{
				status = 500;
				writer.WriteStartElement("soap", "Fault", Soap);
				writer.WriteElementString("faultcode", "soap:Client");
				writer.WriteElementString("faultstring", ex.Message);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		private static string Arg(XmlElement call, string name)
		{
			XmlNode node = call.SelectSingleNode("*[local-name()='" + name + "']");
			return node == null ? "" : node.InnerText;
		}

		private static void WriteDataSet(XmlWriter writer, string name, DataSet ds)
		{
			writer.WriteStartElement(name, Ns);
			ds.WriteXmlSchema(writer);
			ds.WriteXml(writer, XmlWriteMode.DiffGram);
			writer.WriteEndElement();
		}
	}
}
