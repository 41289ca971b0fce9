/*
 * Client for a SOAP service that handles accounts and numbers for incoming messages. It reads a
 * user's account as a string or a DataSet and lists accounts by billing class. It searches
 * available numbers and keywords, and it assigns a number or places a request with payment details
 * in PaymentInfo. Several operations come as a base form, a WithVer form that appends etxt_version
 * and a WithVerCCV form that appends etxt_version and then ccv, so shared arguments keep their
 * positions. Each operation has a blocking Invoke call and a Begin/End pair. GetAvailableMONumbers
 * alone returns out parameters, taken from later result slots.
 */
namespace Melbevik.SmsPress.wks20 {
    /// <summary>
    /// These attributes bind the class to the MOServiceSoap binding, make the debugger step over it
    /// and make the IDE open it as code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MOServiceSoap", Namespace="http://dmp.melbevik.com/webservices/")]
    public class MOService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public MOService() {
            // The default endpoint is local; assign Url after construction to point every later
            // call at another host.
            this.Url = "http://localhost/services/moservice.asmx";
        }
        
        /// <summary>
        /// Returns the account information as a single string, so any structure in it is left to
        /// the caller to parse.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetUserMOAccountInfo", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetUserMOAccountInfo(string username, string password) {
            // Sends only the credentials; the user is identified by them alone.
            object[] results = this.Invoke("GetUserMOAccountInfo", new object[] {
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUserMOAccountInfo(string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserMOAccountInfo", new object[] {
                        username,
                        password}, callback, asyncState);
        }
        
