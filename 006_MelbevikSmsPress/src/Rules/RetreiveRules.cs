/*
 * Fetches a set of rules from a SOAP service as a bare DataSet, given a username and password. The
 * blocking call and the Begin/End pair send the same two arguments. The End call must receive the
 * IAsyncResult that Begin returned, and it rethrows any fault from the call. The endpoint is set
 * in the constructor and can be changed through Url before calling.
 */
namespace Melbevik.SmsPress.Rules {
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Web.Services.WebServiceBindingAttribute(Name="RetreiveRulesSoap", Namespace="http://dmp.melbevik.com/webservices/")]
    public class RetreiveRules : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public RetreiveRules() {
            this.Url = "http://localhost/services/RetreiveRules.asmx";
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetRuleDataSet", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetRuleDataSet(string username, string password) {
            // Invoke serializes username then password as child elements of the request and blocks
            // until the reply arrives.
            object[] results = this.Invoke("GetRuleDataSet", new object[] {
                        username,
                        password});
            // The return value arrives untyped in slot 0 and is cast straight to DataSet; no
            // wrapper with a status string is used here.
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetRuleDataSet(string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetRuleDataSet", new object[] {
                        username,
                        password}, callback, asyncState);
        }
        
        public System.Data.DataSet EndGetRuleDataSet(System.IAsyncResult asyncResult) {
            // EndInvoke waits if needed and returns the same slot layout as the blocking call.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
