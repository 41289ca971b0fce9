// Stand-in for the vendor's SMS server: services/ServiceEndPoint.aspx, in the format of the client's
// Melbevik.Common.NetworkUtil. Request: <ServiceCall function=".."><Param type="String|Int32|Boolean|
// DataSet|ArrayList|..">..</Param>...</ServiceCall>. Reply: <ServiceResult error=".."><Value type="..">
// ..</Value></ServiceResult>; a DataSet is written with its schema, an ArrayList as <Item> elements.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using Melbevik.Core.Model;

namespace SmsServer
{
	public static class ServiceEndPoint
	{
		public static string Answer(Store store, string body)
		{
			XmlDocument request = new XmlDocument();
			request.XmlResolver = null;
			request.PreserveWhitespace = true;
			request.LoadXml(body);
			string function = request.DocumentElement.GetAttribute("function");
			ArrayList args = new ArrayList();
			foreach (XmlNode node in request.DocumentElement.ChildNodes)
			{
				if (node is XmlElement)
					args.Add(ReadValue((XmlElement)node));
			}
			string error = "";
			object value;
			try
			{
				value = Call(store, function, args);
			}
			catch (Refusal ex)
			{
				// An error still carries the empty value of the function's result type.
				error = ex.Message;
				value = function == "IsValidSenderName" ? (object)false
					: Array.IndexOf(new string[] { "GetMOMessages", "GetAutoMTMessages", "GetPreferences", "SetPreference" }, function) >= 0 ? "" : null;
			}
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("ServiceResult");
			writer.WriteAttributeString("error", error);
			WriteValue(writer, "Value", value);
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		private static object Call(Store store, string function, ArrayList a)
		{
			switch (function)
			{
				case "GetCountryCode":
					return Store.Set("NewDataSet", Store.Countries);
				case "GetConvertionValue":
					return Store.Set("NewDataSet", Store.Currencies);
				case "GetLastStamps":
					// No order is ever paid, so no account's inbound number changes; the country table is fixed.
					return new ArrayList(new string[] { "mo=0", "rule=" + store.Find((string)a[0]).RuleStamp, "countrycode=1" });
				case "UploadData":
					return store.Upload(store.Login((string)a[1], (string)a[2], "User"), ((DataSet)a[0]).Tables[0]);
			}
			Account account = store.Login((string)a[function == "GetDeliveryStatus" ? 2 : 0], (string)a[function == "GetDeliveryStatus" ? 3 : 1], "User");
			switch (function)
			{
				case "GetUserMOAccountDS":
					// No order is ever paid, so no account holds an inbound number: no table.
					return new DataSet();
				case "GetDeliveryStatus":
					return store.DeliveryStatus(store.Network(account, (bool)a[1]), DateTime.Parse((string)a[4], CultureInfo.InvariantCulture));
				case "GetMOMessages":
					return Holder("UserMOMessage", "status", "Success", store.Inbound(store.Network(account, (bool)a[3]), (int)a[2]));
				case "GetAutoMTMessages":
					return Holder("AutoMTMessage", "status", "Success", store.AutoReplies(store.Network(account, (bool)a[3]), (int)a[2]));
				case "UpdateMOMessageStatus":
					store.DeleteInbound(account, (int)a[2], (int)a[3]);
					return true;
				case "GetNetworkUserList":
					DataTable users = Store.Table("Table", "id:Int32,user_name,password,f_role_id:Int32,f_privilege_id:Int32,deleted:Boolean,created:DateTime");
					foreach (Account user in store.Network(account, true))
					{
						users.Rows.Add(user.Id, user.Name, user.Password, 1, 3, false, user.Created);
					}
					return Store.Set("NewDataSet", users);
				case "IsValidSenderName":
					try
					{
						Originator.Validate((string)a[2]);
						return true;
					}
					catch (ApplicationException)
					{
						return false;
					}
				case "SetPreference":
					store.SetPreferences(account, ((DataSet)a[2]).Tables["Preference"]);
					return Holder("Preference", "status_String", "Success", Store.Set("prefDS", account.Preferences, Store.Instructions));
				case "GetPreferences":
					return Holder("Preference", "status_String", "Success", Store.Set("prefDS", account.Preferences, Store.Instructions));
				case "GetRuleDataSet":
					return store.Rules(account);
			}
			throw new Refusal("", "There is no function " + function + ".");
		}

		/// <summary>The XML of a holder object: its status element and its DataSet (the DataSet's name).</summary>
		private static string Holder(string name, string statusName, string status, DataSet ds)
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement(name);
			writer.WriteElementString(statusName, status);
			ds.WriteXml(writer, XmlWriteMode.WriteSchema);
			writer.WriteEndElement();
			writer.Close();
			return text.ToString();
		}

		private static void WriteValue(XmlWriter writer, string name, object value)
		{
			writer.WriteStartElement(name);
			if (value != null)
			{
				writer.WriteAttributeString("type", value.GetType().Name);
				if (value is DataSet)
				{
					((DataSet)value).WriteXml(writer, XmlWriteMode.WriteSchema);
				}
				else if (value is ArrayList)
				{
					foreach (object item in (ArrayList)value)
					{
						WriteValue(writer, "Item", item);
					}
				}
				else
				{
					writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
				}
			}
			writer.WriteEndElement();
		}

		private static object ReadValue(XmlElement element)
		{
			string type = element.GetAttribute("type");
			if (type == "")
				return null;
			if (type == "DataSet")
			{
				DataSet ds = new DataSet();
				ds.ReadXml(new StringReader(element.InnerXml));
				return ds;
			}
			return Convert.ChangeType(element.InnerText, Type.GetType("System." + type), CultureInfo.InvariantCulture);
		}
	}
}
