/*
 * Builds the message-send request: one MessageMT with originator, content and an optional
 * merge-field order. All recipients go into a single Recipient element whose numbers, carrier ids,
 * emails and merge values are joined into delimited strings. A success reply stores the
 * transaction id and calls OnSendSuccess. An error code is turned into a message for OnSendFailure
 * instead of propagating, so callers check GetOutputParameters. SetInputParameters must run before
 * Invoke, and numRecipients, counted while writing, feeds the base class timeout.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Collections;
using System.Data;

namespace Melbevik.SmsPress.Rpc
{
	public class RpcMessageMTSend : Rpc
	{
		/// <summary>
		/// These are used only when App.nw is true; otherwise the current application user's
		/// credentials are sent.
		/// </summary>
		private string userName;
		private string password;
		private MessageMTDocument messageDoc;
		private bool messageFailed;

		public int numRecipients=0;//initial number of recipients

		/// <summary>
		/// "MessageMTSend" sets the default endpoint and namespace and the reply element
		/// "MessageMTSendResponse"; "Dmp" becomes the root element.
		/// </summary>
		public RpcMessageMTSend(System.Windows.Forms.Form parentForm, InternetConnection internetConnection) : base(parentForm,	internetConnection, "MessageMTSend", "Dmp", "1.0") {}
			

		public void SetInputParameters(string userName, string password, MessageMTDocument messageDoc)
		{
			this.userName = userName;
			this.password = password;
			this.messageDoc = messageDoc;
		}

		/// <summary>
		/// Reports true once an error reply has been processed, and false if none has.
		/// </summary>
		public void GetOutputParameters(out bool messageFailed)
		{
			messageFailed = this.messageFailed;
		}

		protected override void WriteRequest(Stream stream)
		{
			XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
			writer.WriteStartDocument();
			writer.WriteStartElement(this.InterfaceName);
			// The namespace is written as an ordinary attribute value taken from SchemaNamespace.
			writer.WriteAttributeString("xmlns", this.SchemaNamespace);
			writer.WriteAttributeString("version", this.InterfaceVersion);
		
			writer.WriteStartElement("Account");
			writer.WriteAttributeString("name", 
				App.nw? userName: App.Instance.User.UserName);
			writer.WriteAttributeString("password", 
				App.nw? password: App.Instance.User.Password);
			writer.WriteEndElement();  // Account

			writer.WriteStartElement("MessageMTSend");
			writer.WriteAttributeString("test", "false");
			writer.WriteAttributeString("split","true");
			writer.WriteAttributeString("client_type","SMSPRESS");
			writer.WriteAttributeString("MessageGUID", this.messageDoc.MessageGUID);

			string content=messageDoc.Content.Text;
			
			writer.WriteStartElement("MessageMT");

			writer.WriteAttributeString("type", messageDoc.SmsType.Text);
			writer.WriteAttributeString("class", messageDoc.SmsClass.Value.ToString());
            if (messageDoc.ValidityPeriod > 0)
            {
                // Minutes with an "m" suffix, so 30 becomes "30m". The attribute is omitted when
                // the value is zero or less.
                writer.WriteAttributeString("validityPeriod", messageDoc.ValidityPeriod.ToString() + "m");
            }
            // Sender options starting with "REB" mark reverse billing and later add the Carrier
            // element. This attribute is written as "True" or "False", while sendmail below is
            // lowercased.
            if (messageDoc.SenderOption.StartsWith("REB"))
			{
				writer.WriteAttributeString("reversebill", true.ToString());
			}
			else
			{
				writer.WriteAttributeString("reversebill", false.ToString());
			}
			writer.WriteAttributeString("rbmoaccountid",this.GetRBMoNumberId());
			
			writer.WriteAttributeString("sendmail", messageDoc.SendEmail == 1 ? true.ToString().ToLower() : false.ToString().ToLower());
			if (messageDoc.SendEmail == 1)
			{
				// Sent as the from address and the subject joined by one comma.
				string emailInfo = App.Pref.FromAddress + "," + App.Pref.EmailSubject;
				writer.WriteAttributeString("mailinfo",emailInfo);
			}
			
			if (messageDoc.DeliverAfter.DateTimeSet)
			{
				// The local time is written with a literal T and no time-zone offset.
				string deliveryDateTime = messageDoc.DeliverAfter.DateTime.ToString("yyyy-MM-ddTHH:mm:ss");
				writer.WriteAttributeString("deliverAfter", deliveryDateTime);
			}
        
			writer.WriteStartElement("Originator");
			writer.WriteString(this.GetProperOriginator());
			writer.WriteEndElement();  // Originator

			writer.WriteStartElement("Content");
			writer.WriteString(content);
			writer.WriteEndElement();  // Content

			// Merge fields are found in the content using "~". Their storage names, joined with
			// "~", give the order the server applies to each recipient's values.
			ArrayList mergeFieldsInContent = MergeFieldManager.Instance.GetMergeFieldsNamesInContent(content, "~");
			String strMergeFields = StringHelper.GetSeparatedString(
				mergeFieldsInContent, "StorageRepresentation", "~");
			if (mergeFieldsInContent.Count > 0)
			{
				writer.WriteStartElement("MergeFieldOrder");
				writer.WriteAttributeString("value", strMergeFields);
				writer.WriteEndElement(); // MergeFieldOrder
			}

			ArrayList vals;
			StringBuilder splitSrOptVal =new StringBuilder();
			StringBuilder sbnum=new StringBuilder();
			StringBuilder rbNum = new StringBuilder();
			StringBuilder sbeml=new StringBuilder();
			// Each number, carrier id and email is followed by a comma, so every list ends with
			// one; numbers A and B give "A,B,". Each recipient's merge values are joined by "~"
			// and closed with "#!#".
			foreach (ContactRecipient recip in this.messageDoc.Recipients)
			{
				numRecipients++;
				if (mergeFieldsInContent.Count > 0)
				{
					vals = MergeFieldManager.Instance.GetMergeFieldsValues(mergeFieldsInContent, recip);
					splitSrOptVal.Append(StringHelper.GetSeparatedString(vals, "~"));
					splitSrOptVal.Append("#!#");
				}
				sbnum.Append(recip.Msisdn.Text); sbnum.Append(",");
				rbNum.Append(recip.RBCarrierID.ToString() + ",");
				if (messageDoc.SendEmail == 1)
				{
					sbeml.Append(recip.Email.Trim() + ",");
				}
			}

			writer.WriteStartElement("Recipient");
			// There is a single Recipient element for the whole batch, so userRef is always "1".
			writer.WriteAttributeString("userRef", "1");
			writer.WriteAttributeString("o", "");

			if (mergeFieldsInContent.Count > 0)
				writer.WriteAttributeString("mfv", splitSrOptVal.ToString());

			if (messageDoc.SendEmail == 1)
			{
				//Email is not compulsory and hence we need to ensure the input string is not empty or whitespace.
				if (sbeml.ToString().Trim() != "")
					writer.WriteAttributeString("email", sbeml.ToString().Trim());
				else
					writer.WriteAttributeString("email", ",");
			}

            
            writer.WriteStartElement("Number");
			writer.WriteString(sbnum.ToString());
			writer.WriteEndElement();	// Number
			// The carrier list is sent only for reverse-billed sends and lines up position by
			// position with the number list.
			if (messageDoc.SenderOption.StartsWith("REB"))
			{
				writer.WriteStartElement("Carrier");
				writer.WriteString(rbNum.ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();	// Recipient


			writer.WriteEndElement();	// MessageMT
			writer.WriteEndElement();	// MessageMTSend
			writer.WriteEndElement();	// Rpc name
			writer.WriteEndDocument();
			writer.Close();
		}

		/// <summary>
		/// The SHA, DED and MOBILE options and those starting with "REB" get a "+" prefix; any
		/// other option sends the originator text unchanged.
		/// </summary>
		private string GetProperOriginator()
		{
			if (messageDoc.SenderOption == "SHA" || messageDoc.SenderOption == "DED" 
				|| messageDoc.SenderOption == "MOBILE" || messageDoc.SenderOption.StartsWith("REB"))  
				return "+" + messageDoc.Originator.Text;
			else
				return messageDoc.Originator.Text;
		}

		/// <summary>
		/// Returns "0" unless the option is DED or starts with "REB". For those, the originator's
		/// row in t_modetails supplies a description, and an absent or blank value still gives "0".
		/// A non-blank value is converted through RBDetails.GetRBMOId.
		/// </summary>
		private string GetRBMoNumberId()
		{
			string rbmoid = "0";
			if (messageDoc.SenderOption == "DED" || messageDoc.SenderOption.StartsWith("REB"))  
			{
				// Single quotes are doubled so the originator stays inside the SQL string literal.
				string originator = messageDoc.Originator.Text == null ? null : messageDoc.Originator.Text.Replace("'", "''");
				string sqlStringRBMOID = "select etxtdescription from t_modetails where monumber='" + originator + "'";
				IDbConnection dbConnection = DatabaseManager.Instance.CreateDbConnection();
				IDataReader reader = DatabaseManager.Instance.ExecSQL(sqlStringRBMOID, dbConnection);
				if (reader.Read())
				{
					if (Convert.IsDBNull(reader[0]) || reader[0].ToString().Trim() == "")
					{		
						rbmoid = "0";
					}
					else
					{
						rbmoid = reader["etxtdescription"].ToString().Trim();
					}
				}
				reader.Close();
				DatabaseManager.Instance.CloseDbConnection(dbConnection);

				if (rbmoid != "0")
				{
           
					RBDetails rbDetl = new RBDetails(rbmoid);
					rbmoid = rbDetl.GetRBMOId().ToString();
				}
		
			}
			else
			{
				rbmoid = "0";
			}
			return rbmoid;
		}

       

		protected override void ProcessSuccessResponse(XmlDocument doc, XmlElement rpcResponseElt)
		{
			if (rpcResponseElt.HasAttribute("transaction_id"))
			{
				// int.Parse throws on a non-numeric id, and that exception leaves Invoke.
				this.messageDoc.TransactionId = int.Parse(rpcResponseElt.GetAttribute("transaction_id"));
			}

			this.messageDoc.OnSendSuccess();
		}


		protected override void ProcessErrorResponse(string returnCode)
		{
			string errorMsg = "An unknown error occurred.";

			try
			{
				// The failed flag is set before the base call, because the base method always
				// throws.
				this.messageFailed = true;
				base.ProcessErrorResponse(returnCode);
			}
			catch (System.Exception ex)
			{
				// The caught exception's message becomes the failure text; the default text is
				// kept only if no exception is caught.
				errorMsg = ex.Message;
			}

			this.messageDoc.OnSendFailure(errorMsg);
		}
	}
}
