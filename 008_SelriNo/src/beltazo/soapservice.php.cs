/*
 * SOAP RPC client over HTTP for three operations: sending an SMS, reading the balance and reading
 * the last SMS. Each operation has a blocking method that calls Invoke with the operation name and
 * an ordered argument array, then casts the first result to string. A Begin/End pair runs the same
 * call asynchronously through BeginInvoke and EndInvoke. The constructor picks the endpoint once,
 * and every later call uses it.
 */
using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace SelriNo.beltazo {

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="SelriNo GatewayBinding", Namespace="urn:SelriNo")]
public class SelriNoGateway : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    public SelriNoGateway() {
        // The app setting is keyed by the class's full name; when it is absent the lookup yields
        // null and the built-in address is used.
        string urlSetting = System.Configuration.ConfigurationSettings.AppSettings["SelriNo.beltazo.SelriNoGateway"];
        if ((urlSetting != null)) {
            this.Url = urlSetting;
        }
        else {
            this.Url = "https://sms-gateway.example/soapservice.php";
        }
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SelriNo#SendSMS", RequestNamespace="urn:SelriNo", ResponseNamespace="urn:SelriNo")]
    [return: System.Xml.Serialization.SoapElementAttribute("return")]
    public string SendSMS(string username, string password, string to, string from, string message) {
        // The array order must match the method's parameters, because Invoke maps arguments by
        // position onto the SOAP request parts.
        object[] results = this.Invoke("SendSMS", new object[] {
                    username,
                    password,
                    to,
                    from,
                    message});
        // results[0] holds the response part named "return" by the attribute above.
        return ((string)(results[0]));
    }
    
    /// <summary>
    /// Returns without waiting; pass the returned IAsyncResult to EndSendSMS, for example from the
    /// callback, to get the reply.
    /// </summary>
    public System.IAsyncResult BeginSendSMS(string username, string password, string to, string from, string message, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("SendSMS", new object[] {
                    username,
                    password,
                    to,
                    from,
                    message}, callback, asyncState);
    }
    
    public string EndSendSMS(System.IAsyncResult asyncResult) {
        // EndInvoke waits for the call to finish and rethrows any SOAP fault or transport error
        // raised during it.
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SelriNo#GetBalance", RequestNamespace="urn:SelriNo", ResponseNamespace="urn:SelriNo")]
    [return: System.Xml.Serialization.SoapElementAttribute("return")]
    public string GetBalance(string username, string password) {
        // Same pattern as SendSMS, with only the credentials as arguments.
        object[] results = this.Invoke("GetBalance", new object[] {
                    username,
                    password});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginGetBalance(string username, string password, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetBalance", new object[] {
                    username,
                    password}, callback, asyncState);
    }
    
    public string EndGetBalance(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
    
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SelriNo#GetLastSMS", RequestNamespace="urn:SelriNo", ResponseNamespace="urn:SelriNo")]
    [return: System.Xml.Serialization.SoapElementAttribute("return")]
    public string GetLastSMS(string username, string password) {
        object[] results = this.Invoke("GetLastSMS", new object[] {
                    username,
                    password});
        return ((string)(results[0]));
    }
    
    public System.IAsyncResult BeginGetLastSMS(string username, string password, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetLastSMS", new object[] {
                    username,
                    password}, callback, asyncState);
    }
    
    /// <summary>
    /// Must receive the IAsyncResult from BeginGetLastSMS, not from another operation's Begin call.
    /// </summary>
    public string EndGetLastSMS(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((string)(results[0]));
    }
}

}
