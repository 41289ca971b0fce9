namespace Melbevik.SmsPress.wks20 {
    
    /// <summary>
    /// The type of PaymentInfo.paytype in the MOService web service: whether a payment is a
    /// live one or a test.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dmp.melbevik.com/webservices/")]
    public enum TestStatusType {
        
        Live,
        
        Test,
    }
}
