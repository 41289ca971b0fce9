/*
 * Sends one XML request per call as an HTTP POST and turns the XML reply into either a subclass
 * callback or a typed exception. Subclasses write the request body in WriteRequest and may
 * override ProcessSuccessResponse and ProcessErrorResponse. Invoke runs the sequence: open the
 * connection, check connectivity and the exit flag, post the body, read the reply as UTF-8, find
 * the element named after the call plus "Response", then branch on its returnCode attribute. The
 * endpoint and schema namespace are read lazily from registry values, trying the per-call subkey
 * first and then the root value plus the call name. App.flagexit is cleared while the code waits
 * for the HTTP response and set again once that wait ends.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Net;

namespace Melbevik.SmsPress.Rpc
{
	/// <summary>
	/// Each instance stands for one named call. The name sets the default endpoint and namespace
	/// and locates the reply element, and interfaceName becomes the request's root element.
	/// </summary>
	public abstract class Rpc
	{
		/// <summary>
		/// Root values sit directly under this subkey, and per-call overrides sit under
		/// Rpc\&lt;Name&gt;.
		/// </summary>
		private const string RegistrySubKey = @"Rpc";

		private System.Windows.Forms.Form parentForm;
		private InternetConnection internetConnection;
		private string name;
		private string interfaceName;
		private string interfaceVersion;
		private string rootEndpoint;
		private string rootSchemaNamespace;
		private string endpoint;
		private string schemaNamespace;
		/// <summary>
		/// Raw reply body of the latest Invoke; it stays null until a reply has been read.
		/// </summary>
		private string responseText;

		private int safeRecipNum = 600;//600 recipients is safe for 120 seconds timeout

		/// <summary>
		/// Holds the returnDescription of the latest reply. Some error exceptions use it as their
		/// message instead of the return code.
		/// </summary>
		private string responseDesc="";

		public Rpc(System.Windows.Forms.Form parentForm, InternetConnection internetConnection,
			string name, string interfaceName, string interfaceVersion)
		{
			this.parentForm = parentForm;
			this.internetConnection = internetConnection;
			this.name = name;
			this.interfaceName = interfaceName;
			this.interfaceVersion = interfaceVersion;
		}

		/// <summary>
		/// Must write the complete XML body before returning, because Invoke closes the stream
		/// straight afterwards.
		/// </summary>
		protected abstract void WriteRequest(Stream stream);

		protected string Name			{ get { return this.name; } }
		protected string InterfaceName	{ get { return this.interfaceName; } }
		protected string InterfaceVersion{ get { return this.interfaceVersion; } }
		protected string ResponseText	{ get { return this.responseText; } }

		protected string RootEndpoint
		{
			get
			{
				// Only a non-null registry result is cached, so a missing value is looked up again
				// on every read.
				if (this.rootEndpoint == null)
				{
					this.rootEndpoint = RegistryManager.Instance.GetStringValue("RootEndpoint",
						null, RegistrySubKey);
				}
				return this.rootEndpoint;
			}
		}

		protected string RootSchemaNamespace
		{
			get
			{
				if (this.rootSchemaNamespace == null)
				{
					this.rootSchemaNamespace = RegistryManager.Instance.GetStringValue("RootSchemaNamespace",
						null, RegistrySubKey);
				}
				return this.rootSchemaNamespace;
			}
		}

		/// <summary>
		/// With no per-call value, the root value is joined to Name with no separator, so the root
		/// must end in its own separator. A root ending in "/" with Name "UserCreate" gives
		/// ".../UserCreate.aspx". A null root gives just "UserCreate.aspx".
		/// </summary>
		protected string Endpoint
		{
			get
			{
				if (this.endpoint == null)
				{
					this.endpoint = RegistryManager.Instance.GetStringValue("Endpoint",
						null, RegistrySubKey + @"\" + Name);
					if (this.endpoint == null)
					{
						this.endpoint = RootEndpoint + Name + ".aspx";
					}
				}
				return this.endpoint;
			}
		}

		/// <summary>
		/// Built the same way as Endpoint, but with ".xsd" as the suffix.
		/// </summary>
		protected string SchemaNamespace
		{
			get
			{
				if (this.schemaNamespace == null)
				{
					this.schemaNamespace = RegistryManager.Instance.GetStringValue("SchemaNamespace",
						null, RegistrySubKey + @"\" + Name);
					if (this.schemaNamespace == null)
					{
						this.schemaNamespace = RootSchemaNamespace + Name + ".xsd";
					}
				}
				return this.schemaNamespace;
			}
		}

		/// <summary>
		/// Callers must set the subclass input first. When offline or exiting it throws
		/// InternetConnectionNotAvailableException, and on an HTTP error status it throws
		/// RpcProtocolException. Otherwise the outcome depends on the reply's returnCode and the
		/// subclass overrides.
		/// </summary>
		public void Invoke()
		{
		     // The connection is opened before the connected state is tested, so the test sees the
		     // result of the open attempt.
		     this.internetConnection.Open();
			if (InternetConnection.DetermineConnectedState() && !App.inexit)//the second condition will only become true if user hits EXIT button when SMS are being sent
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(this.Endpoint);
				SetWebProxy(request);
				request.Method = "POST";
				// These are the credentials for the server itself; proxy credentials are attached
				// separately by SetWebProxy.
				request.Credentials = CredentialCache.DefaultCredentials;
				request.ContentType = "text/xml";

				Stream requestStream = request.GetRequestStream();
				try
				{
					this.WriteRequest(requestStream);
					// The timeout is set after WriteRequest because SetTimeOut reads
					// numRecipients, which RpcMessageMTSend counts while writing the body.
					request.Timeout = SetTimeOut();
				}
				finally
				{
					// The request stream is closed even when WriteRequest throws.
					requestStream.Close();
				}
				
				HttpWebResponse response;

				// The flag stays false only during the blocking GetResponse. Both the catch block
				// and the line after the try set it back to true.
				App.flagexit = false;
				try 
				{
					response = (HttpWebResponse)request.GetResponse();
				}
				catch (WebException ex) 
				{
					App.flagexit = true;
					// ProtocolError means the server answered with a non-success status. That
					// response is closed and its status code becomes the exception text.
					if (ex.Status == WebExceptionStatus.ProtocolError) 
					{
						// Cast the WebResponse like this:
						response = (HttpWebResponse)ex.Response;

						// Use the Response property of HttpWebResponse to get the HttpStatusCode.
						response.Close();
						throw new RpcProtocolException(response.StatusCode);

					} 
					// Other statuses, such as timeouts or connection failures, propagate to the
					// caller.
					throw ex;
				}
				App.flagexit = true;

				// Get the response stream
				try
				{
					Stream responseStream = response.GetResponseStream();
					StreamReader reader = new StreamReader(responseStream, Encoding.UTF8);
					this.responseText = reader.ReadToEnd();
					reader.Close();
				}
				finally
				{
					// The response is closed even if reading the body fails.
					response.Close();
				}

				XmlDocument responseDoc = new XmlDocument();
				// With no resolver, loading the reply fetches no external DTDs or entities.
				responseDoc.XmlResolver = null;
				responseDoc.LoadXml(responseText);

				XmlElement root = responseDoc.DocumentElement;
				// Takes the first matching element anywhere below the root, for example
				// "UserCreateResponse". If none exists, the lookup yields null and the next line
				// throws.
				XmlElement rpcResponseElt = (XmlElement)root.GetElementsByTagName(this.name + "Response")[0];
				// A missing attribute reads as an empty string. That is not "Success", so it goes
				// to the error path and ends as RpcGeneralCommunicationsException with an empty
				// code.
				string returnCode = rpcResponseElt.GetAttribute("returnCode");
				this.responseDesc=rpcResponseElt.GetAttribute("returnDescription");

				// This is an exact, case-sensitive comparison.
				if (returnCode == "Success")
				{
					this.ProcessSuccessResponse(responseDoc, rpcResponseElt);
				}
				else
				{
					ProcessErrorResponse(returnCode);
				}
			}
			else
			{
				App.flagexit=true;
				throw new InternetConnectionNotAvailableException();
			}
		}


		/// <summary>
		/// Returns milliseconds. Only the exact type RpcMessageMTSend is scaled, because GetType
		/// equality excludes its subclasses. Under 600 recipients the timeout is 120000. From 600
		/// upward it is 200 ms per recipient, so 600 gives 120000 and 1500 gives 300000.
		/// </summary>
		private int SetTimeOut()
		{
			int timeoutValue = 120000;

		 	if (this.GetType() == typeof(RpcMessageMTSend))
			{
				RpcMessageMTSend rpc = (RpcMessageMTSend)this;
				if (rpc.numRecipients < safeRecipNum)
				{
					return timeoutValue;
				}
				else
				{
					timeoutValue = rpc.numRecipients *200;
				}
			}
			return timeoutValue;
		}

		/// <summary>
		/// Saved preferences are used when App.Pref is loaded; otherwise the setting is read from
		/// the database. If no setting exists or UseProxy is false, the request keeps its default
		/// proxy. A domain is passed to the credential only when it is non-empty.
		/// </summary>
		public static void SetWebProxy(HttpWebRequest request)
		{
		    HttpProxy pref = null;
            if (App.Pref == null)
		    {
		        pref = LoadProxySettings();
		    }
		    else
		    {
		        pref = App.Pref.ProxySettings;
		    }

		    if (null != pref && pref.UseProxy)
			{

				WebProxy proxy = new WebProxy();
				proxy.Address = new Uri("http://" + pref.ProxyIP + ":" + pref.ProxyPort);
				
				if (pref.Authenticate)
				{
				    if (pref.Domain.Length > 0)
				    {
				        proxy.Credentials = new NetworkCredential(pref.Username, pref.Password, pref.Domain);
				    }
				    else
				    {
				        proxy.Credentials = new NetworkCredential(pref.Username, pref.Password);
				    }
				}
				request.Proxy = proxy;
			}
		}

		/// <summary>
		/// Returns null when the preference row is absent; otherwise HttpProxy parses the stored
		/// string.
		/// </summary>
		private static HttpProxy LoadProxySettings()
		{
		    object value = DatabaseManager.Instance.ExecuteScalar("select preference_value from t_preference where preference_name='proxy_internet'");
            
		    HttpProxy proxy = null;
		    if (null != value)
		    {
		        proxy = HttpProxy.LoadProxySettings(value.ToString());
		    }

		    return proxy;
		}
       
		/// <summary>
		/// The default does nothing; overrides read result data from the reply element.
		/// </summary>
		protected virtual void ProcessSuccessResponse(XmlDocument doc, XmlElement rpcResponseElt)
		{
		}

		/// <summary>
		/// Always throws. The server's code string is mapped through the table to a local integer,
		/// and the switch picks the exception from that integer. Codes not in the table end as
		/// RpcGeneralCommunicationsException carrying the raw string.
		/// </summary>
		protected virtual void ProcessErrorResponse(string returnCode)
		{
			  const int ErrAccountDailySmsLimitExceeded = 0;
			  const int ErrAccountMonthlySmsLimitExceeded = 1;
			  const int ErrInternalRetryable = 2;
			  const int ErrInternalFatal = 3;
			  const int ErrXmlBadlyFormed = 4;
			  const int ErrXmlInvalid = 5;
			  const int ErrAccountCreditsInsufficient = 6;
			  const int ErrAccountNonExistent = 7;
			  const int ErrAccountPasswordInvalid = 8;
			  const int ErrAccountIPAddressNotAuthorised = 9;
			  const int ErrUserRefMaxLength = 10;
			  const int ErrOriginatorInvalid = 11;
			  const int ErrContentZeroLength = 12;
			  const int ErrContentMaxLength = 13;
			  const int ErrContentInvalid = 14;
			  const int ErrNumberLength = 15;
			  const int ErrNumberFormat = 16;
			  const int ErrTypeInvalid = 17;
			  const int ErrClassInvalid = 18;
			  const int ErrNumberBlockedByAccount = 19;
			  const int ErrNumberBlockedByMelbevik = 20;
			  const int ErrUserCreditsInsufficient = 21;
			  const int ErrIllegalOriginator = 22;
			  const int ErrUserEmailFormatInvalid = 23;
			  const int ErrUserExistent = 24;
			  const int ErrUserFirstNameFormatInvalid = 25;
			  const int ErrUserLastNameFormatInvalid = 26;
			  const int ErrUserNameFormatInvalid = 27;
			  const int ErrUserNonExistent = 28;
			  const int ErrUserPasswordFormatInvalid = 29;
			  const int ErrUserPasswordInvalid = 30;
			  const int ErrSmsPressUserProductKeyNonExistent = 31;
			  const int ErrSmsPressUserProductKeyUserExistent = 32;
			  const int MONumberNotAvailable = 33;
			  const int PremiumMessageFailure = 34;
			  const int ErrSmsPressUserSysPinInfoExistentException = 35;
			  const int ErrSmsPressUserSysPinInfoNonExistentException = 36;

			  const int ErrPspProtocol = 37;
			  const int ErrPspUnknownError = 38;
			  const int ErrPspInternalCommunicationProblem = 39;
			  const int ErrPspAmount = 40;
			  const int ErrPspParameters = 41;
			  const int ErrPspDuplicate = 42;
			  const int ErrPspMerchantNonExistent = 43;
			  const int ErrPspMerchantCurrencyInvalid = 44;
			  const int ErrPspSecurityCodeInvalid = 45;
			  const int ErrPspTransactionTimeout = 46;
			  const int ErrPspKeyInvalid = 47;
			  const int ErrPspTransactionNotAuthorized = 48;
			  const int ErrPspCardStartInvalid = 49;
			  const int ErrPspCardExpiryInvalid = 50;
			  const int ErrPspCardIssueInvalid = 51;
			  const int ErrPspCardNumberInvalid = 52;
			  const int ErrPspCardCustomerNameMissing = 53;
			  const int ErrPspMerchantCardTypeInvalid = 54;

			  // The table is rebuilt on every call. Hashtable.Add throws on a duplicate key, so
			  // each new server code needs a unique key string.
			  System.Collections.Hashtable errorCodeTable = new System.Collections.Hashtable(101, 0.5f);
			  errorCodeTable.Add("ErrAccountDailySmsLimitExceeded", ErrAccountDailySmsLimitExceeded); 
			  errorCodeTable.Add("ErrAccountMonthlySmsLimitExceeded", ErrAccountMonthlySmsLimitExceeded); 
			  errorCodeTable.Add("ErrInternalRetryable", ErrInternalRetryable); 
			  errorCodeTable.Add("ErrInternalFatal", ErrInternalFatal); 
			  errorCodeTable.Add("ErrXmlBadlyFormed", ErrXmlBadlyFormed); 
			  errorCodeTable.Add("ErrXmlInvalid", ErrXmlInvalid); 
			  errorCodeTable.Add("ErrAccountCreditsInsufficient", ErrAccountCreditsInsufficient); 
			  errorCodeTable.Add("ErrAccountNonExistent", ErrAccountNonExistent); 
			  errorCodeTable.Add("ErrAccountPasswordInvalid", ErrAccountPasswordInvalid); 
			  errorCodeTable.Add("ErrAccountIPAddressNotAuthorised", ErrAccountIPAddressNotAuthorised); 
			  errorCodeTable.Add("ErrUserRefMaxLength", ErrUserRefMaxLength); 
			  errorCodeTable.Add("ErrOriginatorInvalid", ErrOriginatorInvalid); 
			  errorCodeTable.Add("ErrContentZeroLength", ErrContentZeroLength); 
			  errorCodeTable.Add("ErrContentMaxLength", ErrContentMaxLength); 
			  errorCodeTable.Add("ErrContentInvalid", ErrContentInvalid); 
			  errorCodeTable.Add("ErrNumberLength", ErrNumberLength); 
			  errorCodeTable.Add("ErrNumberFormat", ErrNumberFormat); 
			  errorCodeTable.Add("ErrTypeInvalid", ErrTypeInvalid); 
			  errorCodeTable.Add("ErrClassInvalid", ErrClassInvalid); 
			  errorCodeTable.Add("ErrNumberBlockedByAccount", ErrNumberBlockedByAccount); 
			  errorCodeTable.Add("ErrNumberBlockedByMelbevik", ErrNumberBlockedByMelbevik); 
			  errorCodeTable.Add("ErrUserCreditsInsufficient", ErrUserCreditsInsufficient); 
			  // The key text, not the constant's name, must match what the server sends; for
			  // example "ErrOriginatorIllegal" selects ErrIllegalOriginator.
			  errorCodeTable.Add("ErrOriginatorIllegal", ErrIllegalOriginator); 
			  errorCodeTable.Add("ErrUserEmailFormatInvalid", ErrUserEmailFormatInvalid); 
			  errorCodeTable.Add("ErrUserExistent", ErrUserExistent); 
			  errorCodeTable.Add("ErrUserFirstNameFormatInvalid", ErrUserFirstNameFormatInvalid); 
			  errorCodeTable.Add("ErrUserLastNameFormatInvalid", ErrUserLastNameFormatInvalid); 
			  errorCodeTable.Add("ErrUserNameFormatInvalid", ErrUserNameFormatInvalid); 
			  errorCodeTable.Add("ErrUserNonExistent", ErrUserNonExistent); 
			  errorCodeTable.Add("ErrUserPasswordFormatInvalid", ErrUserPasswordFormatInvalid); 
			  errorCodeTable.Add("ErrUserPasswordInvalid", ErrUserPasswordInvalid); 
			  errorCodeTable.Add("ErrSmsPressUserProductKeyNonExistent", ErrSmsPressUserProductKeyNonExistent); 
			  errorCodeTable.Add("ErrSmsPressUserProductKeyUserExistent", ErrSmsPressUserProductKeyUserExistent); 
			  errorCodeTable.Add("MONumberNotAvailable", MONumberNotAvailable); 
			  errorCodeTable.Add("PremiumMessageFailure", PremiumMessageFailure); 
			  errorCodeTable.Add("ErrSmsPressUserSysPinInfoExistentException", ErrSmsPressUserSysPinInfoExistentException); 
			  errorCodeTable.Add("ErrSmsPressUserSysPinInfoNonExistentException", ErrSmsPressUserSysPinInfoNonExistentException); 

			  errorCodeTable.Add("ErrPspProtocol",ErrPspProtocol);
			  errorCodeTable.Add("ErrPspUnknownError",ErrPspUnknownError);
			  errorCodeTable.Add("ErrPspInternalCommunicationProblem",ErrPspInternalCommunicationProblem);
			  errorCodeTable.Add("ErrPspAmount",ErrPspAmount);
			  errorCodeTable.Add("ErrPspParameters",ErrPspParameters);
			  errorCodeTable.Add("ErrPspDuplicate",ErrPspDuplicate);
			  errorCodeTable.Add("ErrPspMerchantNonExistent",ErrPspMerchantNonExistent);
			  errorCodeTable.Add("PspMerchantCurrencyInvalid",ErrPspMerchantCurrencyInvalid);
			  errorCodeTable.Add("ErrPspSecurityCodeInvalid",ErrPspSecurityCodeInvalid);
			  errorCodeTable.Add("ErrPspTransactionTimeout",ErrPspTransactionTimeout);
			  errorCodeTable.Add("ErrPspKeyInvalid",ErrPspKeyInvalid);
			  errorCodeTable.Add("ErrPspTransactionNotAuthorized",ErrPspTransactionNotAuthorized);
			  errorCodeTable.Add("ErrPspCardStartInvalid",ErrPspCardStartInvalid);
			  errorCodeTable.Add("ErrPspCardExpiryInvalid",ErrPspCardExpiryInvalid);
			  errorCodeTable.Add("ErrPspCardIssueInvalid",ErrPspCardIssueInvalid);
			  errorCodeTable.Add("ErrPspCardNumberInvalid",ErrPspCardNumberInvalid);
			  errorCodeTable.Add("ErrPspCardCustomerNameMissing",ErrPspCardCustomerNameMissing);
			  errorCodeTable.Add("ErrPspMerchantCardTypeInvalid",ErrPspMerchantCardTypeInvalid);

			// A null code skips the lookup, because the Hashtable indexer rejects null keys. An
			// unknown code yields null.
			object errorCode = returnCode == null ? null : errorCodeTable[returnCode];
			if (errorCode != null)
			{
			switch ((int)errorCode)
			{
				// The limit errors show the server's description rather than the code.
				case ErrAccountDailySmsLimitExceeded:
				case ErrAccountMonthlySmsLimitExceeded:
					throw new RpcGeneralCommunicationsException(responseDesc);
				// Account, internal and XML problems share one server exception that carries the
				// raw code.
				case ErrInternalRetryable:
				case ErrInternalFatal:
				case ErrXmlBadlyFormed:
				case ErrXmlInvalid:
				case ErrAccountCreditsInsufficient:
				case ErrAccountNonExistent:
				case ErrAccountPasswordInvalid:
				case ErrAccountIPAddressNotAuthorised:
				case ErrUserRefMaxLength:
					throw new RpcGeneralServerException(returnCode);
				case ErrOriginatorInvalid:
					throw new OriginatorInvalidException();
				case ErrContentZeroLength:
					throw new ContentZeroLengthException();
				case ErrContentMaxLength:
					throw new ContentMaxLengthException();
				case ErrContentInvalid:
					throw new ContentInvalidException();
				case ErrNumberLength:
					throw new MsisdnLengthException();
				case ErrNumberFormat:
					throw new MsisdnFormatException();
				case ErrTypeInvalid:
					throw new SmsTypeInvalidException();
				case ErrClassInvalid:
					throw new SmsClassInvalidException();
				case ErrNumberBlockedByAccount:
				case ErrNumberBlockedByMelbevik:
					throw new MsisdnBlockedException();
				case ErrUserCreditsInsufficient:
					throw new UserCreditsInsufficientException();
				case ErrIllegalOriginator:
					throw new IllegalOriginatorException();
				case ErrUserEmailFormatInvalid:
					throw new UserEmailFormatException();
				case ErrUserExistent:
					throw new UserExistentException();
				case ErrUserFirstNameFormatInvalid:
					throw new UserFirstNameFormatException();
				case ErrUserLastNameFormatInvalid:
					throw new UserLastNameFormatException();
				case ErrUserNameFormatInvalid:
					throw new UserNameFormatException();
				case ErrUserNonExistent:
					throw new UserNonExistentException();
				case ErrUserPasswordFormatInvalid:
					throw new UserPasswordFormatException();
				case ErrUserPasswordInvalid:
					throw new UserPasswordInvalidException();
				case ErrSmsPressUserProductKeyNonExistent:
					throw new UserProductKeyNonExistentException();
				case ErrSmsPressUserProductKeyUserExistent:
					throw new UserProductKeyUserExistentException();
				case MONumberNotAvailable:
					throw new MONumberNotAvailableException();
				case PremiumMessageFailure:
					throw new PremiumMessageFailureException();
				// These two carry the server's description as their message.
				case ErrSmsPressUserSysPinInfoExistentException:
					throw new SmsPressUserSysPinInfoExistentException(responseDesc);
				case ErrSmsPressUserSysPinInfoNonExistentException:
					throw new SmsPressUserSysPinInfoNonExistentException(responseDesc);

				// Most card-processing failures collapse into a single "unable to authorize"
				// exception.
				case ErrPspProtocol:
				case ErrPspUnknownError:
				case ErrPspInternalCommunicationProblem:
				case ErrPspAmount:
				case ErrPspParameters:
				case ErrPspDuplicate:
				case ErrPspMerchantNonExistent:
				case ErrPspMerchantCurrencyInvalid:
				case ErrPspSecurityCodeInvalid:
				case ErrPspTransactionTimeout:
				case ErrPspKeyInvalid:
					throw new UserCardUnableToAuthorizeException();
				case ErrPspTransactionNotAuthorized:
					throw new UserCardNotAuthorizedException();
				case ErrPspCardStartInvalid:
					throw new UserCardStartInvalidException();
				case ErrPspCardExpiryInvalid:
					throw new UserCardExpiryInvalidException();
				case ErrPspCardIssueInvalid:
					throw new UserCardIssueInvalidException();
				case ErrPspCardNumberInvalid:
					throw new UserCardNumberInvalidException();
				case ErrPspCardCustomerNameMissing:
					throw new UserCardCustomerNameMissingException();
				case ErrPspMerchantCardTypeInvalid:
					throw new UserCardTypeInvalidException();
			}
			}

			// Every case above throws, so this is reached only for null or unlisted codes.
			throw new RpcGeneralCommunicationsException(returnCode);
		}
	}

	public class RpcGeneralCommunicationsException : ApplicationException
	{
		private static readonly string Msg = "There was a problem communicating with the Melbevik server" +
			".\n\n" +
			"If this problem persists, please notify Melbevik support.\n\n" +
			"RPC error: ";

		/// <summary>
		/// The message is the fixed text followed by the code, which may be empty.
		/// </summary>
		public RpcGeneralCommunicationsException(string returnCode) : base(Msg + returnCode) {}
	}

	public class RpcGeneralServerException : ApplicationException
	{
		private static readonly string Msg = "A an error occurred on the Melbevik server.\n\n" +
			"If this problem persists, please notify Melbevik support.\n\n" +
			"RPC error: ";

		public RpcGeneralServerException(string returnCode) : base(Msg + returnCode) {}
	}

	public class RpcProtocolException : ApplicationException
	{
		private static readonly string Msg = 
			"There was a problem communicating with the Melbevik server.\n\n" +
			"Please check your Internet connection and try again.\n\n" +
			"Protocol error: ";

		/// <summary>
		/// The enum value is appended by name, so status 404 ends the text with "Protocol error:
		/// NotFound".
		/// </summary>
		public RpcProtocolException(HttpStatusCode responseStatusCode) : base(Msg + responseStatusCode) {}
	}

	/// <summary>
	/// Carries only fixed text; neither the code nor the description is included.
	/// </summary>
	public class PremiumMessageFailureException : ApplicationException
	{
		private static readonly string Msg =
			"Premium message could not be sent as some recipients were invalid. " +
			"Please select only recipients in group name starting with dmp_.";

		public PremiumMessageFailureException() : base(Msg) {}
	}
}
