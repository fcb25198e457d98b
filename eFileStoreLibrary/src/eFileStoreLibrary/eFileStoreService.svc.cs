/*
 * Implements the two service contracts of a file store. Callers can upload files whole or in
 * chunks, download whole files or byte ranges, check for, list and delete files, hash them, and
 * read service details. Most keyed operations first call eFileStoreLib.CheckKey. Uploads, GetFile,
 * GetChunk and DeleteAFile also call CheckGUIDs. Downloads are gated by CanDownloadFiles and
 * listings by CanListFiles. Each stored file has a record holding its name, size and MD5, which
 * both upload paths insert or update after writing. GetToken issues a token that RequestFile later
 * redeems without a key.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Lorverex.Vs;

namespace eFileStoreLibrary
{
  public class eFileStoreService : IeFileStoreService, IeFileStoreWebDownload
  {
    /// <summary>
    /// Authorised by the token alone. The token maps to a GUID, and the GUID maps to file details.
    /// Element 0 of the details is the download name, and element 1 is passed to GetFullFilePath in
    /// the place other methods pass the dataset GUID.
    /// </summary>
    public Stream RequestFile(string sToken)
    {
      if (eFileStoreLib.CanDownloadFiles())
      {
        string sGUID = eFileStoreLib.GetGUIDFromToken(sToken);

        // An empty GUID means the token was not recognised, which is an error. A recognised token
        // whose file is missing returns null instead.
        if (sGUID != "")
        {
          string[] FileDetails = eFileStoreLib.GetFileDetailsFromGuid(sGUID);
          string sFile = eFileStoreLib.GetFullFilePath(FileDetails[1], sGUID);

          if (!StrLib.IsNull(FileDetails[0]) && !StrLib.IsNull(sFile) && File.Exists(sFile))
          {
            // The download date is recorded before the stream is opened.
            eFileStoreLib.UpdateDownloadDate(sGUID);
            // The stored filename, quoted by StrLib.QuotedStr, goes in the Content-Disposition
            // header so the client saves the download under that name.
            WebOperationContext.Current.OutgoingResponse.Headers.Add("Content-Disposition: attachment; filename=" + StrLib.QuotedStr(FileDetails[0]));
            // Opened for reading and shared like GetFile, so two downloads of one file can run
            // at once.
            return new FileStream(sFile, FileMode.Open, FileAccess.Read, FileShare.Read);
          }
          else
          {
            return null;
          }
        }
        else
        {
          throw new Exception("File token not valid");
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }

    /// <summary>
    /// Returns name/value lines about the running assembly: its file version, its file name, and
    /// its last write time (reported as the build date), plus the data version from
    /// eFileStorePatchLib.
    /// </summary>
    public EFileStoreServiceInfo GetServiceInfo(string sKey)
    {
      EFileStoreServiceInfo oServiceInfo = new EFileStoreServiceInfo();

      System.Reflection.Assembly oAssembly = System.Reflection.Assembly.GetExecutingAssembly();
      System.IO.FileInfo oFileInfo = new System.IO.FileInfo(oAssembly.Location);
      System.Diagnostics.FileVersionInfo oVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(oAssembly.Location);

      oServiceInfo.AddServiceInfo("APP_FILEVERSION", oVersionInfo.FileVersion);
      oServiceInfo.AddServiceInfo("APP_FILENAME", Path.GetFileName(oFileInfo.FullName));
      oServiceInfo.AddServiceInfo("APP_BUILDDATE", oFileInfo.LastWriteTime.ToShortDateString() + " " + oFileInfo.LastWriteTime.ToShortTimeString());
      oServiceInfo.AddServiceInfo("DATA_VERSION", eFileStoreLibrary.Data.eFileStorePatchLib.DataVersion().ToString());

      return oServiceInfo;
    }


    public bool FileExists(string sGUID, string sKey, string sDatasetGUID)
    {
      try
      {
        eFileStoreLib.Logger.Info("Entering FileExists(" + sGUID + ")");
        eFileStoreLib.CheckKey(sKey);
        // Expired-token housekeeping runs on each existence check. Because GetToken calls this
        // method, tokens are pruned before each new one is issued.
        eFileStoreLib.PruneTokens();
        // Passes true as the third argument. PutFile and PutChunk call the same library method
        // with false when deciding between insert and update.
        bool bExists = eFileStoreLib.FileExists(sDatasetGUID, sGUID, true);
        eFileStoreLib.Logger.Info("FileExists(" + sGUID + " in " + sDatasetGUID + ") = " + bExists.ToString());
        return bExists;
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error checking " + sGUID + " exists in " + sDatasetGUID);
        throw e;
      }
    }


    /// <summary>
    /// Looks a file up by its name within sDatabaseName rather than by GUID, and does no token
    /// pruning.
    /// </summary>
    public bool FilenameExists(string sFilename, string sKey, string sDatabaseName)
    {
      try
      {
        eFileStoreLib.Logger.Info("Entering FilenameExists(" + sFilename + ")");
        eFileStoreLib.CheckKey(sKey);
        bool bExists = eFileStoreLib.FilenameExists(sDatabaseName, sFilename, true);
        eFileStoreLib.Logger.Info("FilenameExists(" + sFilename + " in " + sDatabaseName + ") = " + bExists.ToString());
        return bExists;
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error checking " + sFilename + " exists in " + sDatabaseName);
        throw e;
      }
    }


    public string GetToken(string sGUID, string sKey, string sDatasetGUID)
    {
      if (eFileStoreLib.CanDownloadFiles())
      {
        try
        {
          eFileStoreLib.Logger.Info("Entering GetToken(" + sGUID + ")");
          eFileStoreLib.CheckKey(sKey);

          string sToken;

          // The key is checked here and again inside FileExists. A missing file yields an empty
          // token rather than an exception.
          if (FileExists(sGUID, sKey, sDatasetGUID))
          {
            // 30 is passed to InsertToken along with the GUID. The returned token is what
            // RequestFile later accepts in place of a key.
            sToken = eFileStoreLib.InsertToken(sGUID, 30);
          }
          else
          {
            sToken = "";
          }

          eFileStoreLib.Logger.Info("Token obtained for " + sGUID);

          return sToken;
        }
        catch (Exception e)
        {
          eFileStoreLib.Logger.Error(e, "Error getting token for " + sGUID);
          throw e;
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }


    public string[] FileList(string sKey, string sDatasetGUID)
    {
      if (eFileStoreLib.CanListFiles())
      {
        try
        {
          eFileStoreLib.CheckKey(sKey);
          // Returns the stored file GUIDs for the dataset, as supplied by the library.
          return eFileStoreLib.GetGUIDList(sDatasetGUID);
        }
        catch (Exception e)
        {
          eFileStoreLib.Logger.Error(e, "Error getting file list");
          throw e;
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }


    public UploadResult PutFile(UploadPackage package)
    {
      try
      {
        eFileStoreLib.Logger.Info("Entering PutFile(" + package.sUploadFileGUID + ")");
        eFileStoreLib.CheckKey(package.sKey);
        eFileStoreLib.CheckGUIDs(package.sDatasetGUID, package.sUploadFileGUID);

        package.sFilename = package.sFilename.Trim();

        string sExt = eFileStoreLib.GetFileExt(package.sFilename);
        string sStorePath = eFileStoreLib.GetStoragePathForUpload(package.sDatasetGUID, package.sUploadFileGUID);

        //Make sure the appropriate path exists
        if (!Directory.Exists(sStorePath))
        {
          Directory.CreateDirectory(sStorePath);
        }

        //Delete any existing files
        eFileStoreLib.DeleteFilesForGUID(package.sDatasetGUID, package.sUploadFileGUID);

        //Save the file upload initially with a temporary filename
        string sUploadPath = sStorePath.AddTailSlash() + package.sUploadFileGUID + sExt;

        // Data is written to a "_tmp" file first, so the final name appears only after the whole
        // stream has been received.
        FileStream fileReceiving = new FileStream(sUploadPath + "_tmp", FileMode.Create);

        try
        {
          byte[] buffer = new byte[65536];
          int n;

          // Copies the request stream in 64 KiB blocks until Read returns 0, so the file is never
          // held in memory whole.
          while ((n = package.data.Read(buffer, 0, buffer.Length)) > 0)
            fileReceiving.Write(buffer, 0, n);
        }
        finally
        {
          fileReceiving.Close();
        }

        //Swap out the temporary file for the real one
        if (File.Exists(sUploadPath)) { File.Delete(sUploadPath); }
        // The final file is produced by copy-then-delete of the temporary file. Any existing file
        // of that name has already been removed, because File.Copy without overwrite would throw.
        File.Copy(sUploadPath + "_tmp", sUploadPath);
        File.Delete(sUploadPath + "_tmp");

        //Get file info
        System.IO.FileInfo fi = new System.IO.FileInfo(sUploadPath);
        // Convert.ToInt32 throws OverflowException for files over int.MaxValue bytes (about 2
        // GiB). The catch below then removes the GUID's files and rethrows.
        int nFileSize = Convert.ToInt32(fi.Length);

        // The MD5 is computed from the file as saved on disk and stored in the file record.
        string sMD5 = eFileStoreLib.MD5ForFile(sUploadPath, true);

        //Look for existing file record and update it...
        if (!eFileStoreLib.FileExists(package.sDatasetGUID, package.sUploadFileGUID, false))
        {
          //..or insert a new record
          eFileStoreLib.InsertFileRecord(package.sUploadFileGUID, package.sFilename, package.sDatasetGUID, package.dCreated, nFileSize, sMD5);
          eFileStoreLib.Logger.Info("New File " + package.sUploadFileGUID + " uploaded successfully.");
        }
        else
        {
          eFileStoreLib.UpdateFileRecord(package.sUploadFileGUID, package.sFilename, package.sDatasetGUID, package.dCreated, nFileSize, sMD5);
          eFileStoreLib.Logger.Info("Existing File " + package.sUploadFileGUID + " amended successfully.");
        }

        // Success is always true here. Failures reach the caller as exceptions, not as a false
        // flag.
        var oUploadResult = new UploadResult();
        oUploadResult.bSuccess = true;
        return oUploadResult;
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error uploading " + package.sUploadFileGUID);
        //If we get an error then delete any files we have already uploaded
        if (!String.IsNullOrEmpty(package.sDatasetGUID) && !String.IsNullOrEmpty(package.sUploadFileGUID))
        {
          eFileStoreLib.DeleteFilesForGUID(package.sDatasetGUID, package.sUploadFileGUID);
        }
        throw e;
      }
    }


    public Stream GetFile(string sGUID, string sKey, string sDatasetGUID)
    {
      if (eFileStoreLib.CanDownloadFiles())
      {
        try
        {
          eFileStoreLib.Logger.Info("Entering GetFile(" + sGUID + ")");
          eFileStoreLib.CheckKey(sKey);
          eFileStoreLib.CheckGUIDs(sDatasetGUID, sGUID);

          string sFilePath = eFileStoreLib.GetFullFilePath(sDatasetGUID, sGUID);

          if (!sFilePath.IsNull() && File.Exists(sFilePath))
          {
            // The returned stream is left open for WCF to send. FileShare.Read lets other readers
            // open the same file at the same time.
            FileStream fs = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            eFileStoreLib.Logger.Info("File " + sGUID + " downloaded");
            return fs;
          }
          else
          {
            // A missing file gives a null stream rather than an exception, after the key and GUID
            // checks have passed.
            eFileStoreLib.Logger.Info("File " + sGUID + " does not exist in eFileStore, returning null stream");
            return null;
          }
        }
        catch (Exception e)
        {
          eFileStoreLib.Logger.Error(e, "Error getting " + sGUID);
          throw e;
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }


    public Stream GetChunk(string sGUID, string sKey, string sDatasetGUID, int nOffset, int nLength)
    {
      if (eFileStoreLib.CanDownloadFiles())
      {
        try
        {
          eFileStoreLib.Logger.Info("Entering GetChunk(" + sGUID + ", offset=" + nOffset.ToString() + ", length=" + nLength.ToString() + ")");
          eFileStoreLib.CheckKey(sKey);
          eFileStoreLib.CheckGUIDs(sDatasetGUID, sGUID);

          if (nOffset < 0)
          {
            // Negative values are rejected before any file access. The argument exception is then
            // logged and rethrown by the catch below.
            throw new ArgumentOutOfRangeException("nOffset");
          }

          if (nLength < 0)
          {
            throw new ArgumentOutOfRangeException("nLength");
          }

          string sFilePath = eFileStoreLib.GetFullFilePath(sDatasetGUID, sGUID);

          if (!sFilePath.IsNull() && System.IO.File.Exists(sFilePath))
          {
            byte[] buffer;
            FileStream fs = new FileStream(sFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
            int n;
            try
            {
              // The stream is new, so its position is 0 and seeking from Current lands at the
              // absolute offset nOffset.
              fs.Seek(nOffset, SeekOrigin.Current);
              // The buffer length is the requested length clipped to the bytes left, and never
              // below 0. For a 1000-byte file, offset 900 with length 256 gives min(256, 100) =
              // 100 bytes; offset 1200 gives −200, which is clamped to 0.
              buffer = new byte[(int)Math.Max(0L, Math.Min(nLength, fs.Length - nOffset))];
              // A single Read may return fewer bytes than the buffer holds, so n, not
              // buffer.Length, bounds the returned stream.
              n = fs.Read(buffer, 0, buffer.Length);
            }
            finally
            {
              fs.Close();
            }

            // Reading at or past the end returns an empty stream. This lets callers tell
            // end-of-file apart from a missing file, which returns null.
            if (n == 0)
            {
              eFileStoreLib.Logger.Info("No bytes read from file " + sGUID + " at offset " + nOffset.ToString() + ". Returning empty stream");
              return new MemoryStream(buffer, 0, 0);
            }

            MemoryStream ms = new MemoryStream(buffer, 0, n);
            eFileStoreLib.Logger.Info("Chunk of " + sGUID + " downloaded");
            return ms;
          }
          else
          {
            eFileStoreLib.Logger.Info("File " + sGUID + " does not exist in eFileStore, returning null stream");
            return null;
          }
        }
        catch (Exception e)
        {
          eFileStoreLib.Logger.Error(e, "Error getting chunk of " + sGUID);
          throw e;
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }


    /// <summary>
    /// Deletes the files on disk before the record. If the disk step throws, the record is kept and
    /// the error is rethrown.
    /// </summary>
    public void DeleteAFile(string sGUID, string sKey, string sDatasetGUID)
    {
      try
      {
        eFileStoreLib.Logger.Info("Entering DeleteAFile(" + sGUID + ")");
        eFileStoreLib.CheckKey(sKey);
        eFileStoreLib.CheckGUIDs(sDatasetGUID, sGUID);

        eFileStoreLib.DeleteFilesForGUID(sDatasetGUID, sGUID);
        eFileStoreLib.DeleteFileRecord(sGUID, sDatasetGUID);

        eFileStoreLib.Logger.Info(sGUID + " deleted");
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error deleting " + sGUID);
        throw e;
      }
    }


    public void PutChunk(ChunkPackage package)
    {
      try
      {
        eFileStoreLib.Logger.Info("Uploading Chunk of " + package.sChunkFileGUID + " at offset " + package.nOffset.ToString());
        eFileStoreLib.CheckKey(package.sChunkKey);
        eFileStoreLib.CheckGUIDs(package.sChunkDatasetGUID, package.sChunkFileGUID);

        string sStorePath = eFileStoreLib.GetStoragePathForUpload(package.sChunkDatasetGUID, package.sChunkFileGUID);

        //Make sure the appropriate path exists
        if (!Directory.Exists(sStorePath))
        {
          Directory.CreateDirectory(sStorePath);
        }

        string sExt = eFileStoreLib.GetFileExt(package.sChunkFilename);

        // Unlike PutFile, the folder and the file name are joined without AddTailSlash.
        string sUploadPath = sStorePath + package.sChunkFileGUID + sExt;

        //If we are at offset 0 then make sure the file is empty.
        if (package.nOffset == 0)
        {
          // A chunk at offset 0 starts the file again: File.Create truncates or creates it. The
          // handle is closed at once so the open below does not conflict with it.
          System.IO.File.Create(sUploadPath).Close();
        }

        //Open required file
        System.IO.FileStream fs = new System.IO.FileStream(sUploadPath, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite, System.IO.FileShare.Read);

        //Seek the appropriate position in the file
        fs.Seek(package.nOffset, SeekOrigin.Begin);

        byte[] buffer = new byte[65536];
        int n;
        try
        {
          while ((n = package.chunkData.Read(buffer, 0, buffer.Length)) > 0)
            fs.Write(buffer, 0, n);
        }
        finally
        {
          fs.Close();
        }

        //Get file info
        System.IO.FileInfo fi = new System.IO.FileInfo(sUploadPath);
        // Size and MD5 are recomputed over the whole file after every chunk, so the record always
        // matches the bytes written so far, and the hashing cost grows with the file.
        int nFileSize = Convert.ToInt32(fi.Length);

        string sMD5 = eFileStoreLib.MD5ForFile(sUploadPath, true);

        //Look for existing file record
        if (!eFileStoreLib.FileExists(package.sChunkDatasetGUID, package.sChunkFileGUID, false))
        {
          //ensure we do not update created date
          eFileStoreLib.InsertFileRecord(package.sChunkFileGUID, package.sChunkFilename, package.sChunkDatasetGUID, DateTime.MinValue, nFileSize, sMD5);
          eFileStoreLib.Logger.Info("Chunk of " + package.sChunkFileGUID + " at offset " + package.nOffset.ToString() + " uploaded successfully.");
        }
        else
        {
          eFileStoreLib.UpdateFileRecord(package.sChunkFileGUID, package.sChunkFilename, package.sChunkDatasetGUID, DateTime.MinValue, nFileSize, sMD5);
          eFileStoreLib.Logger.Info("Chunk of " + package.sChunkFileGUID + " at offset " + package.nOffset.ToString() + " uploaded successfully.");
        }
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error uploading chunk of " + package.sChunkFileGUID);
        throw e;
      }
    }


    /// <summary>
    /// Only a null path gives the blank result. Otherwise the library hashes the path with false as
    /// its second argument, where both uploads pass true.
    /// </summary>
    public string MD5ForFile(string sGUID, string sDatasetGUID, string sKey)
    {
      try
      {
        eFileStoreLib.Logger.Info("Entering MD5ForFile(" + sGUID + ")");
        eFileStoreLib.CheckKey(sKey);

        string sMD5 = "";

        string sFilePath = eFileStoreLib.GetFullFilePath(sDatasetGUID, sGUID);

        if (!sFilePath.IsNull())
        {
          sMD5 = eFileStoreLib.MD5ForFile(sFilePath, false);
        }
        else
        {
          eFileStoreLib.Logger.Info("File not found for GUID " + sGUID + ", returning blank MD5");
        }

        return sMD5;
      }
      catch (Exception e)
      {
        eFileStoreLib.Logger.Error(e, "Error obtaining MD5 hash for file " + sGUID);
        throw e;
      }
    }


    public FileInfoPackage[] FilesAddedBetweenDates(DateTime dFrom, DateTime dTo, string sFileMask, string sDatasetGUID, string sKey)
    {
      if (eFileStoreLib.CanListFiles())
      {
        try
        {
          eFileStoreLib.Logger.Info("Entering FilesAddedBetweenDates(" + dFrom.ToString() + ", " + dTo.ToString() + ", " + sFileMask + ")");
          eFileStoreLib.CheckKey(sKey);
          // Returns the file records within the date range that match sFileMask in the dataset, as
          // built by GetFilesBetween.
          return eFileStoreLib.GetFilesBetween(dFrom, dTo, sFileMask, sDatasetGUID);
        }
        catch (Exception e)
        {
          eFileStoreLib.Logger.Error(e, "Error in FilesAddedBetweenDates");
          throw e;
        }
      }
      else
      {
        throw new Exception("Function not available");
      }
    }
  }


  /// <summary>
  /// Message contract for whole-file uploads. Metadata travels as SOAP headers, leaving the stream
  /// as the only body member, which WCF needs in order to stream the body.
  /// </summary>
  [MessageContract]
  public class UploadPackage
  {
    [MessageHeader] public string sUploadFileGUID;
    [MessageHeader] public string sFilename;
    [MessageHeader] public string sKey;
    [MessageHeader] public string sDatasetGUID;
    [MessageHeader] public DateTime dCreated;
    /// <summary>
    /// PutFile reads this stream to its end while writing the temporary file.
    /// </summary>
    [MessageBodyMember] public Stream data;
  }

  [MessageContract]
  public class UploadResult
  {
    [MessageHeader] public bool bSuccess;
  }

  /// <summary>
  /// Message contract for one chunk. PutChunk writes the body at nOffset into the file named by the
  /// GUID and by the extension of sChunkFilename.
  /// </summary>
  [MessageContract]
  public class ChunkPackage
  {
    [MessageHeader] public string sChunkFileGUID;
    [MessageHeader] public string sChunkFilename;
    [MessageHeader] public string sChunkKey;
    [MessageHeader] public string sChunkDatasetGUID;
    [MessageHeader] public long nOffset;
    [MessageHeader] public string sMD5;
    [MessageBodyMember] public Stream chunkData;
  }

  /// <summary>
  /// One row of the FilesAddedBetweenDates result.
  /// </summary>
  [DataContract]
  public class FileInfoPackage
  {
    [DataMember] public string sGUID;
    [DataMember] public string sFilename;
    [DataMember] public DateTime dCreated;
  }

  /// <summary>
  /// A list of name/value lines returned by GetServiceInfo. DataContractSerializer does not run the
  /// constructor, so on the receiving side the list comes from the message.
  /// </summary>
  [DataContract]
  public class EFileStoreServiceInfo
  {
    [DataMember]
    public List<EFileStoreInfoLine> EFileStoreServiceInfoList;

    public EFileStoreServiceInfo()
    {
      EFileStoreServiceInfoList = new List<EFileStoreInfoLine>();
    }

    public void AddServiceInfo(string Name, string Value)
    {
      EFileStoreServiceInfoList.Add(new EFileStoreInfoLine { Name = Name, Value = Value });
    }
  }

  /// <summary>
  /// One name/value pair added by AddServiceInfo.
  /// </summary>
  [DataContract]
  public class EFileStoreInfoLine
  {
    [DataMember]
    public string Name;
    [DataMember]
    public string Value;
  }

}
