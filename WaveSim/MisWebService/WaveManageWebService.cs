using System.Runtime.Serialization;
using System.ServiceModel;

namespace WaveSim.MisWebService
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveDataResponseBody {

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string SaveDataResult;
        
        public SaveDataResponseBody() {
        }
        
        public SaveDataResponseBody(string SaveDataResult) {
            this.SaveDataResult = SaveDataResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SaveDataRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string PID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string PPW;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string SN;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string Model;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string MAC;

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string OSVersion;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.DateTime StartTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public System.DateTime EndTime;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public long RunTimeMins;
        
        public SaveDataRequestBody() {
        }
        
        public SaveDataRequestBody(string PID, string PPW, string SN, string Model, string MAC, string OSVersion, System.DateTime StartTime, System.DateTime EndTime, long RunTimeMins) {
            this.PID = PID;
            this.PPW = PPW;
            this.SN = SN;
            this.Model = Model;
            this.MAC = MAC;
            this.OSVersion = OSVersion;
            this.StartTime = StartTime;
            this.EndTime = EndTime;
            this.RunTimeMins = RunTimeMins;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveDataRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveData", Namespace="http://tempuri.org/", Order=0)]
        public SaveDataRequestBody Body;

        public SaveDataRequest() {
        }

        public SaveDataRequest(SaveDataRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SaveDataResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SaveDataResponse", Namespace="http://tempuri.org/", Order=0)]
        public SaveDataResponseBody Body;
        
        public SaveDataResponse() {
        }
        
        public SaveDataResponse(SaveDataResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="MisWebService.ScreenSavingSoap")]
    public interface ScreenSavingSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveData", ReplyAction="*")]
        SaveDataResponse SaveData(SaveDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/SaveData", ReplyAction="*")]
        System.Threading.Tasks.Task<SaveDataResponse> SaveDataAsync(SaveDataRequest request);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ScreenSavingSoapChannel : ScreenSavingSoap, System.ServiceModel.IClientChannel
    {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ScreenSavingSoapClient : System.ServiceModel.ClientBase<ScreenSavingSoap>, ScreenSavingSoap {
        public ScreenSavingSoapClient() {
        }
        
        public ScreenSavingSoapClient(string endpointConfigurationName) : base(endpointConfigurationName) {
        }
        
        public ScreenSavingSoapClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScreenSavingSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress) {
        }
        
        public ScreenSavingSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SaveDataResponse ScreenSavingSoap.SaveData(SaveDataRequest request) {
            return base.Channel.SaveData(request);
        }

        public string SaveData(string PID, string PPW, string SN, string Model, string MAC, string OSVersion, System.DateTime StartTime, System.DateTime EndTime, long RunTimeMins) {
            SaveDataRequest inValue = new SaveDataRequest();
            inValue.Body = new SaveDataRequestBody();
            inValue.Body.PID = PID;
            inValue.Body.PPW = PPW;
            inValue.Body.SN = SN;
            inValue.Body.Model = Model;
            inValue.Body.MAC = MAC;
            inValue.Body.OSVersion = OSVersion;
            inValue.Body.StartTime = StartTime;
            inValue.Body.EndTime = EndTime;
            inValue.Body.RunTimeMins = RunTimeMins;
            SaveDataResponse retVal = ((ScreenSavingSoap)(this)).SaveData(inValue);
            return retVal.Body.SaveDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SaveDataResponse> ScreenSavingSoap.SaveDataAsync(SaveDataRequest request) {
            return base.Channel.SaveDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<SaveDataResponse> SaveDataAsync(string PID, string PPW, string SN, string Model, string MAC, string OSVersion, System.DateTime StartTime, System.DateTime EndTime, long RunTimeMins) {
            SaveDataRequest inValue = new SaveDataRequest();
            inValue.Body = new SaveDataRequestBody();
            inValue.Body.PID = PID;
            inValue.Body.PPW = PPW;
            inValue.Body.SN = SN;
            inValue.Body.Model = Model;
            inValue.Body.MAC = MAC;
            inValue.Body.OSVersion = OSVersion;
            inValue.Body.StartTime = StartTime;
            inValue.Body.EndTime = EndTime;
            inValue.Body.RunTimeMins = RunTimeMins;
            return ((ScreenSavingSoap)(this)).SaveDataAsync(inValue);
        }
    }
}
