/*
 * Gets and sets single values in an INI-style text file by loading every line, finding the key's
 * line under its section, and, for a write, saving all lines back. FindKey serves both reads and
 * writes, tracking the current section line by line and returning the first matching key's index.
 * A missing file reads as empty, so ReadValue gives the default and WriteValue creates the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Lorverex.Vs.Delphree.Lib
{
    /// <summary>
    /// Reads and writes a Windows INI file ("[section]" lines followed by "key=value" lines).
    /// Sections and keys compare without regard to case; every write saves the whole file.
    /// </summary>
    public class IniFile
    {
        private readonly string FsFile;

        public IniFile(string sFileName)
        {
            FsFile = sFileName;
        }

        public string ReadValue(string sSection, string sKey, string sDefault)
        {
            List<string> lines = ReadLines();
            int nLine = FindKey(lines, sSection, sKey);
            // The value is everything after the first '=', trimmed, so the line "Path = C:\a=b"
            // gives "C:\a=b".
            return nLine < 0 ? sDefault : lines[nLine].Substring(lines[nLine].IndexOf('=') + 1).Trim();
        }

        public void WriteValue(string sSection, string sKey, string sValue)
        {
            List<string> lines = ReadLines();
            int nLine = FindKey(lines, sSection, sKey);
            if (nLine >= 0)
            {
                // The line is rebuilt from sKey as given, so the stored key takes this call's
                // casing and loses any spacing around '='.
                lines[nLine] = sKey + "=" + sValue;
            }
            else
            {
                int nSection = lines.FindIndex(l => IsSection(l, sSection));
                if (nSection < 0)
                {
                    // A missing section is appended at the end of the file, so the loop below
                    // places the key directly after its header.
                    lines.Add("[" + sSection + "]");
                    nSection = lines.Count - 1;
                }
                // The new key goes at the end of its section, before the next section starts.
                int nEnd = nSection + 1;
                while (nEnd < lines.Count && !lines[nEnd].Trim().StartsWith("["))
                {
                    nEnd++;
                }
                lines.Insert(nEnd, sKey + "=" + sValue);
            }
            File.WriteAllLines(FsFile, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(FsFile) ? new List<string>(File.ReadAllLines(FsFile)) : new List<string>();
        }

        private static bool IsSection(string sLine, string sSection)
        {
            return string.Equals(sLine.Trim(), "[" + sSection + "]", StringComparison.OrdinalIgnoreCase);
        }

        private static int FindKey(List<string> lines, string sSection, string sKey)
        {
            bool bInSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string sLine = lines[i].Trim();
                if (sLine.StartsWith("["))
                {
                    // Every '[' line resets the flag, so only keys between a matching header and
                    // the next header count. A section that appears twice is searched in both
                    // places, and the first match wins.
                    bInSection = IsSection(sLine, sSection);
                }
                else if (bInSection && sLine.Contains("=") &&
                    string.Equals(sLine.Substring(0, sLine.IndexOf('=')).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
