/*
 * Wraps a SOAP service that hands out two kinds of message batches and lets the caller update
 * status for a range of message ids in each, with a del_msg flag sent along. A caller passes a
 * lastMsgId to a fetch call, gets back a status string and a DataSet wrapped in UserMOMessage or
 * AutoMTMessage, and can then send a start and end id to the matching update call. Every operation
 * has a blocking form built on Invoke and a Begin/End pair built on BeginInvoke and EndInvoke. The
 * End call must receive the IAsyncResult that its Begin returned. All calls read the endpoint from
 * Url.
 */
namespace Melbevik.SmsPress.MessageDispatcher {
    /// <summary>
    /// These attributes make the debugger step over this class, make the IDE open it as code, and
    /// name the SOAP binding whose namespace qualifies every request element.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DispatchReceivedMessagesSoap", Namespace="http://dmp.melbevik.com/webservices/")]
    public class DispatchReceivedMessages : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The default endpoint is local; assign Url after construction to reach another host,
        /// since each call reads Url when it sends.
        /// </summary>
        public DispatchReceivedMessages() {
            this.Url = "http://localhost/services/DispatchReceivedMessages.asmx";
        }
        
        /// <summary>
        /// Document/literal wrapped style makes the body one element named after the operation,
        /// with one child per parameter named after that parameter. Renaming a parameter therefore
        /// changes the wire format. The first string is sent as the SOAPAction header.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetMOMessages", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UserMOMessage GetMOMessages(string username, string password, int lastMsgId, bool ForAllUsers, string productkey) {
            // Invoke finds this method's metadata by the name string, serializes the array in
            // parameter order, sends the request and blocks until the reply. A server fault is
            // thrown as a SoapException and a transport failure as a WebException.
            object[] results = this.Invoke("GetMOMessages", new object[] {
                        username,
                        password,
                        lastMsgId,
                        ForAllUsers,
                        productkey});
            // Slot 0 of the results holds the deserialized return value; this operation has no out
            // parameters, so no other slot is read.
            return ((UserMOMessage)(results[0]));
        }
        
        /// <summary>
        /// Sends the same five arguments without blocking; callback runs when the reply arrives,
        /// and asyncState comes back through the returned IAsyncResult.
        /// </summary>
        public System.IAsyncResult BeginGetMOMessages(string username, string password, int lastMsgId, bool ForAllUsers, string productkey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMOMessages", new object[] {
                        username,
                        password,
                        lastMsgId,
                        ForAllUsers,
                        productkey}, callback, asyncState);
        }
        
        public UserMOMessage EndGetMOMessages(System.IAsyncResult asyncResult) {
            // EndInvoke waits if the call is still running and rethrows any fault from it, so a
            // failed Begin call only surfaces here.
            object[] results = this.EndInvoke(asyncResult);
            return ((UserMOMessage)(results[0]));
        }
        
        /// <summary>
        /// Takes a start and an end message id plus del_msg and returns nothing; this client makes
        /// no check that the start id is not above the end id.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/UpdateMOMessageStatus", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateMOMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg) {
            // The results are ignored because the operation declares no return value, but a fault
            // still throws from Invoke.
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
        
        public void EndUpdateMOMessageStatus(System.IAsyncResult asyncResult) {
            // Called only to finish the call and raise any fault; there is no value to return.
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// Same argument list and order as GetMOMessages, but the reply is deserialized into
        /// AutoMTMessage instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetAutoMTMessages", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AutoMTMessage GetAutoMTMessages(string username, string password, int lastMsgId, bool ForAllUsers, string productkey) {
            object[] results = this.Invoke("GetAutoMTMessages", new object[] {
                        username,
                        password,
                        lastMsgId,
                        ForAllUsers,
                        productkey});
            return ((AutoMTMessage)(results[0]));
        }
        
        public System.IAsyncResult BeginGetAutoMTMessages(string username, string password, int lastMsgId, bool ForAllUsers, string productkey, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAutoMTMessages", new object[] {
                        username,
                        password,
                        lastMsgId,
                        ForAllUsers,
                        productkey}, callback, asyncState);
        }
        
        public AutoMTMessage EndGetAutoMTMessages(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AutoMTMessage)(results[0]));
        }
        
        /// <summary>
        /// Mirrors UpdateMOMessageStatus for the AutoMT batch, with the same five arguments in the
        /// same order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/UpdateAutoMTMessageStatus", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateAutoMTMessageStatus(string username, string password, int startMsgId, int endMsgId, bool del_msg) {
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
        
        public void EndUpdateAutoMTMessageStatus(System.IAsyncResult asyncResult) {
            // Completes the call and rethrows any fault it raised.
            this.EndInvoke(asyncResult);
        }
    }
    
    /// <summary>
    /// XmlSerializer maps this class to the named schema type; each public field becomes a child
    /// element with the field's name, so the names must match the service's reply.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dmp.melbevik.com/webservices/")]
    public class UserMOMessage {
        
        /// <summary>
        /// Status text sent back with the rows; this code passes it through without reading it.
        /// </summary>
        public string status;
        
        /// <summary>
        /// The DataSet is carried with its own schema, so its tables and columns are whatever the
        /// service sends.
        /// </summary>
        public System.Data.DataSet ds;
    }
    
    /// <summary>
    /// Same shape as UserMOMessage, mapped to its own schema type for the AutoMT fetch.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dmp.melbevik.com/webservices/")]
    public class AutoMTMessage {
        
        public string status;
        
        public System.Data.DataSet ds;
    }
}
