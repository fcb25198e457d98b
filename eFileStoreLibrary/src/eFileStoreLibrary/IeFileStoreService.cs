/*
 * Declares the WCF contracts of the file service: IeFileStoreService's operations name files by
 * GUID within a dataset GUID and each takes a key, with whole-file calls beside chunk calls
 * (GetChunk reads by offset and length); IeFileStoreWebDownload returns one file stream for a
 * token string.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace eFileStoreLibrary
{
  /// <summary>
  /// The file service's SOAP contract (namespace http://tempuri.org/), as its clients' proxies
  /// call it.
  /// </summary>
  [ServiceContract]
  public interface IeFileStoreService
  {
    [OperationContract]
    EFileStoreServiceInfo GetServiceInfo(string sKey);

    [OperationContract]
    bool FileExists(string sGUID, string sKey, string sDatasetGUID);

    [OperationContract]
    string GetToken(string sGUID, string sKey, string sDatasetGUID);

    [OperationContract]
    string[] FileList(string sKey, string sDatasetGUID);

    [OperationContract]
    UploadResult PutFile(UploadPackage package);

    [OperationContract]
    Stream GetFile(string sGUID, string sKey, string sDatasetGUID);

    [OperationContract]
    Stream GetChunk(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength);

    [OperationContract]
    void DeleteAFile(string sGUID, string sKey, string sDatasetGUID);

    [OperationContract]
    void PutChunk(ChunkPackage package);

    /// <summary>
    /// Here the dataset GUID comes before the key, unlike FileExists, GetToken, GetFile and
    /// DeleteAFile, so arguments must be passed in this order.
    /// </summary>
    [OperationContract]
    string MD5ForFile(string sGUID, string sDatasetGUID, string sKey);

    [OperationContract]
    bool FilenameExists(string sFilename, string sKey, string sDatabaseName);

    /// <summary>
    /// The key comes last here, after the date range, file mask and dataset GUID.
    /// </summary>
    [OperationContract]
    FileInfoPackage[] FilesAddedBetweenDates(DateTime dFrom, DateTime dTo, string sFileMask, string sDatasetGUID, string sKey);
  }

  /// <summary>
  /// The token download: a SOAP call, and the link a browser follows (GET RequestFile?sToken=...).
  /// </summary>
  [ServiceContract]
  public interface IeFileStoreWebDownload
  {
    [OperationContract]
    [WebGet]
    Stream RequestFile(string sToken);
  }
}
