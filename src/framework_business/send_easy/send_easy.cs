namespace framework_business.send_easy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendSMSRequestBody : object {
    
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string destination;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string message;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string source;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string deliveryDate;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string mask;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string trackingCode1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string trackingCode2;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string trackingCode3;
        
        public SendSMSRequestBody() {
        }
        
        public SendSMSRequestBody(string uID, string pwd, string destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3) {
            this.uID = uID;
            this.pwd = pwd;
            this.destination = destination;
            this.message = message;
            this.source = source;
            this.deliveryDate = deliveryDate;
            this.mask = mask;
            this.trackingCode1 = trackingCode1;
            this.trackingCode2 = trackingCode2;
            this.trackingCode3 = trackingCode3;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://sms.netgen.co.za/")]
    public partial class SendSMSMultiRequestBody : object {
    
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string uID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string pwd;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ArrayOfString destination;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string message;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string source;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string deliveryDate;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string mask;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string trackingCode1;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string trackingCode2;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string trackingCode3;
        
        public SendSMSMultiRequestBody() {
        }
        
        public SendSMSMultiRequestBody(string uID, string pwd, ArrayOfString destination, string message, string source, string deliveryDate, string mask, string trackingCode1, string trackingCode2, string trackingCode3) {
            this.uID = uID;
            this.pwd = pwd;
            this.destination = destination;
            this.message = message;
            this.source = source;
            this.deliveryDate = deliveryDate;
            this.mask = mask;
            this.trackingCode1 = trackingCode1;
            this.trackingCode2 = trackingCode2;
            this.trackingCode3 = trackingCode3;
        }
    }
}
