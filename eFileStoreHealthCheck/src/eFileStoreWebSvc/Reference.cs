namespace eFileStoreHealthCheck.eFileStoreWebSvc {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ChunkPackage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class ChunkPackage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public long nOffset;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sChunkDatasetGUID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sChunkFileGUID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sChunkFilename;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sChunkKey;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sMD5;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream chunkData;
        
        public ChunkPackage() {
        }
        
        public ChunkPackage(long nOffset, string sChunkDatasetGUID, string sChunkFileGUID, string sChunkFilename, string sChunkKey, string sMD5, System.IO.Stream chunkData) {
            this.nOffset = nOffset;
            this.sChunkDatasetGUID = sChunkDatasetGUID;
            this.sChunkFileGUID = sChunkFileGUID;
            this.sChunkFilename = sChunkFilename;
            this.sChunkKey = sChunkKey;
            this.sMD5 = sMD5;
            this.chunkData = chunkData;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EFileStoreServiceInfo", Namespace="http://schemas.datacontract.org/2004/07/eFileStoreLibrary")]
    [System.SerializableAttribute()]
    public partial class EFileStoreServiceInfo : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private eFileStoreHealthCheck.eFileStoreWebSvc.EFileStoreInfoLine[] EFileStoreServiceInfoListField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eFileStoreHealthCheck.eFileStoreWebSvc.EFileStoreInfoLine[] EFileStoreServiceInfoList {
            get {
                return this.EFileStoreServiceInfoListField;
            }
            set {
                this.EFileStoreServiceInfoListField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EFileStoreInfoLine", Namespace="http://schemas.datacontract.org/2004/07/eFileStoreLibrary")]
    [System.SerializableAttribute()]
    public partial class EFileStoreInfoLine : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string NameField;
        
        private string ValueField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                this.ValueField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="FileInfoPackage", Namespace="http://schemas.datacontract.org/2004/07/eFileStoreLibrary")]
    [System.SerializableAttribute()]
    public partial class FileInfoPackage : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.DateTime dCreatedField;
        
        private string sFilenameField;
        
        private string sGUIDField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime dCreated {
            get {
                return this.dCreatedField;
            }
            set {
                this.dCreatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sFilename {
            get {
                return this.sFilenameField;
            }
            set {
                this.sFilenameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string sGUID {
            get {
                return this.sGUIDField;
            }
            set {
                this.sGUIDField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadPackage", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadPackage {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public System.DateTime dCreated;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sDatasetGUID;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sFilename;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sKey;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public string sUploadFileGUID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://tempuri.org/", Order=0)]
        public System.IO.Stream data;
        
        public UploadPackage() {
        }
        
        public UploadPackage(System.DateTime dCreated, string sDatasetGUID, string sFilename, string sKey, string sUploadFileGUID, System.IO.Stream data) {
            this.dCreated = dCreated;
            this.sDatasetGUID = sDatasetGUID;
            this.sFilename = sFilename;
            this.sKey = sKey;
            this.sUploadFileGUID = sUploadFileGUID;
            this.data = data;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadResult", WrapperNamespace="http://tempuri.org/", IsWrapped=true)]
    public partial class UploadResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://tempuri.org/")]
        public bool bSuccess;
        
        public UploadResult() {
        }
        
        public UploadResult(bool bSuccess) {
            this.bSuccess = bSuccess;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class PutChunkResponse {
        
        public PutChunkResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class IeFileStoreServiceClient : System.ServiceModel.ClientBase<eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService>, eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService {
        
        public IeFileStoreServiceClient() {
        }
        
        public IeFileStoreServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IeFileStoreServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IeFileStoreServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IeFileStoreServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public eFileStoreHealthCheck.eFileStoreWebSvc.EFileStoreServiceInfo GetServiceInfo(string sKey) {
            return base.Channel.GetServiceInfo(sKey);
        }
        
        public System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.EFileStoreServiceInfo> GetServiceInfoAsync(string sKey) {
            return base.Channel.GetServiceInfoAsync(sKey);
        }
        
        public bool FileExists(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.FileExists(sGUID, sKey, sDatasetGUID);
        }
        
        public System.Threading.Tasks.Task<bool> FileExistsAsync(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.FileExistsAsync(sGUID, sKey, sDatasetGUID);
        }
        
        public string GetToken(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.GetToken(sGUID, sKey, sDatasetGUID);
        }
        
        public System.Threading.Tasks.Task<string> GetTokenAsync(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.GetTokenAsync(sGUID, sKey, sDatasetGUID);
        }
        
        public string[] FileList(string sKey, string sDatasetGUID) {
            return base.Channel.FileList(sKey, sDatasetGUID);
        }
        
        public System.Threading.Tasks.Task<string[]> FileListAsync(string sKey, string sDatasetGUID) {
            return base.Channel.FileListAsync(sKey, sDatasetGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        eFileStoreHealthCheck.eFileStoreWebSvc.UploadResult eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService.PutFile(eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage request) {
            return base.Channel.PutFile(request);
        }
        
        public bool PutFile(System.DateTime dCreated, string sDatasetGUID, string sFilename, string sKey, string sUploadFileGUID, System.IO.Stream data) {
            eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage inValue = new eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage();
            inValue.dCreated = dCreated;
            inValue.sDatasetGUID = sDatasetGUID;
            inValue.sFilename = sFilename;
            inValue.sKey = sKey;
            inValue.sUploadFileGUID = sUploadFileGUID;
            inValue.data = data;
            eFileStoreHealthCheck.eFileStoreWebSvc.UploadResult retVal = ((eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService)(this)).PutFile(inValue);
            return retVal.bSuccess;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.UploadResult> eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService.PutFileAsync(eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage request) {
            return base.Channel.PutFileAsync(request);
        }
        
        public System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.UploadResult> PutFileAsync(System.DateTime dCreated, string sDatasetGUID, string sFilename, string sKey, string sUploadFileGUID, System.IO.Stream data) {
            eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage inValue = new eFileStoreHealthCheck.eFileStoreWebSvc.UploadPackage();
            inValue.dCreated = dCreated;
            inValue.sDatasetGUID = sDatasetGUID;
            inValue.sFilename = sFilename;
            inValue.sKey = sKey;
            inValue.sUploadFileGUID = sUploadFileGUID;
            inValue.data = data;
            return ((eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService)(this)).PutFileAsync(inValue);
        }
        
        public System.IO.Stream GetFile(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.GetFile(sGUID, sKey, sDatasetGUID);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetFileAsync(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.GetFileAsync(sGUID, sKey, sDatasetGUID);
        }
        
        public System.IO.Stream GetChunk(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength) {
            return base.Channel.GetChunk(sGUID, sKey, sDatasetGUID, nOffset, nLength);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> GetChunkAsync(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength) {
            return base.Channel.GetChunkAsync(sGUID, sKey, sDatasetGUID, nOffset, nLength);
        }
        
        public void DeleteAFile(string sGUID, string sKey, string sDatasetGUID) {
            base.Channel.DeleteAFile(sGUID, sKey, sDatasetGUID);
        }
        
        public System.Threading.Tasks.Task DeleteAFileAsync(string sGUID, string sKey, string sDatasetGUID) {
            return base.Channel.DeleteAFileAsync(sGUID, sKey, sDatasetGUID);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        eFileStoreHealthCheck.eFileStoreWebSvc.PutChunkResponse eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService.PutChunk(eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage request) {
            return base.Channel.PutChunk(request);
        }
        
        public void PutChunk(long nOffset, string sChunkDatasetGUID, string sChunkFileGUID, string sChunkFilename, string sChunkKey, string sMD5, System.IO.Stream chunkData) {
            eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage inValue = new eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage();
            inValue.nOffset = nOffset;
            inValue.sChunkDatasetGUID = sChunkDatasetGUID;
            inValue.sChunkFileGUID = sChunkFileGUID;
            inValue.sChunkFilename = sChunkFilename;
            inValue.sChunkKey = sChunkKey;
            inValue.sMD5 = sMD5;
            inValue.chunkData = chunkData;
            ((eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService)(this)).PutChunk(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.PutChunkResponse> eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService.PutChunkAsync(eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage request) {
            return base.Channel.PutChunkAsync(request);
        }
        
        public System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.PutChunkResponse> PutChunkAsync(long nOffset, string sChunkDatasetGUID, string sChunkFileGUID, string sChunkFilename, string sChunkKey, string sMD5, System.IO.Stream chunkData) {
            eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage inValue = new eFileStoreHealthCheck.eFileStoreWebSvc.ChunkPackage();
            inValue.nOffset = nOffset;
            inValue.sChunkDatasetGUID = sChunkDatasetGUID;
            inValue.sChunkFileGUID = sChunkFileGUID;
            inValue.sChunkFilename = sChunkFilename;
            inValue.sChunkKey = sChunkKey;
            inValue.sMD5 = sMD5;
            inValue.chunkData = chunkData;
            return ((eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreService)(this)).PutChunkAsync(inValue);
        }
        
        public string MD5ForFile(string sGUID, string sDatasetGUID, string sKey) {
            return base.Channel.MD5ForFile(sGUID, sDatasetGUID, sKey);
        }
        
        public System.Threading.Tasks.Task<string> MD5ForFileAsync(string sGUID, string sDatasetGUID, string sKey) {
            return base.Channel.MD5ForFileAsync(sGUID, sDatasetGUID, sKey);
        }
        
        public bool FilenameExists(string sFilename, string sKey, string sDatabaseName) {
            return base.Channel.FilenameExists(sFilename, sKey, sDatabaseName);
        }
        
        public System.Threading.Tasks.Task<bool> FilenameExistsAsync(string sFilename, string sKey, string sDatabaseName) {
            return base.Channel.FilenameExistsAsync(sFilename, sKey, sDatabaseName);
        }
        
        public eFileStoreHealthCheck.eFileStoreWebSvc.FileInfoPackage[] FilesAddedBetweenDates(System.DateTime dFrom, System.DateTime dTo, string sFileMask, string sDatasetGUID, string sKey) {
            return base.Channel.FilesAddedBetweenDates(dFrom, dTo, sFileMask, sDatasetGUID, sKey);
        }
        
        public System.Threading.Tasks.Task<eFileStoreHealthCheck.eFileStoreWebSvc.FileInfoPackage[]> FilesAddedBetweenDatesAsync(System.DateTime dFrom, System.DateTime dTo, string sFileMask, string sDatasetGUID, string sKey) {
            return base.Channel.FilesAddedBetweenDatesAsync(dFrom, dTo, sFileMask, sDatasetGUID, sKey);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class IeFileStoreWebDownloadClient : System.ServiceModel.ClientBase<eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreWebDownload>, eFileStoreHealthCheck.eFileStoreWebSvc.IeFileStoreWebDownload {
        
        public IeFileStoreWebDownloadClient() {
        }
        
        public IeFileStoreWebDownloadClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public IeFileStoreWebDownloadClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IeFileStoreWebDownloadClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public IeFileStoreWebDownloadClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.IO.Stream RequestFile(string sToken) {
            return base.Channel.RequestFile(sToken);
        }
        
        public System.Threading.Tasks.Task<System.IO.Stream> RequestFileAsync(string sToken) {
            return base.Channel.RequestFileAsync(sToken);
        }
    }
}
