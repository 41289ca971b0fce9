using System;
using System.Text;
using System.Data;
using System.Globalization;
using Melbevik.SmsPress.Rpc;

namespace Melbevik.SmsPress
{
	/// <summary>
	/// Represents a HTTP Proxy.
	/// </summary>
	public class HttpProxy
	{
		private bool blnUseProxy = false;		
		private string strProxyIP = "";
		private string strProxyPort = "";
		private bool blnAuthenticate = false;		
		private string strUsername = "";
		private string strPassword = "";
		private string strDomain = "";		

		/// <summary>
		/// Gets/sets the IP of the proxy.
		/// </summary>
		public string ProxyIP 
		{ 
			get { return strProxyIP; }
			set { strProxyIP = value; }
		}

		/// <summary>
		/// Gets/sets the Port of the proxy.
		/// </summary>
		public string ProxyPort
		{ 
			get { return strProxyPort; }		
			set { strProxyPort = value; }
		}

		/// <summary>
		/// Gets/sets the username to be used, if the proxy requires authentication.
		/// </summary>
		public string Username
		{ 
			get { return strUsername; }		
			set { strUsername = value; }
		}

		/// <summary>
		/// Gets/sets the password to be used, if the proxy requires authentication.
		/// </summary>
		public string Password
		{ 
			get { return strPassword; }		
			set { strPassword = value; }
		}

		/// <summary>
		/// Gets/sets the domain to be used, if the proxy requires authentication.
		/// </summary>
		public string Domain
		{ 
			get { return strDomain; }		
			set { strDomain = value; }
		}

		/// <summary>
		/// Gets/sets whether to use proxy or not.
		/// </summary>
		public bool UseProxy
		{ 
			get { return blnUseProxy; }		
			set { blnUseProxy = value; }
		}

		/// <summary>
		/// Gets/sets whether the proxy requires authentication or not.
		/// </summary>
		public bool Authenticate
		{ 
			get { return blnAuthenticate; }		
			set { blnAuthenticate = value; }
		}
		

		/// <summary>
		/// Constructor.
		/// </summary>
		public HttpProxy()
		{	
		

		}

		/// <summary>
		/// Validates proxy settings.
		/// </summary>
		/// <param name="message">An error message if the validation fails.</param>
		/// <returns>True if the validation is successful, false if be the proxy settings are not valid.</returns>
		public bool ValidateProxySettings(out string message)
		{
			message = "";
			StringBuilder sbMsg = new StringBuilder();
			if(blnUseProxy)
			{
				if(ProxyIP.Trim() == "")
				{
					sbMsg.Append("Server name cannot be blank.\n");
				}
				string strPort=ProxyPort.Trim();
				double dblPort;
				if(! double.TryParse(strPort,NumberStyles.Integer,NumberFormatInfo.CurrentInfo,out dblPort))
				{			
					sbMsg.Append("Port number should be a non blank numeric value. \n");
				}else if(ProxyIP.Trim() != "" && ProxyPort.Trim() != "")
				{
					try
					{
						new Uri("http://" + ProxyIP + ":" + ProxyPort);
					}
					catch(Exception e)
					{	
						sbMsg.Append(e.Message + "\n");					
					}
				}
				if(blnAuthenticate && Username.Trim() == "")
				{
					sbMsg.Append("Username cannot be blank.\n");
				}
			}

			if(sbMsg.ToString().Length > 0)
			{
				message = sbMsg.ToString(); 
				return false;
			}
			return true;
		}

		/// <summary>
		/// Saves the proxy settings into the database.
		/// </summary>
		public void SaveProxySettings()
		{
			// See if the proxy setting already exists
			string Sql = "select count(*) from t_proxy";
			IDbConnection oConn=DatabaseManager.Instance.CreateDbConnection();
			IDbCommand oCmd=DatabaseManager.Instance.CreateCommand();
			oCmd.Connection=oConn;
			oCmd.CommandText=Sql;
			object rows = oCmd.ExecuteScalar();
			if((int)rows == 0)
			{
				Sql = "insert into t_proxy([useproxy], [servername], [port], [authenticate], [username], [password], [domain]) values( ";
				Sql+=DatabaseManager.Instance.GetTrueFalseValue(blnUseProxy) + ",";
				Sql+="@servername,";
				Sql+="@port,";
				Sql+=DatabaseManager.Instance.GetTrueFalseValue(blnAuthenticate) + ",";
				if(blnAuthenticate)
				{
					Sql+="@username,";
					Sql+="@password,";
					Sql+="@domain)";
				}
 				else
				{
					Sql+="'',";
					Sql+="'',";
					Sql+="'')";
				}
			}
			else
			{
				Sql = "update t_proxy set ";
				Sql+="[useproxy]="+ DatabaseManager.Instance.GetTrueFalseValue(blnUseProxy) + ",";
				Sql+="[servername]=@servername,";
				Sql+="[port]=@port,";
				Sql+="[authenticate]=" + DatabaseManager.Instance.GetTrueFalseValue(blnAuthenticate) + ",";
				if(blnAuthenticate)
				{
					Sql+="[username]=@username,";
					Sql+="[password]=@password,";
					Sql+="[domain]=@domain";
				}
 				else
				{
					Sql+="[username]='',";
					Sql+="[password]='',";
					Sql+="[domain]=''";
				}
			}
			oCmd.CommandText = Sql;
			AddStringParamToCommand(oCmd,"@servername",ProxyIP);
			AddStringParamToCommand(oCmd,"@port",ProxyPort);
			if(blnAuthenticate)
			{
				AddStringParamToCommand(oCmd,"@username",Username);
				AddStringParamToCommand(oCmd,"@password",Password);
				AddStringParamToCommand(oCmd,"@domain",Domain);
			}
			oCmd.ExecuteNonQuery();
			oCmd.Dispose();		
			DatabaseManager.Instance.CloseDbConnection(oConn);

		}

