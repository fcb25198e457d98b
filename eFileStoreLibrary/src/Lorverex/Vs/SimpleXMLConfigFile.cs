/*
 * Keeps settings in an XML file whose root holds an options element with one child per setting,
 * the child's text being the value. Every method reloads the whole file with XElement.Load, and
 * each write saves it straight back, so only the file path is kept between calls. Typed readers go
 * through ReadString and return the caller's default when the element is missing or its text won't
 * convert. Typed writers go through WriteString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;



namespace Lorverex.Vs
{
    /// <summary>
    /// Uses XML to read and write config values from element to value. Previously written values to an element are overwritten.
    /// </summary>
    public class SimpleXMLConfigFile
    {
        /// <summary>
        /// Full path of the XML file; subclasses read it to load sections of their own.
        /// </summary>
        protected string FsFile;

        public SimpleXMLConfigFile(string sFileName)
        {
            FsFile = sFileName;
            CreateConfigFile();
        }

        public void CreateConfigFile()
        {
            if (!Directory.Exists(Path.GetDirectoryName(FsFile)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FsFile));
            }

            if (!File.Exists(FsFile))
            {

                // A new file gets a root named sections holding an empty options element.
                // ReadString, WriteString and IsSet all dereference options, so it must be
                // present.
                XDocument xDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"),
                    new XComment("Lorverex config file"),
                    new XElement("sections", new XElement("options")));

                xDoc.Save(FsFile);
            }
        }
        public string ReadString(string sSection, string sDefaultValue)
        {
            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element("options").Element(sSection);

            if (thisEl != null)
            {
                return thisEl.Value;
            }
            else
            {
                return sDefaultValue;
            }
        }

        public Dictionary<string, string> ReadSection(string sSectionName)
        {
            return ReadSection(sSectionName, string.Empty);
        }

        public Dictionary<string, string> ReadSection(string sSectionName, string sAttributeName)
        {
            Dictionary<string, string> returnDict = new Dictionary<string, string>();

            XElement xDoc = XElement.Load(FsFile);
            // Unlike ReadString, this looks up the section directly under the root rather than
            // under options. Each child becomes one entry keyed by its element name, or by the
            // named attribute when one is given. Children lacking that attribute are skipped, and
            // a repeated key makes Dictionary.Add throw.
            XElement thisEl = xDoc.Element(sSectionName);
            if (thisEl != null)
            {
                string sKey;
                foreach (XElement x in thisEl.Elements())
                {
                    sKey = string.Empty;

                    if (string.IsNullOrEmpty(sAttributeName))
                        sKey = x.Name.ToString();
                    else
                    {
                        if (x.Attribute(sAttributeName) != null)
                            sKey = x.Attribute(sAttributeName).Value;
                    }

                    if (!string.IsNullOrEmpty(sKey)) returnDict.Add(sKey, x.Value);
                }
            }

            return returnDict;
        }

        public string ReadPath(string sSection, string sDefaultValue)
        {
            string sPath = ReadString(sSection, sDefaultValue);
            if (!StrLib.IsNull(sPath))
            {
                // Both slash forms become backslashes, a run of three backslashes is cut to two,
                // and a trailing backslash is added; for example C:/data//files becomes
                // C:\data\files\. The default value goes through the same steps.
                sPath = sPath.Replace("//", "\\");
                sPath = sPath.Replace("/", "\\");
                sPath = sPath.Replace("\\\\\\", "\\\\");
                sPath = StrLib.AddTailSlash(sPath);
            }
            return sPath;
        }

        public bool ReadBool(string sSection, bool bDefaultValue)
        {
            string sVal = ReadString(sSection, "");
            // Only the exact texts 0 and 1 count; a missing element reads as an empty string and
            // yields the default, as does any other text.
            if (sVal == "0")
                return false;
            else if (sVal == "1")
                return true;
            else
                return bDefaultValue;
        }

        public int ReadInt(string sSection, int nDefault)
        {
            string sVal = ReadString(sSection, "");
            try
            {
                return Convert.ToInt32(sVal);
            }
            catch
            {
                return nDefault;
            }
        }

        public DateTime ReadDate(string sSection, DateTime dDefault)
        {
            string sVal = ReadString(sSection, "");
            try
            {
                return Convert.ToDateTime(sVal);
            }
            catch
            {
                return dDefault;
            }
        }

        public void WriteString(string sSection, string sValue)
        {
            XElement xDoc = XElement.Load(FsFile);
            XElement optionsEl = xDoc.Element("options");
            XElement thisEl = optionsEl.Element(sSection);
            if (thisEl == null)
            {
                // A missing setting is appended as a new child of options before its value is set;
                // the name must be a valid XML name or the XElement constructor throws.
                optionsEl.Add(new XElement(sSection));
                thisEl = optionsEl.Element(sSection);
            }

            thisEl.Value = sValue;

            xDoc.Save(FsFile);

        }

        public void WriteBool(string sSection, bool bValue)
        {
            if (bValue)
            {
                WriteString(sSection, "1");
            }
            else
            {
                WriteString(sSection, "0");
            }
        }

        public void WriteInt(string sSection, int nValue)
        {
            WriteString(sSection, nValue.ToString());
        }

        public void WriteDate(string sSection, DateTime dValue)
        {
            // Only the date part is written, so a value read back by ReadDate has midnight as its
            // time.
            WriteString(sSection, dValue.ToString("yyyy-MM-dd"));
        }

        public bool IsSet(string sSection)
        {
            XElement xDoc = XElement.Load(FsFile);
            XElement thisEl = xDoc.Element("options").Element(sSection);

            return (thisEl != null);
        }
    }
}
