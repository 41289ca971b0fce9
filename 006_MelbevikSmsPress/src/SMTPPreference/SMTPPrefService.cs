/*
 * Reads and writes a user's preferences through a SOAP service, exchanging them as a DataSet.
 * GetPreferences returns a Preference holding the DataSet and a status string. SetPreference sends
 * a DataSet up and gets a Preference of the same shape back. Each call has a blocking form and a
 * Begin/End pair over the same request, and the endpoint comes from Url.
 */
namespace Melbevik.SmsPress.SMTPPreference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SMTPPrefServiceSoap", Namespace="http://dmp.melbevik.com/webservices/")]
    public class SMTPPrefService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SMTPPrefService() {
            // A local default; assign Url after construction to reach another host.
            this.Url = "http://localhost/services/SMTPPrefService.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetPreferences", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Preference GetPreferences(string username, string password) {
            // Sends username and password as the two child elements of the request and blocks for
            // the reply.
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
        
        public Preference EndGetPreferences(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((Preference)(results[0]));
        }
        
        /// <summary>
        /// The ds argument is serialized into the request with its schema, so the caller's table
        /// and column layout is what the service receives.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/SetPreference", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Preference SetPreference(string username, string password, System.Data.DataSet ds) {
            object[] results = this.Invoke("SetPreference", new object[] {
                        username,
                        password,
                        ds});
            // The reply is a new Preference deserialized from the response, not the DataSet that
            // was passed in.
            return ((Preference)(results[0]));
        }
        
        public System.IAsyncResult BeginSetPreference(string username, string password, System.Data.DataSet ds, System.AsyncCallback callback, object asyncState) {
            // Sends the same three arguments without blocking; the Preference is read later
            // through EndSetPreference.
            return this.BeginInvoke("SetPreference", new object[] {
                        username,
                        password,
                        ds}, callback, asyncState);
        }
        
        public Preference EndSetPreference(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the call and rethrows any fault, then slot 0 holds the
            // Preference.
            object[] results = this.EndInvoke(asyncResult);
            return ((Preference)(results[0]));
        }
    }
    
    /// <summary>
    /// XmlSerializer turns each public field into a child element named after it; prefDS carries
    /// the settings rows and status_String the status text.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dmp.melbevik.com/webservices/")]
    public class Preference {
        
        public System.Data.DataSet prefDS;
        
        public string status_String;
    }
}
