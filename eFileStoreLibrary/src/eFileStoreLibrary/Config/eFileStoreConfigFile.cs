/*
 * Reads and writes two extra sections of the same XML config file, stored directly under the root
 * beside options: per-dataset storage folders and per-dataset replication destinations. Each entry
 * is keyed by a DBGUID and carries an optional provider name. Each Get method loads the file and
 * turns the section's children into objects, throwing on duplicates. Each Save method drops the
 * whole section and rebuilds it from the given collection, so a save replaces rather than merges.
 * Folders keep the DBGUID in an attribute, while destinations keep it in the element name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Lorverex.Vs;

namespace eFileStoreLibrary.Config
{
    public class eFileStoreConfigFile : SimpleXMLConfigFile
    {
        public eFileStoreConfigFile (string filename) : base(filename)
        {
        }

        public Dictionary<string, CustomStorageFolder> GetCustomFolders ()
        {
            // Keys compare ignoring case, so two folders whose DBGUIDs differ only in case count
            // as duplicates and throw.
            Dictionary<string, CustomStorageFolder> returnDict = new Dictionary<string, CustomStorageFolder>(StringComparer.InvariantCultureIgnoreCase);

            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_SECTION);
            if (thisEl != null)
            {
                foreach (XElement x in thisEl.Elements())
                {
                    string DBGUID = string.Empty;
                    if (x.Attribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_DBGUID_ATTRIBUTE) != null)
                    {
                        DBGUID = x.Attribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_DBGUID_ATTRIBUTE).Value;
                    }

                    string ProviderName = string.Empty;
                    if (x.Attribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_PROVIDERNAME_ATTRIBUTE) != null)
                    {
                        ProviderName = x.Attribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_PROVIDERNAME_ATTRIBUTE).Value;
                    }

                    // Children with no DBGUID attribute, or an empty one, are skipped; the
                    // element's text is the folder path.
                    if (!string.IsNullOrEmpty(DBGUID))
                    {
                        if (!returnDict.ContainsKey(DBGUID))
                        {
                            CustomStorageFolder thisCustomFolder = new CustomStorageFolder
                            {
                                DBGUID = DBGUID,
                                FolderPath = x.Value,
                                ProviderName = ProviderName
                            };
                            returnDict.Add(DBGUID, thisCustomFolder);
                        }
                        else
                            throw new Exception("Multiple custom storage folders specified with DBGUID " + DBGUID);
                    }

                }
            }

            return returnDict;
        }

        public void SaveCustomFolders (Dictionary<string, CustomStorageFolder> customFolders)
        {
            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_SECTION);
            // Removing and re-adding moves the section to the end of the root; an empty dictionary
            // leaves the section out entirely.
            if (thisEl != null)
                thisEl.Remove();

            if (customFolders.Count > 0)
            {
                thisEl = new XElement(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_SECTION);
                // Dictionary keys are not written; each entry's own DBGUID goes into the
                // attribute.
                foreach (CustomStorageFolder cf in customFolders.Values.ToList())
                {
                    XElement xCustomFolder = new XElement(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDER_TAGNAME);
                    xCustomFolder.Value = cf.FolderPath;
                    xCustomFolder.Add(new XAttribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_DBGUID_ATTRIBUTE, cf.DBGUID));
                    // The provider attribute is written only when set, matching the read side,
                    // where a missing attribute gives an empty name.
                    if (!string.IsNullOrEmpty(cf.ProviderName))
                        xCustomFolder.Add(new XAttribute(eFileStoreLib.CONFIG_FILE_STORAGE_FOLDERS_PROVIDERNAME_ATTRIBUTE, cf.ProviderName));
                    thisEl.Add(xCustomFolder);
                }

                xDoc.Add(thisEl);
            }

            xDoc.Save(FsFile);
        }

        public List<CustomReplicationDestination> GetCustomReplicationDestinations ()
        {
            List<CustomReplicationDestination> returnList = new List<CustomReplicationDestination>();

            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SECTION);
            if (thisEl != null)
            {
                foreach (XElement x in thisEl.Elements())
                {
                    // The DBGUID comes from the element name, upper-cased with every DATASET_
                    // removed, so an element named dataset_1a2b gives 1A2B.
                    string dbguid = x.Name.ToString().ToUpper().Replace("DATASET_", "");
                    string url = x.Value;

                    string ProviderName = string.Empty;
                    if (x.Attribute(eFileStoreLib.CONFIG_CLIENT_REPLICATION_PROVIDERNAME) != null)
                    {
                        ProviderName = x.Attribute(eFileStoreLib.CONFIG_CLIENT_REPLICATION_PROVIDERNAME).Value;
                    }

                    // Several destinations may share a DBGUID, so this is a list; only a repeat of
                    // the same DBGUID with the same URL, ignoring URL case, throws.
                    if (returnList.Any(dest => dest.DBGUID == dbguid && dest.DestinationURL.Equals(url, StringComparison.InvariantCultureIgnoreCase)))
                        throw new Exception("Multiple replication destinations specified with DBGUID " + dbguid + " and URL " + url);

                    // An element named just DATASET_ gives an empty DBGUID and is skipped.
                    if (!string.IsNullOrEmpty(dbguid))
                    {
                        CustomReplicationDestination thisCustomDest = new CustomReplicationDestination
                        {
                            DBGUID = dbguid,
                            DestinationURL = url,
                            ProviderName = ProviderName
                        };
                        returnList.Add(thisCustomDest);
                    }
                }
            }

            return returnList;
        }

        public void SaveCustomReplicationDestinations (List<CustomReplicationDestination> customDestinations)
        {
            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SECTION);
            if (thisEl != null)
                thisEl.Remove();

            if (customDestinations.Count > 0)
            {
                thisEl = new XElement(eFileStoreLib.CONFIG_CLIENT_REPLICATION_SECTION);
                foreach (CustomReplicationDestination cd in customDestinations)
                {
                    // The DBGUID is written in its given case after the DATASET_ prefix, which
                    // also keeps the element name starting with a letter;
                    // GetCustomReplicationDestinations reads it back upper-cased.
                    XElement xCustomDest = new XElement("DATASET_" + cd.DBGUID);
                    xCustomDest.Value = cd.DestinationURL;
                    if (!string.IsNullOrEmpty(cd.ProviderName))
                        xCustomDest.Add(new XAttribute(eFileStoreLib.CONFIG_CLIENT_REPLICATION_PROVIDERNAME, cd.ProviderName));
                    thisEl.Add(xCustomDest);
                }

                xDoc.Add(thisEl);
            }

            xDoc.Save(FsFile);
        }


    }
}
