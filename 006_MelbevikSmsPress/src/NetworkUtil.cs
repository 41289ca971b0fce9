using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Melbevik.Common
{
	/// <summary>
	/// Client of the server's services/ServiceEndPoint.aspx. A call posts the function name and its
	/// arguments, each with its type:
	///   &lt;ServiceCall function="GetMOMessages"&gt;&lt;Param type="String"&gt;name&lt;/Param&gt;&lt;Param type="Int32"&gt;0&lt;/Param&gt;...&lt;/ServiceCall&gt;
	/// and the server answers with the result and its error text ("" when none):
	///   &lt;ServiceResult error=""&gt;&lt;Value type="DataSet"&gt;...&lt;/Value&gt;&lt;/ServiceResult&gt;
	/// A DataSet is written with its schema (tables, column types, relations), an ArrayList as Item
	/// elements; other values as invariant text of their type (String, Int32, Boolean, ...).
	/// </summary>
	public class NetworkUtil
	{
		public static string CallServiceEndPoint(ArrayList input, string functionName, string url)
		{
			StringWriter text = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(text);
			writer.WriteStartElement("ServiceCall");
			writer.WriteAttributeString("function", functionName);
			foreach (object value in input)
			{
				WriteValue(writer, "Param", value);
			}
			writer.WriteEndElement();
			writer.Close();
			byte[] body = Encoding.UTF8.GetBytes(text.ToString());

			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			Melbevik.SmsPress.Rpc.Rpc.SetWebProxy(request);
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Timeout = 180000;
			Stream requestStream = request.GetRequestStream();
			requestStream.Write(body, 0, body.Length);
			requestStream.Close();

			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
			string result = reader.ReadToEnd();
			response.Close();
			return result;
		}

		/// <summary>
		/// The value of a reply (DataSet, ArrayList, bool, string ...); message is the server's error
		/// text, "" when the call succeeded.
		/// </summary>
		public static object ProcessResult(string result, out string message)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.PreserveWhitespace = true;
			doc.LoadXml(result);
			message = doc.DocumentElement.GetAttribute("error");
			XmlElement value = (XmlElement)doc.DocumentElement.SelectSingleNode("Value");
			return value == null ? null : ReadValue(value);
		}

		/// <summary>The DataSet of an element that holds one with its schema.</summary>
		public static DataSet getDSFromXML(string xml)
		{
			DataSet ds = new DataSet();
			ds.ReadXml(new StringReader(xml));
			return ds;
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
			{
				return null;
			}
			if (type == "DataSet")
			{
				return getDSFromXML(element.InnerXml);
			}
			if (type == "ArrayList")
			{
				ArrayList list = new ArrayList();
				foreach (XmlNode node in element.ChildNodes)
				{
					if (node is XmlElement)
					{
						list.Add(ReadValue((XmlElement)node));
					}
				}
				return list;
			}
			return Convert.ChangeType(element.InnerText, Type.GetType("System." + type), CultureInfo.InvariantCulture);
		}
	}
}
