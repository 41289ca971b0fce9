/*
 * SOAP client that sends a DataSet with a user name and password to a synchronization service and
 * gets a DataSet back. The call can block through UploadData or be split over BeginUploadData and
 * EndUploadData. The endpoint comes from the DataSyncServicePath setting when the object is built.
 */
namespace Melbevik.SmsPress.wks152 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Data;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DoSynchSoap", Namespace="http://smsgateway.example/webservices/")]
    public class DoSynch : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public DoSynch() {
            // No ToString is called here, so a missing key leaves Url null rather than failing the
            // constructor.
            this.Url = System.Configuration.ConfigurationSettings.AppSettings["DataSyncServicePath"];
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://smsgateway.example/webservices/UploadData", RequestNamespace="http://smsgateway.example/webservices/", ResponseNamespace="http://smsgateway.example/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet UploadData(System.Data.DataSet DS, string username, string password) {
            // The DataSet comes first and the credentials after, matching the parameter list. The
            // returned DataSet is built anew from the response XML, not the object passed in.
            object[] results = this.Invoke("UploadData", new object[] {
                        DS,
                        username,
                        password});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginUploadData(System.Data.DataSet DS, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("UploadData", new object[] {
                        DS,
                        username,
                        password}, callback, asyncState);
        }
        
        /// <summary>
        /// Pass the IAsyncResult from BeginUploadData; this blocks until the reply arrives and
        /// rethrows any error from the call.
        /// </summary>
        public System.Data.DataSet EndUploadData(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
