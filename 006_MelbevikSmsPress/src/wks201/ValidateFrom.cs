/*
 * SOAP client that asks a service whether a sender name is acceptable, taking its endpoint from
 * the ValidateFromServicePath setting. The check runs either blocking or as a Begin/End pair.
 */
namespace Melbevik.SmsPress.wks201 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ValidateFromSoap", Namespace="http://smsgateway.example/webservices/")]
    public class ValidateFrom : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public ValidateFrom() {
            this.Url = System.Configuration.ConfigurationSettings.AppSettings["ValidateFromServicePath"];
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/IsValidSenderName", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool IsValidSenderName(string sendername) {
            // Only the name is sent, with no credentials, unlike the other clients here. The first
            // result is unboxed to bool, and a fault throws instead of returning false, so callers
            // must handle exceptions apart from a false answer.
            object[] results = this.Invoke("IsValidSenderName", new object[] {
                        sendername});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginIsValidSenderName(string sendername, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("IsValidSenderName", new object[] {
                        sendername}, callback, asyncState);
        }
        
        /// <summary>
        /// Needs the IAsyncResult from BeginIsValidSenderName; it waits for the reply and rethrows
        /// any failure.
        /// </summary>
        public bool EndIsValidSenderName(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
    }
}
