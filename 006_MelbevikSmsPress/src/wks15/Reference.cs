/*
 * SOAP client for a preferences service. A caller builds SMTPPrefService, which takes its endpoint
 * from configuration, then reads or stores preferences with a user name and password. Each call
 * can block, or run as a Begin/End pair. Both operations return a Preference whose DataSet and
 * string are filled by XML deserialization of the reply.
 */
namespace Melbevik.SmsPress.wks15 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SMTPPrefServiceSoap", Namespace="http://smsgateway.example/webservices/")]
    public class SMTPPrefService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public SMTPPrefService() {
            // Indexing AppSettings gives null for an absent key, so ToString then throws
            // NullReferenceException and the constructor fails; the other clients here leave Url
            // null instead.
            this.Url = System.Configuration.ConfigurationSettings.AppSettings["SMTPWebServicePath"].ToString();
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/GetPreferences", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Preference GetPreferences(string username, string password) {
            // Invoke uses the string to find this method's SoapDocumentMethod metadata, so it must
            // stay equal to the method name, and the array must follow the parameter order. A SOAP
            // fault surfaces as an exception, and results[0] holds the deserialized return value.
            object[] results = this.Invoke("GetPreferences", new object[] {
                        username,
                        password});
            return ((Preference)(results[0]));
        }
        
        public System.IAsyncResult BeginGetPreferences(string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetPreferences", new object[] {
                        username,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetPreferences; EndInvoke blocks until the reply
        /// arrives and rethrows any failure of the call.
        /// </summary>
        public Preference EndGetPreferences(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Preference)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/SetPreference", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Preference SetPreference(string username, string password, System.Data.DataSet ds) {
            // The DataSet goes into the request through its own XML serialization; the reply is
            // read the same way as in GetPreferences.
            object[] results = this.Invoke("SetPreference", new object[] {
                        username,
                        password,
                        ds});
            return ((Preference)(results[0]));
        }
        
        public System.IAsyncResult BeginSetPreference(string username, string password, System.Data.DataSet ds, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SetPreference", new object[] {
                        username,
                        password,
                        ds}, callback, asyncState);
        }
        
        public Preference EndSetPreference(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Preference)(results[0]));
        }
    }
    
    /// <summary>
    /// XmlSerializer maps the public fields to child elements named prefDS and status_String in the
    /// service namespace, so renaming a field changes the XML it expects.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://smsgateway.example/webservices/")]
    public class Preference {
        
        public System.Data.DataSet prefDS;
        
        public string status_String;
    }
}
