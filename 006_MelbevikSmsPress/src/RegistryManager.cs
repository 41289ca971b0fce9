/*
 * Reads and writes key/value pairs in the appSettings section of a fixed-name .config XML file in
 * the executing assembly's directory. One shared instance is exposed through Instance. Each read
 * loads the file afresh, matches keys case-insensitively and falls back to the caller's default
 * when nothing matches. A key gets the sub-key name and a backslash in front only when that
 * sub-key contains "rpc" in any case. Writes update matching entries or append a new one, the
 * delete methods remove or blank entries, and every change reloads and saves the whole file, so
 * nothing is cached between calls.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Xml;
using System.IO;
namespace Melbevik.SmsPress{

	/// <summary>
	/// Reads and writes application settings stored in the appSettings section of the program's configuration file.
	/// </summary>
	public sealed class RegistryManager{
		const string RootKeyName = @"SOFTWARE\Melbevik\SMS Press";
		/// <summary>
		/// Single shared instance; the private constructor keeps callers from creating others.
		/// </summary>
		public static RegistryManager Instance = new RegistryManager();
		private RegistryManager() {
		}
		Microsoft.Win32.RegistryKey OpenRootKey(bool writable) {
			return Microsoft.Win32.Registry.LocalMachine.OpenSubKey(RootKeyName, writable);
		}

		Microsoft.Win32.RegistryKey OpenSubKey(Microsoft.Win32.RegistryKey rootKey, string name, bool writable) {
			return rootKey.OpenSubKey(name, writable);
		}
		/// <summary>
		/// Returns the value of the first add element whose trimmed key matches case-insensitively,
		/// or null when none does. Example: valueName "Port" with subKeyName "RpcServer" looks for
		/// "rpcserver\port", while subKeyName "Main" looks for just "port".
		/// </summary>
		object GetValue(string valueName, string subKeyName) {
			string getval = null;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			String location = myAssembly.Location;
			string curDir= location;
			curDir= Path.GetDirectoryName(location);
			FileInfo fi=new FileInfo(curDir+"\\e-txt.exe.config");
			XmlDocument doc= new XmlDocument();
			doc.Load(fi.FullName);
			//firstly find the add key node inside the app settings
			foreach(XmlNode n in doc["configuration"]["appSettings"])
			{
				if(n.Name == "add")
				{
					string keyValue="";

					// The null check comes first so the one-argument overload can pass null as the
					// sub-key.
					if (subKeyName != null && subKeyName.ToLower().IndexOf("rpc", 0) >= 0)
						keyValue=subKeyName+"\\"+valueName;
					else
						keyValue=valueName;

					// Only the stored key is trimmed; the key being looked up is compared as
					// given.
					if(n.Attributes.GetNamedItem("key").Value.ToString().Trim().ToLower()==keyValue.ToLower())
					{
						getval=n.Attributes.GetNamedItem("value").Value;
						// Stopping at the first match means later duplicate keys are never read.
						break;
					}
				}
			}
			doc=null;
			return getval;
		}

		/// <summary>
		/// Reads through ConfigurationSettings.AppSettings rather than parsing the file, with the
		/// same "rpc" prefix rule; subKeyName must not be null here because it is lowered without a
		/// check.
		/// </summary>
		object GetValue1(string valueName, string subKeyName) {
			object getval1 = null; ;

			if (subKeyName.ToLower().IndexOf("rpc", 0) >= 0)
				getval1 = ConfigurationSettings.AppSettings[subKeyName + "\\" + valueName];
			else
				getval1 = ConfigurationSettings.AppSettings[valueName];
			
			return getval1;
		}

		object GetValue(string valueName) { return GetValue(valueName, null); }
		public string GetStringValue(string name, string defaultValue, string subKeyName) {
			object val = GetValue(name, subKeyName);
			// Only a missing key yields the default; an empty stored value comes back as an empty
			// string.
			if (val == null) return defaultValue;
			else return val.ToString();
		}

		public string GetStringValue(string name, string defaultValue) {
			return GetStringValue(name, defaultValue, null);
		}

		public int GetInt32Value(string name, int defaultValue, string subKeyName) {
			object val = GetValue(name, subKeyName);
			// Missing or whitespace-only values give the default; any other text goes to
			// Convert.ToInt32, which throws FormatException when it is not a number.
			if (val == null || val.ToString().Trim().Length == 0) return defaultValue;
			else return Convert.ToInt32(val);
		}

		public int GetInt32Value(string name, int defaultValue) {
			return GetInt32Value(name, defaultValue, null);
		}

		/// <summary>
		/// Uses the same "rpc" prefix rule as GetValue so a written key can be read back under the
		/// same arguments.
		/// </summary>
		public void WriteValue(string valueName, object val, string subKeyName) {  
			if (subKeyName != null && subKeyName.ToLower().IndexOf("rpc", 0) >= 0)
				writeIntoFile (subKeyName+"\\"+valueName,val.ToString ());
			else
				writeIntoFile (valueName,val.ToString ());
		}

		public void WriteValue(string valueName, object val) {
			WriteValue(valueName, val, null);
		}



		/// <summary>
		/// Every add element whose key matches FieldName case-insensitively gets the new value, so
		/// duplicates all change. If none matched, a new add element is appended to the first
		/// appSettings element.
		/// </summary>
		public void writeIntoFile(string FieldName, string FieldValue) 
		{
			bool found=false;
			Assembly myAssembly = Assembly.GetExecutingAssembly();
				
			String location = myAssembly.Location;

			string curDir= location;
			curDir= Path.GetDirectoryName(location);
			FileInfo xDoc=new FileInfo(curDir+"\\e-txt.exe.config");

			XmlDocument doc= new XmlDocument();
			doc.Load(xDoc.FullName);
        
			//firstly find the add key node inside the app settings
			foreach(XmlNode n in doc["configuration"]["appSettings"])
			{
				if(n.Name == "add" && n.Attributes.GetNamedItem("key").Value.ToString().Trim().ToLower()==FieldName.ToLower())
				{
					found = true;
					n.Attributes.GetNamedItem("value").Value=FieldValue;
				}
			}
			if(!found)
			{
				XmlElement _settings = (XmlElement)doc.GetElementsByTagName("appSettings").Item(0);
				XmlElement _add = doc.CreateElement("add");
				XmlAttribute _xa = doc.CreateAttribute("key");
				_xa.Value = FieldName;
				XmlAttribute _xav = doc.CreateAttribute("value");
				_xav.Value = FieldValue;
				_add.Attributes.Append(_xa);
				_add.Attributes.Append(_xav);
				_settings.AppendChild(_add);
			}
			doc.Save(xDoc.FullName);

		}

		public void DelAndWriteIntoFile(string FieldName,string FieldValue) 
		{

			DelAndWriteIntoFile(FieldName,FieldValue,false);
		}

		/// <summary>
		/// Keys and values here are compared case-sensitively after trimming, unlike reads and
		/// writes. When FieldValue is non-blank an entry must match both key and value; otherwise
		/// the key alone decides. With isValueAlone true the value is blanked and the element
		/// stays.
		/// </summary>
		public void DelAndWriteIntoFile(string FieldName,string FieldValue,bool isValueAlone) 
		{
			Assembly myAssembly = Assembly.GetExecutingAssembly();
				
			String location = myAssembly.Location;

			string curDir= location;
			curDir= Path.GetDirectoryName(location);
			FileInfo xDoc=new FileInfo(curDir+"\\e-txt.exe.config");

			XmlDocument doc= new XmlDocument();
			doc.Load(xDoc.FullName);

			//firstly find the add key node inside the app settings
			System.Collections.ArrayList nodes = new System.Collections.ArrayList();
			// Children are copied into a list first so removing nodes does not change the
			// collection being looped over.
			foreach(XmlNode c in doc["configuration"]["appSettings"]) nodes.Add(c);
			foreach(XmlNode n in nodes)
			{
				if(n.Name == "add")
				{
					if (FieldValue != null && FieldValue.Trim() != string.Empty)
					{
						if((n.Attributes.GetNamedItem("key").Value.ToString().Trim()==FieldName
							&& n.Attributes.GetNamedItem("value").Value.ToString().Trim()==FieldValue))
						{
							if (!isValueAlone)
							{
								// RemoveAll clears the element's attributes and children before it
								// is detached from appSettings.
								n.RemoveAll();
								doc["configuration"]["appSettings"].RemoveChild(n);
							}
							else
							{
								n.Attributes.GetNamedItem("value").Value = "";   
							}
						}
					}
					else
					{
						if(n.Attributes.GetNamedItem("key").Value.ToString().Trim()==FieldName)
						{
							if (!isValueAlone)
							{
								n.RemoveAll();
								doc["configuration"]["appSettings"].RemoveChild(n);
							}
							else
							{
								n.Attributes.GetNamedItem("value").Value = "";   
							}
						}
					}
				}
			}
			// The file is rewritten even when no entry matched.
			doc.Save(xDoc.FullName);

		}
      
	}
}
