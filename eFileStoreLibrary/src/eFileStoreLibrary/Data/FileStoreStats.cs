/*
 * Holds a snapshot of file counts and total byte sizes, for all stored files and for replicated
 * files, together with the time the snapshot was taken.
 */
using System;

namespace eFileStoreLibrary.Data
{
  public class FileStoreStats
  {
    public DateTime Loaded { get; set; }

    public int TotalFiles  { get; set;}

    public Int64 TotalFileSize  { get; set;}

    public int ReplicatedFiles  { get; set; }

    public Int64 ReplicatedFileSize { get; set; }
  }
}
