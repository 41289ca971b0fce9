/*
 * SOAP client for fetching and updating two kinds of stored messages, MO and auto MT, on a service
 * whose endpoint comes from the DownloadMessagePath setting. Each kind has a Get call that takes
 * credentials and a lastMsgId and returns a wrapper of a status string plus a DataSet. Each kind
 * also has an Update call that takes credentials, a start and end id and a delete flag, and
 * returns nothing. Every call is offered blocking or as a Begin/End pair, and both find the same
 * SOAP metadata through the operation name string.
 */
namespace Melbevik.SmsPress.wks202 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DispatchReceivedMessagesSoap", Namespace="http://smsgateway.example/webservices/")]
    public class DispatchReceivedMessages : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public DispatchReceivedMessages() {
            // A missing key leaves Url null; the constructor does not check it.
            this.Url = System.Configuration.ConfigurationSettings.AppSettings["DownloadMessagePath"];
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/GetMOMessages", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserMOMessage GetMOMessages(string username, string password, int lastMsgId) {
            // The array is mapped to request elements by position, so its order must match the
            // parameter list. results[0] is cast to UserMOMessage, whose fields come from the
            // reply's child elements.
            object[] results = this.Invoke("GetMOMessages", new object[] {
                        username,
                        password,
                        lastMsgId});
            return ((UserMOMessage)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMOMessages(string username, string password, int lastMsgId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMOMessages", new object[] {
                        username,
                        password,
                        lastMsgId}, callback, asyncState);
        }
        
        /// <summary>
        /// Must receive the IAsyncResult from BeginGetMOMessages; blocks until the reply arrives
        /// and rethrows any error from the call.
        /// </summary>
        public UserMOMessage EndGetMOMessages(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserMOMessage)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/UpdateMOMessageStatus", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMOMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg) {
            // No result is read because the method is void, yet Invoke still waits for the reply,
            // so a SOAP fault still surfaces here as an exception.
            this.Invoke("UpdateMOMessageStatus", new object[] {
                        username,
                        password,
                        startMsgId,
                        endMsgId,
                        del_msg});
        }
        
        public System.IAsyncResult BeginUpdateMOMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateMOMessageStatus", new object[] {
                        username,
                        password,
                        startMsgId,
                        endMsgId,
                        del_msg}, callback, asyncState);
        }
        
        /// <summary>
        /// Nothing is returned, but EndInvoke must still be called to finish the request and to see
        /// any fault.
        /// </summary>
        public void EndUpdateMOMessageStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/GetAutoMTMessages", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AutoMTMessage GetAutoMTMessages(string username, string password, int lastMsgId) {
            // Same request shape as GetMOMessages; only the operation name string and the reply
            // type differ, so the Invoke string is what routes the call.
            object[] results = this.Invoke("GetAutoMTMessages", new object[] {
                        username,
                        password,
                        lastMsgId});
            return ((AutoMTMessage)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAutoMTMessages(string username, string password, int lastMsgId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAutoMTMessages", new object[] {
                        username,
                        password,
                        lastMsgId}, callback, asyncState);
        }
        
        public AutoMTMessage EndGetAutoMTMessages(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AutoMTMessage)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/UpdateAutoMTMessageStatus", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateAutoMTMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg) {
            // Mirrors UpdateMOMessageStatus for the auto MT operation. startMsgId, endMsgId and
            // del_msg are sent as given, with no check here on how start and end relate.
            this.Invoke("UpdateAutoMTMessageStatus", new object[] {
                        username,
                        password,
                        startMsgId,
                        endMsgId,
                        del_msg});
        }
        
        public System.IAsyncResult BeginUpdateAutoMTMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UpdateAutoMTMessageStatus", new object[] {
                        username,
                        password,
                        startMsgId,
                        endMsgId,
                        del_msg}, callback, asyncState);
        }
        
        /// <summary>
        /// Like the other void End methods, this completes the request and surfaces any fault.
        /// </summary>
        public void EndUpdateAutoMTMessageStatus(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// XmlSerializer fills status and ds from child elements of those names in the service
    /// namespace; a field stays null when its element is absent.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://smsgateway.example/webservices/")]
    public class UserMOMessage {
        
        public string status;
        
        public System.Data.DataSet ds;
    }
    
    /// <summary>
    /// Same shape as UserMOMessage but a distinct type, so a reply of one cannot be cast to the
    /// other even when the XML is identical.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://smsgateway.example/webservices/")]
    public class AutoMTMessage {
        
        public string status;
        
        public System.Data.DataSet ds;
    }
}
