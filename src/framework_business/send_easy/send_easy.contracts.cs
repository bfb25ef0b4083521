// Message contracts and data types of the SMS gateway proxy (SOAP 1.1, namespace http://sms.netgen.co.za/),
// in the form svcutil emits beside SMS_V2SoapClient: one *Request/*Response message contract per operation
// (IsWrapped=false, the body element named after the operation) and the *RequestBody/*ResponseBody data
// contracts they carry. SendSMSRequestBody and SendSMSMultiRequestBody live in send_easy.cs.
#pragma warning disable 1591

namespace framework_business.send_easy {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfString", Namespace="http://sms.netgen.co.za/", ItemName="string")]
    [System.SerializableAttribute()]
    public class ArrayOfString : System.Collections.Generic.List<string> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfLong", Namespace="http://sms.netgen.co.za/", ItemName="long")]
    [System.SerializableAttribute()]
    public class ArrayOfLong : System.Collections.Generic.List<long> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class helloWorldRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="helloWorld", Namespace="http://sms.netgen.co.za/", Order=0)]
        public helloWorldRequestBody Body;
        
        public helloWorldRequest() {
        }
        
        public helloWorldRequest(helloWorldRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class helloWorldRequestBody : object {
        
        public helloWorldRequestBody() {
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class helloWorldResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="helloWorldResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public helloWorldResponseBody Body;
        
        public helloWorldResponse() {
        }
        
        public helloWorldResponse(helloWorldResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class helloWorldResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string helloWorldResult;
        
        public helloWorldResponseBody() {
        }
        
        public helloWorldResponseBody(string helloWorldResult) {
            this.helloWorldResult = helloWorldResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSMSRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSMS", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendSMSRequestBody Body;
        
        public SendSMSRequest() {
        }
        
        public SendSMSRequest(SendSMSRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSMSResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSMSResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendSMSResponseBody Body;
        
        public SendSMSResponse() {
        }
        
        public SendSMSResponse(SendSMSResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendSMSResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public long SendSMSResult;
        
        public SendSMSResponseBody() {
        }
        
        public SendSMSResponseBody(long SendSMSResult) {
            this.SendSMSResult = SendSMSResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSMSMultiRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSMSMulti", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendSMSMultiRequestBody Body;
        
        public SendSMSMultiRequest() {
        }
        
        public SendSMSMultiRequest(SendSMSMultiRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendSMSMultiResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendSMSMultiResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendSMSMultiResponseBody Body;
        
        public SendSMSMultiResponse() {
        }
        
        public SendSMSMultiResponse(SendSMSMultiResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendSMSMultiResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int SendSMSMultiResult;
        
        public SendSMSMultiResponseBody() {
        }
        
        public SendSMSMultiResponseBody(int SendSMSMultiResult) {
            this.SendSMSMultiResult = SendSMSMultiResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QuerySMSRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QuerySMS", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QuerySMSRequestBody Body;
        
        public QuerySMSRequest() {
        }
        
        public QuerySMSRequest(QuerySMSRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QuerySMSRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public long smpID;
        
        public QuerySMSRequestBody() {
        }
        
        public QuerySMSRequestBody(string uID, string pwd, long smpID) {
            this.uID = uID;
            this.pwd = pwd;
            this.smpID = smpID;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QuerySMSResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QuerySMSResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QuerySMSResponseBody Body;
        
        public QuerySMSResponse() {
        }
        
        public QuerySMSResponse(QuerySMSResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QuerySMSResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string QuerySMSResult;
        
        public QuerySMSResponseBody() {
        }
        
        public QuerySMSResponseBody(string QuerySMSResult) {
            this.QuerySMSResult = QuerySMSResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QuerySMSMultiRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QuerySMSMulti", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QuerySMSMultiRequestBody Body;
        
        public QuerySMSMultiRequest() {
        }
        
        public QuerySMSMultiRequest(QuerySMSMultiRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QuerySMSMultiRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ArrayOfLong smpIDs;
        
        public QuerySMSMultiRequestBody() {
        }
        
        public QuerySMSMultiRequestBody(string uID, string pwd, ArrayOfLong smpIDs) {
            this.uID = uID;
            this.pwd = pwd;
            this.smpIDs = smpIDs;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QuerySMSMultiResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QuerySMSMultiResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QuerySMSMultiResponseBody Body;
        
        public QuerySMSMultiResponse() {
        }
        
        public QuerySMSMultiResponse(QuerySMSMultiResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QuerySMSMultiResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfString QuerySMSMultiResult;
        
        public QuerySMSMultiResponseBody() {
        }
        
        public QuerySMSMultiResponseBody(ArrayOfString QuerySMSMultiResult) {
            this.QuerySMSMultiResult = QuerySMSMultiResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SMPPStatusRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SMPPStatus", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SMPPStatusRequestBody Body;
        
        public SMPPStatusRequest() {
        }
        
        public SMPPStatusRequest(SMPPStatusRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SMPPStatusRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        public SMPPStatusRequestBody() {
        }
        
        public SMPPStatusRequestBody(string uID, string pwd) {
            this.uID = uID;
            this.pwd = pwd;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SMPPStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SMPPStatusResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SMPPStatusResponseBody Body;
        
        public SMPPStatusResponse() {
        }
        
        public SMPPStatusResponse(SMPPStatusResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SMPPStatusResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ArrayOfString SMPPStatusResult;
        
        public SMPPStatusResponseBody() {
        }
        
        public SMPPStatusResponseBody(ArrayOfString SMPPStatusResult) {
            this.SMPPStatusResult = SMPPStatusResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryCreditBalanceRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryCreditBalance", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QueryCreditBalanceRequestBody Body;
        
        public QueryCreditBalanceRequest() {
        }
        
        public QueryCreditBalanceRequest(QueryCreditBalanceRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QueryCreditBalanceRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        public QueryCreditBalanceRequestBody() {
        }
        
        public QueryCreditBalanceRequestBody(string uID, string pwd) {
            this.uID = uID;
            this.pwd = pwd;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryCreditBalanceResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryCreditBalanceResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QueryCreditBalanceResponseBody Body;
        
        public QueryCreditBalanceResponse() {
        }
        
        public QueryCreditBalanceResponse(QueryCreditBalanceResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QueryCreditBalanceResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public double QueryCreditBalanceResult;
        
        public QueryCreditBalanceResponseBody() {
        }
        
        public QueryCreditBalanceResponseBody(double QueryCreditBalanceResult) {
            this.QueryCreditBalanceResult = QueryCreditBalanceResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryRateRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryRate", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QueryRateRequestBody Body;
        
        public QueryRateRequest() {
        }
        
        public QueryRateRequest(QueryRateRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QueryRateRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int countryid;
        
        public QueryRateRequestBody() {
        }
        
        public QueryRateRequestBody(string uID, string pwd, int countryid) {
            this.uID = uID;
            this.pwd = pwd;
            this.countryid = countryid;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class QueryRateResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="QueryRateResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public QueryRateResponseBody Body;
        
        public QueryRateResponse() {
        }
        
        public QueryRateResponse(QueryRateResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class QueryRateResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public double QueryRateResult;
        
        public QueryRateResponseBody() {
        }
        
        public QueryRateResponseBody(double QueryRateResult) {
            this.QueryRateResult = QueryRateResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendBulkSMSFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendBulkSMSFile", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendBulkSMSFileRequestBody Body;
        
        public SendBulkSMSFileRequest() {
        }
        
        public SendBulkSMSFileRequest(SendBulkSMSFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendBulkSMSFileRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] fileData;
        
        public SendBulkSMSFileRequestBody() {
        }
        
        public SendBulkSMSFileRequestBody(string uID, string pwd, byte[] fileData) {
            this.uID = uID;
            this.pwd = pwd;
            this.fileData = fileData;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendBulkSMSFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendBulkSMSFileResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendBulkSMSFileResponseBody Body;
        
        public SendBulkSMSFileResponse() {
        }
        
        public SendBulkSMSFileResponse(SendBulkSMSFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendBulkSMSFileResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int SendBulkSMSFileResult;
        
        public SendBulkSMSFileResponseBody() {
        }
        
        public SendBulkSMSFileResponseBody(int SendBulkSMSFileResult) {
            this.SendBulkSMSFileResult = SendBulkSMSFileResult;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendBulkGZipSMSFileRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendBulkGZipSMSFile", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendBulkGZipSMSFileRequestBody Body;
        
        public SendBulkGZipSMSFileRequest() {
        }
        
        public SendBulkGZipSMSFileRequest(SendBulkGZipSMSFileRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendBulkGZipSMSFileRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public byte[] fileData;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public long uncompressedByteCount;
        
        public SendBulkGZipSMSFileRequestBody() {
        }
        
        public SendBulkGZipSMSFileRequestBody(string uID, string pwd, byte[] fileData, long uncompressedByteCount) {
            this.uID = uID;
            this.pwd = pwd;
            this.fileData = fileData;
            this.uncompressedByteCount = uncompressedByteCount;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SendBulkGZipSMSFileResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SendBulkGZipSMSFileResponse", Namespace="http://sms.netgen.co.za/", Order=0)]
        public SendBulkGZipSMSFileResponseBody Body;
        
        public SendBulkGZipSMSFileResponse() {
        }
        
        public SendBulkGZipSMSFileResponse(SendBulkGZipSMSFileResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendBulkGZipSMSFileResponseBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int SendBulkGZipSMSFileResult;
        
        public SendBulkGZipSMSFileResponseBody() {
        }
        
        public SendBulkGZipSMSFileResponseBody(int SendBulkGZipSMSFileResult) {
            this.SendBulkGZipSMSFileResult = SendBulkGZipSMSFileResult;
        }
    }
}

#pragma warning restore 1591
