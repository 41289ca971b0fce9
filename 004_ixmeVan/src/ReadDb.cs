using System;
using System.Xml;
using System.Security;
using Microsoft.VisualBasic;
using System.Net;

namespace ixmeVan
{	
	public class ReadDb
	{
        
				
		public ReadDb()
		{
		
		}
		
		//static functions used to get a new http proxy if needed
        //to update/download file from the Internet
        public static void SetProxy(ref System.Net.WebRequest request)
        {
            bool authenticate = false;
            string proxykey = "proxysettings";
            string pPassword = "";
            string pPort = "";
            string pServerName = null;
            string strDBSettings = "";
            string pUserName = "";
            string AppConfigFile = AutoUpgrade.etxtAppPath + "e-txt.exe.config";
            if (AppConfigFile.ToLower().IndexOf("upgrade-cache") > -1)
            {
                AppConfigFile = AppConfigFile.Replace(@"\upgrade-cache", "");
            }

            bool useproxy = false;
            XmlDocument oXMLDoc = new XmlDocument();

            oXMLDoc.Load(AppConfigFile);
                        
            foreach (XmlNode oNode in oXMLDoc["configuration"]["appSettings"])
            {
                if (oNode.Name == "add")
                {
                    string tmpVal = "";
                    if (oNode.Attributes.GetNamedItem("key").Value.ToString().Trim().ToLower() == proxykey.ToLower())
                    {
                        strDBSettings = oNode.Attributes.GetNamedItem("value").Value.Trim();
                    }
                }
            
            }
            oXMLDoc = null;
            if (strDBSettings == "") return;
            
            useproxy = false;
            authenticate = false;
            
            if ((strDBSettings != null) | (strDBSettings != ""))
            {
                string[] arrSettings = strDBSettings.Split('&');
                for (int a = 0; a <= arrSettings.Length - 1; a++)
                {
                    if (arrSettings[a].StartsWith("useproxy"))
                    {
                        useproxy = Boolean.Parse(arrSettings[a].Split('=')[1].Trim());
                    }
                    if (useproxy)
                    {
                        if (arrSettings[a].StartsWith("servername"))
                        {
                            pServerName = arrSettings[a].Split('=')[1].Trim();
                        }
                        if (arrSettings[a].StartsWith("port"))
                        {
                            pPort = arrSettings[a].Split('=')[1].Trim();
                        }
                        if (arrSettings[a].StartsWith("authenticate"))
                        {
                            authenticate = Boolean.Parse(arrSettings[a].Split('=')[1].Trim());
                        }
                        if (authenticate)
                        {
                            if (arrSettings[a].StartsWith("username"))
                            {
                                pUserName = arrSettings[a].Split(new char[] { '=' }, 2)[1].Trim();
                            }
                            if (arrSettings[a].StartsWith("password"))
                            {
                                pPassword = arrSettings[a].Split(new char[] { '=' }, 2)[1].Trim();
                            }
                        }
                    }
                }


            }

#if DEBUG
            Interaction.MsgBox(useproxy);
            Interaction.MsgBox(authenticate);
            Interaction.MsgBox(pServerName);
            Interaction.MsgBox(pPort);
            Interaction.MsgBox(pUserName);
            Interaction.MsgBox(pPassword);
#endif

            if (useproxy)
            {

                WebProxy proxyObj = new WebProxy();

                proxyObj.Address = new Uri("http://" + pServerName + ":" + pPort);
                if (authenticate)
                {
                    proxyObj.Credentials = new NetworkCredential(pUserName, pPassword);
                }
                request.Proxy = proxyObj;
            }
        }
	}
		
	
}
