/*
 * A SOAP client proxy for a remote data-synchronisation web service. It sends a DataSet together
 * with a username and password to the service's UploadData operation and returns the DataSet the
 * service sends back. The call can be blocking, or split into a Begin/End pair that runs
 * asynchronously and reports back through a callback.
 */
using System;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.Data;

namespace Melbevik.SmsPress.DataSynch {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DoSynchSoap", Namespace="http://services.example/webservices/")]
    public class DoSynch : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DoSynch() {
            // This is only the default endpoint; callers can assign Url before invoking to point
            // the proxy at another server.
            this.Url = "http://localhost/services/DoSynch.asmx";
        }


        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.example/webservices/UploadData", RequestNamespace="http://services.example/webservices/", ResponseNamespace="http://services.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UploadData(System.Data.DataSet DS, string username, string password) {
            // The operation name and the argument order must match the service's wrapped
            // UploadData request, because Invoke serialises the arguments in array order.
            object[] results = this.Invoke("UploadData", new object[] {
                        DS,
                        username,
                        password});
            // The service's return value arrives as the first element of the results array.
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginUploadData(System.Data.DataSet DS, string username, string password, System.AsyncCallback callback, object asyncState) {
            // The returned IAsyncResult must later be passed to EndUploadData to collect the
            // response DataSet.
            return this.BeginInvoke("UploadData", new object[] {
                        DS,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Data.DataSet EndUploadData(System.IAsyncResult asyncResult) {
            // This blocks until the asynchronous call started by BeginUploadData completes.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
