#pragma warning disable 1591

namespace framework_business.send_easy {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://sms.netgen.co.za/", ConfigurationName="send_easy.SMS_V2Soap")]
    public interface SMS_V2Soap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/helloWorld", ReplyAction="*")]
        helloWorldResponse helloWorld(helloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/helloWorld", ReplyAction="*")]
        System.Threading.Tasks.Task<helloWorldResponse> helloWorldAsync(helloWorldRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendSMS", ReplyAction="*")]
        SendSMSResponse SendSMS(SendSMSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendSMS", ReplyAction="*")]
        System.Threading.Tasks.Task<SendSMSResponse> SendSMSAsync(SendSMSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendSMSMulti", ReplyAction="*")]
        SendSMSMultiResponse SendSMSMulti(SendSMSMultiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendSMSMulti", ReplyAction="*")]
        System.Threading.Tasks.Task<SendSMSMultiResponse> SendSMSMultiAsync(SendSMSMultiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QuerySMS", ReplyAction="*")]
        QuerySMSResponse QuerySMS(QuerySMSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QuerySMS", ReplyAction="*")]
        System.Threading.Tasks.Task<QuerySMSResponse> QuerySMSAsync(QuerySMSRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QuerySMSMulti", ReplyAction="*")]
        QuerySMSMultiResponse QuerySMSMulti(QuerySMSMultiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QuerySMSMulti", ReplyAction="*")]
        System.Threading.Tasks.Task<QuerySMSMultiResponse> QuerySMSMultiAsync(QuerySMSMultiRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SMPPStatus", ReplyAction="*")]
        SMPPStatusResponse SMPPStatus(SMPPStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SMPPStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<SMPPStatusResponse> SMPPStatusAsync(SMPPStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QueryCreditBalance", ReplyAction="*")]
        QueryCreditBalanceResponse QueryCreditBalance(QueryCreditBalanceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QueryCreditBalance", ReplyAction="*")]
        System.Threading.Tasks.Task<QueryCreditBalanceResponse> QueryCreditBalanceAsync(QueryCreditBalanceRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QueryRate", ReplyAction="*")]
        QueryRateResponse QueryRate(QueryRateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/QueryRate", ReplyAction="*")]
        System.Threading.Tasks.Task<QueryRateResponse> QueryRateAsync(QueryRateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendBulkSMSFile", ReplyAction="*")]
        SendBulkSMSFileResponse SendBulkSMSFile(SendBulkSMSFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendBulkSMSFile", ReplyAction="*")]
        System.Threading.Tasks.Task<SendBulkSMSFileResponse> SendBulkSMSFileAsync(SendBulkSMSFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendBulkGZipSMSFile", ReplyAction="*")]
        SendBulkGZipSMSFileResponse SendBulkGZipSMSFile(SendBulkGZipSMSFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://sms.netgen.co.za/SendBulkGZipSMSFile", ReplyAction="*")]
        System.Threading.Tasks.Task<SendBulkGZipSMSFileResponse> SendBulkGZipSMSFileAsync(SendBulkGZipSMSFileRequest request);
    }
}

#pragma warning restore 1591