        public string EndGetUserMOAccountInfo(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// billing_class is passed through as a string, with no check in this client, and the reply
        /// is a bare DataSet.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetMOAccountList", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMOAccountList(string username, string password, string billing_class) {
            object[] results = this.Invoke("GetMOAccountList", new object[] {
                        username,
                        password,
                        billing_class});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMOAccountList(string username, string password, string billing_class, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMOAccountList", new object[] {
                        username,
                        password,
                        billing_class}, callback, asyncState);
        }
        
        public System.Data.DataSet EndGetMOAccountList(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Same request as GetMOAccountList with etxt_version added as the fourth element. The
        /// service tells the two apart by SOAPAction and element name, so they are separate
        /// operations rather than one with an optional argument.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetMOAccountListWithVer", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetMOAccountListWithVer(string username, string password, string billing_class, string etxt_version) {
            // The array must follow the parameter order, with etxt_version last.
            object[] results = this.Invoke("GetMOAccountListWithVer", new object[] {
                        username,
                        password,
                        billing_class,
                        etxt_version});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetMOAccountListWithVer(string username, string password, string billing_class, string etxt_version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMOAccountListWithVer", new object[] {
                        username,
                        password,
                        billing_class,
                        etxt_version}, callback, asyncState);
        }
        
        public System.Data.DataSet EndGetMOAccountListWithVer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// Here the credentials come last, after BillingProductId, usagetype and keyword.
        /// DSMONumbers and DSKeywords are out parameters, so they are not sent and arrive as extra
        /// elements of the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetAvailableMONumbers", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetAvailableMONumbers(int BillingProductId, string usagetype, string keyword, string username, string password, out System.Data.DataSet DSMONumbers, out System.Data.DataSet DSKeywords) {
            // Only the five inputs go into the request; out parameters never appear in the
            // argument array.
            object[] results = this.Invoke("GetAvailableMONumbers", new object[] {
                        BillingProductId,
                        usagetype,
                        keyword,
                        username,
                        password});
            // Invoke lays out results as the return value first, then the out parameters in
            // declaration order. For a reply holding a status string S, a numbers set N and a
            // keywords set K, results is [S, N, K], so slot 1 goes to DSMONumbers and slot 2 to
            // DSKeywords.
            DSMONumbers = ((System.Data.DataSet)(results[1]));
            DSKeywords = ((System.Data.DataSet)(results[2]));
            // The return string is assigned last but sits in slot 0. Swapping the two out
            // parameters in the signature would change which slot each one receives, while these
            // hard-coded indexes would not follow.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// The async start takes only the five inputs; the two DataSets are handed back by
        /// EndGetAvailableMONumbers instead.
        /// </summary>
        public System.IAsyncResult BeginGetAvailableMONumbers(int BillingProductId, string usagetype, string keyword, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAvailableMONumbers", new object[] {
                        BillingProductId,
                        usagetype,
                        keyword,
                        username,
                        password}, callback, asyncState);
        }
        
        public string EndGetAvailableMONumbers(System.IAsyncResult asyncResult, out System.Data.DataSet DSMONumbers, out System.Data.DataSet DSKeywords) {
            // EndInvoke waits for the reply and rethrows any fault, and the results follow the
            // same slot layout as the blocking call.
            object[] results = this.EndInvoke(asyncResult);
            DSMONumbers = ((System.Data.DataSet)(results[1]));
            DSKeywords = ((System.Data.DataSet)(results[2]));
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes the account id, keyword, usage and billing product id, then payinfo, then the
        /// credentials. payinfo is serialized as a nested element with one child per public field
        /// of PaymentInfo.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/AssignMONumber", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssignMONumber(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password) {
            // All seven values are packed in declaration order; a mismatch between this array and
            // the parameter list would send values under the wrong element names.
            object[] results = this.Invoke("AssignMONumber", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password});
            // The reply is a string that this code returns without reading.
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAssignMONumber(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password, System.AsyncCallback callback, object asyncState) {
            // Sends the same seven arguments without blocking; the string reply is read through
            // EndAssignMONumber.
            return this.BeginInvoke("AssignMONumber", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password}, callback, asyncState);
        }
        
        public string EndAssignMONumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same seven arguments as AssignMONumber with etxt_version appended, so existing positions
        /// are unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/AssignMONumberWithVer", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssignMONumberWithVer(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password, string etxt_version) {
            object[] results = this.Invoke("AssignMONumberWithVer", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password,
                        etxt_version});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAssignMONumberWithVer(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password, string etxt_version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssignMONumberWithVer", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password,
                        etxt_version}, callback, asyncState);
        }
        
        public string EndAssignMONumberWithVer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Adds ccv after etxt_version; across all three assign variants, the first seven arguments
        /// keep the same order.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/AssignMONumberWithVerCCV", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string AssignMONumberWithVerCCV(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password, string etxt_version, string ccv) {
            // The nine values must stay in the same order as the parameters, ending with
            // etxt_version and then ccv.
            object[] results = this.Invoke("AssignMONumberWithVerCCV", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password,
                        etxt_version,
                        ccv});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginAssignMONumberWithVerCCV(int mo_account_id, string keyword, string usage, int billing_prod_id, PaymentInfo payinfo, string username, string password, string etxt_version, string ccv, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("AssignMONumberWithVerCCV", new object[] {
                        mo_account_id,
                        keyword,
                        usage,
                        billing_prod_id,
                        payinfo,
                        username,
                        password,
                        etxt_version,
                        ccv}, callback, asyncState);
        }
        
        public string EndAssignMONumberWithVerCCV(System.IAsyncResult asyncResult) {
            // EndInvoke rethrows any fault from the call before slot 0 is read.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Takes a product id, an email, a phone, an instruction, payinfo and the credentials. The
        /// reply is returned as a string that this code does not inspect.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/PlaceMORequest", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PlaceMORequest(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password) {
            // Seven values in declaration order, with payinfo in the fifth position as a nested
            // element.
            object[] results = this.Invoke("PlaceMORequest", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginPlaceMORequest(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PlaceMORequest", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password}, callback, asyncState);
        }
        
        public string EndPlaceMORequest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Same arguments as PlaceMORequest with etxt_version appended at the end.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/PlaceMORequestWithVer", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PlaceMORequestWithVer(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password, string etxt_version) {
            object[] results = this.Invoke("PlaceMORequestWithVer", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password,
                        etxt_version});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginPlaceMORequestWithVer(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password, string etxt_version, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PlaceMORequestWithVer", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password,
                        etxt_version}, callback, asyncState);
        }
        
        public string EndPlaceMORequestWithVer(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Adds ccv after etxt_version, following the same pattern as the assign variants.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/PlaceMORequestWithVerCCV", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string PlaceMORequestWithVerCCV(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password, string etxt_version, string ccv) {
            // Nine values in parameter order; ccv is the last child element of the request.
            object[] results = this.Invoke("PlaceMORequestWithVerCCV", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password,
                        etxt_version,
                        ccv});
            return ((string)(results[0]));
        }
        
        public System.IAsyncResult BeginPlaceMORequestWithVerCCV(int prodid, string email, string phone, string instruction, PaymentInfo payinfo, string username, string password, string etxt_version, string ccv, System.AsyncCallback callback, object asyncState) {
            // Starts the nine-argument request without blocking; its string reply is read through
            // EndPlaceMORequestWithVerCCV.
            return this.BeginInvoke("PlaceMORequestWithVerCCV", new object[] {
                        prodid,
                        email,
                        phone,
                        instruction,
                        payinfo,
                        username,
                        password,
                        etxt_version,
                        ccv}, callback, asyncState);
        }
        
        public string EndPlaceMORequestWithVerCCV(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Returns the account data as a DataSet, unlike GetUserMOAccountInfo, which returns a
        /// string for the same two credentials.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://dmp.melbevik.com/webservices/GetUserMOAccountDS", RequestNamespace="http://dmp.melbevik.com/webservices/", ResponseNamespace="http://dmp.melbevik.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetUserMOAccountDS(string username, string password) {
            // Only the credentials are sent, so the reply depends on the user they identify.
            object[] results = this.Invoke("GetUserMOAccountDS", new object[] {
                        username,
                        password});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetUserMOAccountDS(string username, string password, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetUserMOAccountDS", new object[] {
                        username,
                        password}, callback, asyncState);
        }
        
        public System.Data.DataSet EndGetUserMOAccountDS(System.IAsyncResult asyncResult) {
            // EndInvoke waits for the reply and rethrows any fault; slot 0 is then cast to
            // DataSet.
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
    }
    
    /// <summary>
    /// Serialized as a nested element inside the assign and place requests. Each public field
    /// becomes a child element named after it, so the field names must match the service's schema.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dmp.melbevik.com/webservices/")]
    public class PaymentInfo {
        
        public TestStatusType paytype;
        
        /// <summary>
        /// The card and date fields are plain strings, so this client checks no format; FromDate,
        /// ToDate and IssueNumber are sent exactly as set.
        /// </summary>
        public string CardNumber;
        
        public string PaymentStatus;
        
        public string CardHolder;
        
        public string FromDate;
        
        public string ToDate;
        
        public string IssueNumber;
        
        /// <summary>
        /// XmlSerializer writes a decimal in the invariant XML number format, so the client's
        /// culture does not change how Amount is sent.
        /// </summary>
        public decimal Amount;
    }
}