		/// <summary>
		/// Adds a string parameter to the command, using DBNull for a null value.
		/// </summary>
		private static void AddStringParamToCommand(IDbCommand command, string paramName, string value)
		{
			command.Parameters.Add(DatabaseManager.Instance.CreateDataParameter(paramName,DbType.String));
			((IDataParameter)command.Parameters[paramName]).Value=(value == null) ? (object)DBNull.Value : value;
		}
		
		/// <summary>
		/// Loads the proxy settings from the database.
		/// </summary>
		/// <returns>
		/// Null if no settings are found in the database.
		/// Populated instance of HttpProxy with the proxy settings from the database.
		/// </returns>
		public static HttpProxy LoadProxySettings()
		{
			HttpProxy httpProxy = null;
			string Sql = "select * from t_proxy";
			IDbConnection conn = DatabaseManager.Instance.CreateDbConnection();			
			IDataReader rdr = DatabaseManager.Instance.ExecSQL(Sql, conn);
			if(rdr.Read())
			{
				httpProxy = new HttpProxy();
				httpProxy.UseProxy = Boolean.Parse(rdr["useproxy"].ToString());
				httpProxy.ProxyIP = rdr["servername"].ToString();
				httpProxy.ProxyPort = rdr["port"].ToString();
				httpProxy.Authenticate = Boolean.Parse(rdr["authenticate"].ToString());
				httpProxy.Username = rdr["username"].ToString();
				httpProxy.Password = rdr["password"].ToString();
				httpProxy.Domain = rdr["domain"].ToString();
			}
			rdr.Close();
			DatabaseManager.Instance.CloseDbConnection(conn);
			return httpProxy;
		}

		/// <summary>
		/// Loads the proxy settings from the string supplied.
		/// </summary>
		/// <param name="proxysetting">String containing the proxy settings.</param>
		/// <returns>A populated instance of the HttpProxy class.</returns>
		public static HttpProxy LoadProxySettings(string proxysetting)
		{
			HttpProxy httpProxy = new HttpProxy();
			proxysetting=proxysetting.Replace("&amp;","&");
			string[] arrProxySettings = proxysetting.Split('&');
			for(int i = 0; i < arrProxySettings.Length; i++)
			{
				if(arrProxySettings[i].StartsWith("useproxy"))
				{
					httpProxy.UseProxy = Boolean.Parse((arrProxySettings[i].Split('=')[1]).Trim());
				}

				if(httpProxy.UseProxy == true)
				{
					if(arrProxySettings[i].StartsWith("servername"))
					{
						httpProxy.ProxyIP = (arrProxySettings[i].Split('=')[1]).Trim();
					}
					if(arrProxySettings[i].StartsWith("port"))
					{
						httpProxy.ProxyPort = (arrProxySettings[i].Split('=')[1]).Trim();
					}
					if(arrProxySettings[i].StartsWith("authenticate"))
					{
						httpProxy.Authenticate = Boolean.Parse((arrProxySettings[i].Split('=')[1]).Trim());
					}
					if(httpProxy.Authenticate == true)
					{
						if(arrProxySettings[i].StartsWith("username"))
						{
							httpProxy.Username = GetSettingValue(arrProxySettings, i);
						}
						if(arrProxySettings[i].StartsWith("password"))
						{
							httpProxy.Password = GetSettingValue(arrProxySettings, i);
						}
						if(arrProxySettings[i].StartsWith("domain"))
						{
							httpProxy.Domain= (arrProxySettings[i].Split('=')[1]).Trim();
						}
					}
				}
			}
			
			return httpProxy;		
		}

		/// <summary>
		/// Returns the text after the first '=' of a setting, rejoining following parts that are not settings.
		/// </summary>
		private static string GetSettingValue(string[] settings, int index)
		{
			string value = settings[index].Substring(settings[index].IndexOf('=') + 1);
			for(int j = index + 1; j < settings.Length && !IsSettingKey(settings[j]); j++)
			{
				value += "&" + settings[j];
			}
			return value;
		}

		/// <summary>
		/// Returns true if the part starts with a known setting name.
		/// </summary>
		private static bool IsSettingKey(string part)
		{
			string[] keys = { "useproxy", "servername", "port", "authenticate", "username", "password", "domain" };
			foreach(string key in keys)
			{
				if(part.StartsWith(key))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Converts the current object to string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("useproxy=" + UseProxy.ToString() + "&amp;");
            sb.Append("servername=" + ProxyIP + "&amp;");
			sb.Append("port=" + ProxyPort + "&amp;");
			sb.Append("authenticate=" + Authenticate.ToString() + "&amp;");
			sb.Append("username=" + Username + "&amp;");
			sb.Append("password=" + Password + "&amp;");
			sb.Append("domain=" + Domain);
			return sb.ToString();
		}

	}
}
