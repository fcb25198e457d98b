namespace eFileStoreHealthCheck.eFileStoreWebSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="eFileStoreWebSvc.IeFileStoreService")]
    public interface IeFileStoreService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetServiceInfo", ReplyAction="http://tempuri.org/IeFileStoreService/GetServiceInfoResponse")]
        EFileStoreServiceInfo GetServiceInfo(string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetServiceInfo", ReplyAction="http://tempuri.org/IeFileStoreService/GetServiceInfoResponse")]
        System.Threading.Tasks.Task<EFileStoreServiceInfo> GetServiceInfoAsync(string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FileExists", ReplyAction="http://tempuri.org/IeFileStoreService/FileExistsResponse")]
        bool FileExists(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FileExists", ReplyAction="http://tempuri.org/IeFileStoreService/FileExistsResponse")]
        System.Threading.Tasks.Task<bool> FileExistsAsync(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetToken", ReplyAction="http://tempuri.org/IeFileStoreService/GetTokenResponse")]
        string GetToken(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetToken", ReplyAction="http://tempuri.org/IeFileStoreService/GetTokenResponse")]
        System.Threading.Tasks.Task<string> GetTokenAsync(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FileList", ReplyAction="http://tempuri.org/IeFileStoreService/FileListResponse")]
        string[] FileList(string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FileList", ReplyAction="http://tempuri.org/IeFileStoreService/FileListResponse")]
        System.Threading.Tasks.Task<string[]> FileListAsync(string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/PutFile", ReplyAction="http://tempuri.org/IeFileStoreService/PutFileResponse")]
        UploadResult PutFile(UploadPackage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/PutFile", ReplyAction="http://tempuri.org/IeFileStoreService/PutFileResponse")]
        System.Threading.Tasks.Task<UploadResult> PutFileAsync(UploadPackage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetFile", ReplyAction="http://tempuri.org/IeFileStoreService/GetFileResponse")]
        System.IO.Stream GetFile(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetFile", ReplyAction="http://tempuri.org/IeFileStoreService/GetFileResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetFileAsync(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetChunk", ReplyAction="http://tempuri.org/IeFileStoreService/GetChunkResponse")]
        System.IO.Stream GetChunk(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/GetChunk", ReplyAction="http://tempuri.org/IeFileStoreService/GetChunkResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> GetChunkAsync(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/DeleteAFile", ReplyAction="http://tempuri.org/IeFileStoreService/DeleteAFileResponse")]
        void DeleteAFile(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/DeleteAFile", ReplyAction="http://tempuri.org/IeFileStoreService/DeleteAFileResponse")]
        System.Threading.Tasks.Task DeleteAFileAsync(string sGUID, string sKey, string sDatasetGUID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/PutChunk", ReplyAction="http://tempuri.org/IeFileStoreService/PutChunkResponse")]
        PutChunkResponse PutChunk(ChunkPackage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/PutChunk", ReplyAction="http://tempuri.org/IeFileStoreService/PutChunkResponse")]
        System.Threading.Tasks.Task<PutChunkResponse> PutChunkAsync(ChunkPackage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/MD5ForFile", ReplyAction="http://tempuri.org/IeFileStoreService/MD5ForFileResponse")]
        string MD5ForFile(string sGUID, string sDatasetGUID, string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/MD5ForFile", ReplyAction="http://tempuri.org/IeFileStoreService/MD5ForFileResponse")]
        System.Threading.Tasks.Task<string> MD5ForFileAsync(string sGUID, string sDatasetGUID, string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FilenameExists", ReplyAction="http://tempuri.org/IeFileStoreService/FilenameExistsResponse")]
        bool FilenameExists(string sFilename, string sKey, string sDatabaseName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FilenameExists", ReplyAction="http://tempuri.org/IeFileStoreService/FilenameExistsResponse")]
        System.Threading.Tasks.Task<bool> FilenameExistsAsync(string sFilename, string sKey, string sDatabaseName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FilesAddedBetweenDates", ReplyAction="http://tempuri.org/IeFileStoreService/FilesAddedBetweenDatesResponse")]
        FileInfoPackage[] FilesAddedBetweenDates(System.DateTime dFrom, System.DateTime dTo, string sFileMask, string sDatasetGUID, string sKey);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreService/FilesAddedBetweenDates", ReplyAction="http://tempuri.org/IeFileStoreService/FilesAddedBetweenDatesResponse")]
        System.Threading.Tasks.Task<FileInfoPackage[]> FilesAddedBetweenDatesAsync(System.DateTime dFrom, System.DateTime dTo, string sFileMask, string sDatasetGUID, string sKey);
    }
}

namespace eFileStoreHealthCheck.eFileStoreWebSvc {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="eFileStoreWebSvc.IeFileStoreWebDownload")]
    public interface IeFileStoreWebDownload {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreWebDownload/RequestFile", ReplyAction="http://tempuri.org/IeFileStoreWebDownload/RequestFileResponse")]
        System.IO.Stream RequestFile(string sToken);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IeFileStoreWebDownload/RequestFile", ReplyAction="http://tempuri.org/IeFileStoreWebDownload/RequestFileResponse")]
        System.Threading.Tasks.Task<System.IO.Stream> RequestFileAsync(string sToken);
    }
}
