using System.Diagnostics;
using System.ServiceModel;
using System.Threading.Tasks;

namespace framework_business.send_easy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    public class SMS_V2SoapClient : System.ServiceModel.ClientBase<SMS_V2Soap>, SMS_V2Soap
    {
    
        public SMS_V2SoapClient()
        {
        }
    
        public SMS_V2SoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
    
        public SMS_V2SoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
    
        public SMS_V2SoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
    
        public SMS_V2SoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        helloWorldResponse SMS_V2Soap.helloWorld(helloWorldRequest request)
        {
            return base.Channel.helloWorld(request);
        }

        public string helloWorld()
        {
            helloWorldRequest inValue = new helloWorldRequest();
            inValue.Body = new helloWorldRequestBody();
            helloWorldResponse retVal = ((SMS_V2Soap)(this)).helloWorld(inValue);
            return retVal.Body.helloWorldResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<helloWorldResponse> SMS_V2Soap.helloWorldAsync(helloWorldRequest request)
        {
            return base.Channel.helloWorldAsync(request);
        }

        public System.Threading.Tasks.Task<helloWorldResponse> helloWorldAsync()
        {
            helloWorldRequest inValue = new helloWorldRequest();
            inValue.Body = new helloWorldRequestBody();
            return ((SMS_V2Soap)(this)).helloWorldAsync(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendSMSResponse SMS_V2Soap.SendSMS(SendSMSRequest request)
        {
            return base.Channel.SendSMS(request);
        }
        
        public long SendSMS(string uID, string pwd, string destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3)
        {
            SendSMSRequest inValue = new SendSMSRequest();
            inValue.Body = new SendSMSRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.destination = destination;
            inValue.Body.message = message;
            inValue.Body.source = source;
            inValue.Body.deliveryDate = deliveryDate;
            inValue.Body.mask = mask;
            inValue.Body.trackingCode1 = trackingCode1;
            inValue.Body.trackingCode2 = trackingCode2;
            inValue.Body.trackingCode3 = trackingCode3;
            SendSMSResponse retVal = ((SMS_V2Soap)(this)).SendSMS(inValue);
            return retVal.Body.SendSMSResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendSMSResponse> SMS_V2Soap.SendSMSAsync(SendSMSRequest request)
        {
            return base.Channel.SendSMSAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendSMSResponse> SendSMSAsync(string uID, string pwd, string destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3)
        {
            SendSMSRequest inValue = new SendSMSRequest();
            inValue.Body = new SendSMSRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.destination = destination;
            inValue.Body.message = message;
            inValue.Body.source = source;
            inValue.Body.deliveryDate = deliveryDate;
            inValue.Body.mask = mask;
            inValue.Body.trackingCode1 = trackingCode1;
            inValue.Body.trackingCode2 = trackingCode2;
            inValue.Body.trackingCode3 = trackingCode3;
            return ((SMS_V2Soap)(this)).SendSMSAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendSMSMultiResponse SMS_V2Soap.SendSMSMulti(SendSMSMultiRequest request)
        {
            return base.Channel.SendSMSMulti(request);
        }
        
        public int SendSMSMulti(string uID, string pwd, ArrayOfString destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3)
        {
            SendSMSMultiRequest inValue = new SendSMSMultiRequest();
            inValue.Body = new SendSMSMultiRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.destination = destination;
            inValue.Body.message = message;
            inValue.Body.source = source;
            inValue.Body.deliveryDate = deliveryDate;
            inValue.Body.mask = mask;
            inValue.Body.trackingCode1 = trackingCode1;
            inValue.Body.trackingCode2 = trackingCode2;
            inValue.Body.trackingCode3 = trackingCode3;
            SendSMSMultiResponse retVal = ((SMS_V2Soap)(this)).SendSMSMulti(inValue);
            return retVal.Body.SendSMSMultiResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendSMSMultiResponse> SMS_V2Soap.SendSMSMultiAsync(SendSMSMultiRequest request)
        {
            return base.Channel.SendSMSMultiAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendSMSMultiResponse> SendSMSMultiAsync(string uID, string pwd, ArrayOfString destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3)
        {
            SendSMSMultiRequest inValue = new SendSMSMultiRequest();
            inValue.Body = new SendSMSMultiRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.destination = destination;
            inValue.Body.message = message;
            inValue.Body.source = source;
            inValue.Body.deliveryDate = deliveryDate;
            inValue.Body.mask = mask;
            inValue.Body.trackingCode1 = trackingCode1;
            inValue.Body.trackingCode2 = trackingCode2;
            inValue.Body.trackingCode3 = trackingCode3;
            return ((SMS_V2Soap)(this)).SendSMSMultiAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        QuerySMSResponse SMS_V2Soap.QuerySMS(QuerySMSRequest request)
        {
            return base.Channel.QuerySMS(request);
        }
        
        public string QuerySMS(string uID, string pwd, long smpID)
        {
            QuerySMSRequest inValue = new QuerySMSRequest();
            inValue.Body = new QuerySMSRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.smpID = smpID;
            QuerySMSResponse retVal = ((SMS_V2Soap)(this)).QuerySMS(inValue);
            return retVal.Body.QuerySMSResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<QuerySMSResponse> SMS_V2Soap.QuerySMSAsync(QuerySMSRequest request)
        {
            return base.Channel.QuerySMSAsync(request);
        }
        
        public System.Threading.Tasks.Task<QuerySMSResponse> QuerySMSAsync(string uID, string pwd, long smpID)
        {
            QuerySMSRequest inValue = new QuerySMSRequest();
            inValue.Body = new QuerySMSRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.smpID = smpID;
            return ((SMS_V2Soap)(this)).QuerySMSAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        QuerySMSMultiResponse SMS_V2Soap.QuerySMSMulti(QuerySMSMultiRequest request)
        {
            return base.Channel.QuerySMSMulti(request);
        }
        
        public ArrayOfString QuerySMSMulti(string uID, string pwd, ArrayOfLong smpIDs)
        {
            QuerySMSMultiRequest inValue = new QuerySMSMultiRequest();
            inValue.Body = new QuerySMSMultiRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.smpIDs = smpIDs;
            QuerySMSMultiResponse retVal = ((SMS_V2Soap)(this)).QuerySMSMulti(inValue);
            return retVal.Body.QuerySMSMultiResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<QuerySMSMultiResponse> SMS_V2Soap.QuerySMSMultiAsync(QuerySMSMultiRequest request)
        {
            return base.Channel.QuerySMSMultiAsync(request);
        }
        
        public System.Threading.Tasks.Task<QuerySMSMultiResponse> QuerySMSMultiAsync(string uID, string pwd, ArrayOfLong smpIDs)
        {
            QuerySMSMultiRequest inValue = new QuerySMSMultiRequest();
            inValue.Body = new QuerySMSMultiRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.smpIDs = smpIDs;
            return ((SMS_V2Soap)(this)).QuerySMSMultiAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SMPPStatusResponse SMS_V2Soap.SMPPStatus(SMPPStatusRequest request)
        {
            return base.Channel.SMPPStatus(request);
        }
        
        public ArrayOfString SMPPStatus(string uID, string pwd)
        {
            SMPPStatusRequest inValue = new SMPPStatusRequest();
            inValue.Body = new SMPPStatusRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            SMPPStatusResponse retVal = ((SMS_V2Soap)(this)).SMPPStatus(inValue);
            return retVal.Body.SMPPStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SMPPStatusResponse> SMS_V2Soap.SMPPStatusAsync(SMPPStatusRequest request)
        {
            return base.Channel.SMPPStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<SMPPStatusResponse> SMPPStatusAsync(string uID, string pwd)
        {
            SMPPStatusRequest inValue = new SMPPStatusRequest();
            inValue.Body = new SMPPStatusRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            return ((SMS_V2Soap)(this)).SMPPStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        QueryCreditBalanceResponse SMS_V2Soap.QueryCreditBalance(QueryCreditBalanceRequest request)
        {
            return base.Channel.QueryCreditBalance(request);
        }
        
        public double QueryCreditBalance(string uID, string pwd)
        {
            QueryCreditBalanceRequest inValue = new QueryCreditBalanceRequest();
            inValue.Body = new QueryCreditBalanceRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            QueryCreditBalanceResponse retVal = ((SMS_V2Soap)(this)).QueryCreditBalance(inValue);
            return retVal.Body.QueryCreditBalanceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<QueryCreditBalanceResponse> SMS_V2Soap.QueryCreditBalanceAsync(QueryCreditBalanceRequest request)
        {
            return base.Channel.QueryCreditBalanceAsync(request);
        }
        
        public System.Threading.Tasks.Task<QueryCreditBalanceResponse> QueryCreditBalanceAsync(string uID, string pwd)
        {
            QueryCreditBalanceRequest inValue = new QueryCreditBalanceRequest();
            inValue.Body = new QueryCreditBalanceRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            return ((SMS_V2Soap)(this)).QueryCreditBalanceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        QueryRateResponse SMS_V2Soap.QueryRate(QueryRateRequest request)
        {
            return base.Channel.QueryRate(request);
        }
        
        public double QueryRate(string uID, string pwd, int countryid)
        {
            QueryRateRequest inValue = new QueryRateRequest();
            inValue.Body = new QueryRateRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.countryid = countryid;
            QueryRateResponse retVal = ((SMS_V2Soap)(this)).QueryRate(inValue);
            return retVal.Body.QueryRateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<QueryRateResponse> SMS_V2Soap.QueryRateAsync(QueryRateRequest request)
        {
            return base.Channel.QueryRateAsync(request);
        }
        
        public System.Threading.Tasks.Task<QueryRateResponse> QueryRateAsync(string uID, string pwd, int countryid)
        {
            QueryRateRequest inValue = new QueryRateRequest();
            inValue.Body = new QueryRateRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.countryid = countryid;
            return ((SMS_V2Soap)(this)).QueryRateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendBulkSMSFileResponse SMS_V2Soap.SendBulkSMSFile(SendBulkSMSFileRequest request)
        {
            return base.Channel.SendBulkSMSFile(request);
        }
        
        public int SendBulkSMSFile(string uID, string pwd, byte[] fileData)
        {
            SendBulkSMSFileRequest inValue = new SendBulkSMSFileRequest();
            inValue.Body = new SendBulkSMSFileRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.fileData = fileData;
            SendBulkSMSFileResponse retVal = ((SMS_V2Soap)(this)).SendBulkSMSFile(inValue);
            return retVal.Body.SendBulkSMSFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendBulkSMSFileResponse> SMS_V2Soap.SendBulkSMSFileAsync(SendBulkSMSFileRequest request)
        {
            return base.Channel.SendBulkSMSFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendBulkSMSFileResponse> SendBulkSMSFileAsync(string uID, string pwd, byte[] fileData)
        {
            SendBulkSMSFileRequest inValue = new SendBulkSMSFileRequest();
            inValue.Body = new SendBulkSMSFileRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.fileData = fileData;
            return ((SMS_V2Soap)(this)).SendBulkSMSFileAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SendBulkGZipSMSFileResponse SMS_V2Soap.SendBulkGZipSMSFile(SendBulkGZipSMSFileRequest request)
        {
            return base.Channel.SendBulkGZipSMSFile(request);
        }
        
        public int SendBulkGZipSMSFile(string uID, string pwd, byte[] fileData, long uncompressedByteCount)
        {
            SendBulkGZipSMSFileRequest inValue = new SendBulkGZipSMSFileRequest();
            inValue.Body = new SendBulkGZipSMSFileRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.fileData = fileData;
            inValue.Body.uncompressedByteCount = uncompressedByteCount;
            SendBulkGZipSMSFileResponse retVal = ((SMS_V2Soap)(this)).SendBulkGZipSMSFile(inValue);
            return retVal.Body.SendBulkGZipSMSFileResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SendBulkGZipSMSFileResponse> SMS_V2Soap.SendBulkGZipSMSFileAsync(SendBulkGZipSMSFileRequest request)
        {
            return base.Channel.SendBulkGZipSMSFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<SendBulkGZipSMSFileResponse> SendBulkGZipSMSFileAsync(string uID, string pwd, byte[] fileData, long uncompressedByteCount)
        {
            SendBulkGZipSMSFileRequest inValue = new SendBulkGZipSMSFileRequest();
            inValue.Body = new SendBulkGZipSMSFileRequestBody();
            inValue.Body.uID = uID;
            inValue.Body.pwd = pwd;
            inValue.Body.fileData = fileData;
            inValue.Body.uncompressedByteCount = uncompressedByteCount;
            return ((SMS_V2Soap)(this)).SendBulkGZipSMSFileAsync(inValue);
        }
    }
}
