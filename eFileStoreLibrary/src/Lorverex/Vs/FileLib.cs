using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Web;
using System.Text.RegularExpressions;

namespace Lorverex.Vs
{
    /// <summary>
    /// Helpers for creating uniquely named files or folders, reading files, and sending them as
    /// downloads.
    /// </summary>
    public class FileLib
    {

        /// <summary>
        /// A null or empty extension becomes "TMP", so these overloads always create a file, never
        /// a folder.
        /// </summary>
        public static string CreateUniqueFile(string sDirectory, string sPrefix, string sExtension)
        {
            return CreateUniqueFileOrDirectory(sDirectory, sPrefix, StrLib.IsNull(sExtension) ? "TMP" : sExtension);
        }

        public static string CreateUniqueFile(string sDirectory, string sPrefix, string sExtension, int nPadZero)
        {
            return CreateUniqueFileOrDirectory(sDirectory, sPrefix, StrLib.IsNull(sExtension) ? "TMP" : sExtension, nPadZero);
        }

        /// <summary>
        /// Counter width defaults to 3 digits.
        /// </summary>
        public static string CreateUniqueFileOrDirectory(string sDirectory, string sPrefix, string sExtension)
        {
            return CreateUniqueFileOrDirectory(sDirectory, sPrefix, sExtension, 3);
        }

        /// <summary>
        /// Tries Directory\Prefix + zero-padded counter + extension, counting up from 0, and
        /// creates the first name not in use. For example, "Scan" and "pdf" give Scan000.pdf, then
        /// Scan001.pdf. An empty extension creates a folder instead. The full path is returned.
        /// </summary>
        public static string CreateUniqueFileOrDirectory(string sDirectory, string sPrefix, string sExtension, int nPadZero)
        {
            sDirectory = sDirectory == null ? "" : sDirectory;
            sPrefix = sPrefix == null ? "" : sPrefix;
            sExtension = sExtension == null ? "" : sExtension;


            string sReturnVal = "";

            string sBaseName = sPrefix.Trim();
            if (sDirectory == "" || !Directory.Exists(sDirectory))
            {
                throw new Exception("Invalid directory name '" + sDirectory + "' [GetUniqueFileName]");
            }

            // nPadZero must be 1 to 9. With 0 the string is empty and Convert.ToInt32 rejects it;
            // ten nines overflow Int32. A width of 3 allows counters up to 999.
            int nMaxVal = Convert.ToInt32(new string('9', nPadZero));
            int nCnt = 0;

            // An empty or blank prefix becomes "TMP".
            if (sBaseName == "")
            {
                sBaseName = "TMP";
            }
            // "pdf" and ".pdf" give the same result.
            if (sExtension != "" && sExtension.IndexOf('.') != 0)
            {
                sExtension = "." + sExtension;
            }
            if (sExtension != "")
            {
                while (File.Exists(StrLib.AddTailSlash(sDirectory) + sBaseName + StrLib.PadZero(nCnt, nPadZero) + sExtension))
                {
                    if (nCnt > nMaxVal)
                    {
                        throw new Exception("Failed to create unique file in: " + StrLib.AddTailSlash(sDirectory) + "\nPrefix: " + sPrefix + "\nExtension: " + sExtension + "\nTo many unique files exist.");
                    }
                    nCnt++;
                }
                sReturnVal = StrLib.AddTailSlash(sDirectory) + sBaseName + StrLib.PadZero(nCnt, nPadZero) + sExtension;
                // Writing empty text creates the file now, so the name is taken before it is
                // returned.
                File.WriteAllText(sReturnVal, "");
            }
            else
            {
                while (Directory.Exists(StrLib.AddTailSlash(sDirectory) + sBaseName + StrLib.PadZero(nCnt, nPadZero)))
                {
                    if (nCnt > nMaxVal)
                    {
                        throw new Exception("Failed to create unique folder in: " + StrLib.AddTailSlash(sDirectory) + "\nTo many unique folders exist.");
                    }
                    nCnt++;
                }
                sReturnVal = StrLib.AddTailSlash(sDirectory) + sBaseName + StrLib.PadZero(nCnt, nPadZero);
                Directory.CreateDirectory(sReturnVal);
            }
            return sReturnVal;
        }



        public static bool HasFullControl(string sDirectory)
        {
            NTAccount ntAccount = new NTAccount("NETWORKSERVICE");
            IdentityReference sid = ntAccount.Translate(typeof(SecurityIdentifier));

            DirectoryInfo dInfo = new DirectoryInfo(sDirectory);
            AuthorizationRuleCollection rules = dInfo.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
            foreach (FileSystemAccessRule rule in rules)
            {
                if (rule.IdentityReference == sid && rule.FileSystemRights == FileSystemRights.FullControl)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the whole file into memory. The length is cast to int, so files must be under 2
        /// GB.
        /// </summary>
        public static byte[] ReadOpenFile(string filePath)
        {
            byte[] buffer;
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            try
            {
                int length = (int)fileStream.Length;  // get file length
                buffer = new byte[length];            //create buffer
                int count,                            // actual number of bytes read
                    sum = 0;                        // total number of bytes read

                // read until Read method returns 0 (end of the stream has been reached)
                while ((count = fileStream.Read(buffer, sum, length - sum)) > 0)
                    sum += count; // sum is a bufferOffset for next reading
            }
            finally
            {
                fileStream.Close();
            }
            return buffer;
        }

        /// <summary>
        /// Must run inside an ASP.NET request, since it uses HttpContext.Current. The whole file is
        /// loaded into memory before sending.
        /// </summary>
        public static void RedirectResponseToFile(string Filename)
        {

            byte[] b = ReadOpenFile(Filename);
            FileInfo myFile = new FileInfo(Filename);

            HttpResponse response = HttpContext.Current.Response;
            // Drops any output already buffered, so the response holds only the file bytes.
            response.Clear();
            response.ContentType = "application/octet-stream";
            response.AppendHeader("Content-Length", myFile.Length.ToString()); 
            response.AppendHeader("content-disposition", "attachment; filename=" + StrLib.QuotedStr(Path.GetFileName(Filename)));
            response.BinaryWrite(b);
            // Response.End ends the request by throwing ThreadAbortException, so code after this
            // call in the same request does not run.
            response.End();
        }


    }


    /// <summary>
    /// A list of strings that can be read or set as one block of text.
    /// </summary>
    [Serializable()]
    public class StringList : List<string>
    {
        /// <summary>
        /// Every item is followed by CrLf, the last one included: ["a","b"] gives "a\r\nb\r\n".
        /// </summary>
        public string Text
        {
            get
            {
                string sRet = "";
                foreach (string s in this)
                {
                    sRet = sRet + s + StrLib.CrLf;
                }
                return sRet;
            }
            // Setting clears the list first, so the new text replaces the items rather than adding
            // to them. A null value throws at Trim.
            set
            {
                this.Clear();
                int nPos = 0;
                value = value.Trim();
                string sVal = "";
                while (nPos <= value.Length)
                {
                    if (sVal != "")
                    {
                        if (nPos == value.Length || value[nPos] == '\r' || value[nPos] == '\n')
                        {
                            this.Add(sVal);
                            sVal = "";
                            continue;  //move onto next char in string
                        }
                    }

                    // Line breaks end an item and are never part of one, so CRLF, CR and LF all
                    // split the same way and blank lines are skipped.
                    if (nPos < value.Length && value[nPos] != '\r' && value[nPos] != '\n')
                    {
                        sVal = sVal + value[nPos];
                    }

                    nPos++;
                }
            }
        }
    }

    public static class StrLib
    {

        public const string CrLf = "\r\n";

        public static string StandardiseCrLFs (string Input)
        {
            // Order matters. CRLF is collapsed to CR first so it is not doubled, then lone LF
            // becomes CR, then every CR becomes CRLF. "a\nb\r\nc\rd" ends with CRLF between every
            // line.
            return Input.Replace(CrLf, "\r").Replace("\n", "\r").Replace("\r", CrLf);  
        }

        #region "delimited strings"

        /// <summary>
        /// Adds a tail char to a string if the last char is not already the tailchar
        /// </summary>
        public static string AddTailChar(string sValue, char cChar)
        {
            string sReturnVal = sValue;
            if (!string.IsNullOrEmpty(sValue))
            {
                // Null or empty input is returned unchanged, so AddTailSlash("") stays "". A '\0'
                // cChar turns the method into a no-op.
                if (cChar != 0 && sValue[sValue.Length - 1] != cChar)
                {
                    sReturnVal = sReturnVal + cChar;
                }
            }
            return sReturnVal;
        }

        /// <summary>
        ///Adds a tail backslash to a string if the last char is not already a backslash 
        /// </summary>
        public static string AddTailSlash(this string sValue)
        {
            return AddTailChar(sValue, '\\');
        }
        /// <summary>
        /// Removes a tail char from a string if it is the tail char
        /// </summary>
        public static string RemoveTailChar(string sValue, char cChar)
        {
            string sReturnVal = sValue;
            if (!string.IsNullOrEmpty(sValue))
            {
                // Removes only one trailing occurrence: "ab//" with '/' gives "ab/".
                if (cChar != 0 && sValue[Length(sValue) - 1] == cChar)
                {
                    sReturnVal = sValue.Remove(Length(sValue) - 1, 1);
                }
            }
            return sReturnVal;
        }

        /// <summary>
        /// Removes a tail string from a string if it is the tail string
        /// </summary>
        public static string RemoveTailStr(string sValue, string sRemoveStr, bool bCaseSensitive)
        {
            string sReturnVal = sValue;
            if (!string.IsNullOrEmpty(sValue) && !string.IsNullOrEmpty(sRemoveStr))
            {
                bool b;
                // EndsWith(string) compares with the current culture, while the other branch
                // compares ordinally.
                if (bCaseSensitive)
                {
                    b = sReturnVal.EndsWith(sRemoveStr);
                }
                else
                {
                    b = sReturnVal.EndsWith(sRemoveStr, StringComparison.OrdinalIgnoreCase);
                }

                if (b)
                {
                    sReturnVal = StrLib.LeftStr(sReturnVal, sReturnVal.Length - sRemoveStr.Length);
                }
            }
            return sReturnVal;
        }
        #endregion

        #region String stuff


        /// <summary>
        /// Return leftmost n characters of a string  
        /// </summary>
        public static string LeftStr(this string sText, int nLength)
        {
            if (sText == null)
            {
                return null;
            }
            else if (nLength <= 0 || sText.Length == 0)
            {
                return "";
            }
            else
            {
                return sText.Substring(0, Math.Min(nLength, sText.Length));
            }
        }

        /// <summary>
        /// Return rightmost n characters of a string  
        /// </summary>
        public static string RightStr(string sText, int nLength)
        {
            // Same rules as LeftStr, taken from the end: ("abcdef", 2) gives "ef".
            if (sText == null)
            {
                return null;
            }
            else if (nLength <= 0 || sText.Length == 0)
            {
                return "";
            }
            else if (sText.Length <= nLength)
            {
                return sText;
            }
            else
            {
                return sText.Substring(sText.Length - nLength, nLength);
            }
        }

        [Obsolete("You should use the native \"Path.ChangeExtension(FileName, Extension)\" method", false)]
        public static string ChangeFileExt(string AFileName, string Extension)
        {
            // Extension is appended as given, so it needs its own dot: ("report.txt", ".pdf")
            // gives "report.pdf". A name without a dot just gets the extension added.
            int I = AFileName.LastIndexOf('.');
            if (I == -1 || AFileName[I] != '.')
                I = AFileName.Length;
            return AFileName.Substring(0, I) + Extension;
        }


        /// <summary>
        /// A null Leave returns the source unchanged, but an empty array returns "". The string
        /// overload returns "" for both.
        /// </summary>
        public static string LeaveOnly(string sSource, char[] Leave)
        {
            if (Leave == null)
            {
                return sSource;
            }
            else if (Leave.Length == 0)
            {
                return "";
            }

            return LeaveOnly(sSource, new string(Leave));

        }
        /// <summary>
        /// Keeps only the characters found in Leave, in their original order: ("a1b2",
        /// "0123456789") gives "12". A null source gives null.
        /// </summary>
        public static string LeaveOnly(string sSource, string Leave)
        {
            string sReturnVal = "";
            if (sSource == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(Leave))
            {
                return sReturnVal;
            }


            for (int i = 0; i < sSource.Length; i++)
            {
                if (Leave.IndexOf(sSource[i]) > -1)
                {
                    sReturnVal = sReturnVal + sSource[i];
                }
            }
            return sReturnVal;
        }

        public static string LeaveOnlyAlphaNum(string sSource)
        {
            // Keeps only ASCII letters and digits, so accented letters are removed too. A null
            // source throws.
            Regex keepOnly = new Regex("[^a-zA-Z0-9]");
            return keepOnly.Replace(sSource, string.Empty);
            
        }

        /// <summary>
        /// Preserves Spaces
        /// </summary>
        public static string LeaveOnlyAlphaNumAndSpaces(string sSource)
        {
            Regex keepOnly = new Regex("[^a-zA-Z0-9 ]");
            return keepOnly.Replace(sSource, string.Empty);

        }



        /// <summary>
        /// Only null and "" count as null; whitespace does not.
        /// </summary>
        public static bool IsNull(this string value)
        {
            if (value == null || value == "")
                return true;
            else
                return false;
        }

        public static string IfNull(string value, string sTrue, string sFalse)
        {
            if (value == null || value == "")
                return sTrue;
            else
                return sFalse;
        }

        public static string IfNullDefault(string value, string sDefault)
        {
            if (value == null || value == "")
                return sDefault;
            else
                return value;
        }

        /// <summary>
        /// A false value always yields the default, so with a default of true this always returns
        /// true.
        /// </summary>
        public static bool IfNullDefault(bool value, bool bDefault)
        {
            if (!value)
                return bDefault;
            else
                return value;
        }

        public static string NullSafe(string value)
        {
            if (value == null)
                return "";
            else
                return value;
        }



        /// <summary>
        /// Null and "" are treated as equal to each other.
        /// </summary>
        public static bool Equal(string valueA, string valueB)
        {
            return (valueA == valueB) || (IsNull(valueA) && IsNull(valueB));
        }




        /// <summary>
        /// Cleans a filename for saving to operating systems - replaces (\/:*"<>|;=,[]) with ''
        /// </summary>
        /// <param name="sFilename"></param>
        /// <returns></returns>
        public static string CleanFileName(string sFilename)
        {
            char[] charsToRemove = { '\\', '/', ':', '*', '"', '<', '>', '|', ';', '=', ',', '[', ']' };

            if (!string.IsNullOrEmpty(sFilename))
            {
                foreach (char cChar in charsToRemove)
                {
                    // Each listed character is first turned into '\0', then all '\0' are removed
                    // in one pass. Any '\0' already in the name is removed as well. "a:b*c" gives
                    // "abc".
                    sFilename = sFilename.Replace(cChar, '\0');
                }
                sFilename = sFilename.Replace("\0", "");
            }

            return sFilename;
        }






        /// <summary>
        /// Creates a GUID and removes the hyphens and braces around it
        /// </summary>
        /// <returns>A 32 character GUID string without hyphens or braces</returns>
        public static string GenerateGUID()
        {
            return Guid.NewGuid().ToString("N");
        }



        /// <summary>
        /// Null counts as "". Strings already nLen or longer are returned as they are, never cut.
        /// </summary>
        public static string PadZero(string sString, int nLen)
        {
            if (sString == null)
            {
                sString = "";
            }
            while (sString.Length < nLen)
            {
                sString = "0" + sString;
            }
            return sString;
        }

        /// <summary>
        /// A negative number gets one digit fewer because the sign takes a place. The result is cut
        /// to the rightmost nLen characters: (7,3) gives "007", (-7,3) gives "-07", (1234,3) gives
        /// "234".
        /// </summary>
        public static string PadZero(int nVal, int nLen)
        {
            if (nLen <= 0)
            {
                return "";
            }

            string sMask = "";

            if (nVal < 0)
            {
                //if a negative number then one less char
                sMask = sMask.PadLeft((nLen - 1), '0');
            }
            else
            {
                sMask = sMask.PadLeft(nLen, '0');
            }

            return RightStr(nVal.ToString(sMask), nLen);
        }

        #endregion

        public static StringList SplitStr(string sString, string sSep)
        {
            return SplitStr(sString, new string[] { sSep });
        }
        /// <summary>
        /// Null gives null and "" gives an empty list. Pieces made only of whitespace are dropped,
        /// but kept pieces are not trimmed: "a, b,," on "," gives ["a", " b"].
        /// </summary>
        public static StringList SplitStr(string sString, string[] separators)
        {
            if (sString == null)
                return null;

            StringList tmpStrList = new StringList();

            if (sString == "")
                return tmpStrList;


            foreach (string s in sString.Split(separators, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!string.IsNullOrEmpty(s.Trim()))
                {
                    tmpStrList.Add(s);
                }
            }
            return tmpStrList;
        }

        /// <summary>
        /// Converts a .net StrList to a delimited string
        /// </summary>
        public static string StrListToStr(StringList StrList, string sSep, bool bRemoveTailSep)
        {
            // Text ends each item with CrLf, so the result ends with sSep unless it is removed:
            // ["a","b"] with "," gives "a,b,". The tail separator is matched ignoring case.
            string sReturnVal = StrList.Text.Replace(CrLf, sSep);
            if (bRemoveTailSep) sReturnVal = RemoveTailStr(sReturnVal, sSep, false);
            return sReturnVal;
        }

        #region "Wrapped"


        /// <summary>
        /// Returns true if the string starts with an opening and ends with a closing round bracket
        /// </summary>
        public static bool IsBracketed(string sValue)
        {
            return IsWrappedByChars(sValue, '(', ')');
        }

        public static bool IsWrappedByChars(string sValue, char cStart, char cEnd)
        {
            // Needs at least two characters, so "()" counts as wrapped. Null throws.
            return ((sValue.Length > 1) && sValue[0] == cStart && sValue[sValue.Length - 1] == cEnd);
        }

        /// <summary>
        /// Wraps a string in brackets
        /// </summary>
        public static string AddBrackets(string sValue)
        {
            return AddWrapChars(sValue, '(', ')');
        }


        public static string AddWrapChars(string sValue, char cStart, char cEnd)
        {
            // Checks only the first and last characters, so "(a) (b)" is left as it is.
            if (IsWrappedByChars(sValue, cStart, cEnd))
            {
                return sValue;
            }
            else
            {
                return cStart.ToString() + sValue + cEnd.ToString();
            }

        }

        /// <summary>
        /// <para>Remove leading and trail brackets from a string </para>
        /// <para>(i.e. "(some string)" returns "some string")</para>
        /// </summary>
        public static string RemoveBrackets(string sValue)
        {
            return RemoveWrapChars(sValue, '(', ')');
        }




        public static string RemoveWrapChars(string sValue, char cStart, char cEnd)
        {
            if (IsWrappedByChars(sValue, cStart, cEnd))
            {
                // Removes one pair only: "((a))" gives "(a)".
                return sValue.Substring(1, sValue.Length - 2);
            }
            else
            {
                return sValue;
            }
        }
        #endregion

        /// <summary>
        /// Returns the position of a substring in string returns 0 if not found
        /// </summary>
        public static int Pos(string SubStr, string aStr)
        {
            if (SubStr == null || aStr == null || SubStr.Length == 0 || aStr.Length == 0)
            {
                return 0;
            }
            else
            {
                return aStr.IndexOf(SubStr) + 1;
            }
        }

        public static string UpperCase(string S)
        {
            if (S == null)
            {
                return "";
            }
            else
            {
                return S.ToUpper();
            }
        }

        /// <summary>
        /// Deletes characters from a string
        /// </summary>
        /// <param name="S">String to delete chars from </param>
        /// <param name="Index">First char to delete </param>
        /// <param name="Count">Number of chars to delete </param>
        public static void Delete(ref string S, int Index, int Count)
        {
            if (!string.IsNullOrEmpty(S) && Index > 0 && Index <= S.Length && Count > 0)
            {
                if ((Index + Count - 1) > S.Length)
                {
                    Count = S.Length - Index + 1;
                }
                if (Count > 0)
                {
                    S = S.Remove((Index - 1), Count);
                }
            }
        }

        /// <summary>
        /// Returns length of a string
        /// </summary>
        public static int Length(string S)
        {
            return S.Length;
        }

        /// <summary>
        /// StartIndex is 1-based and a length past the end returns the rest: ("abcdef",3,2) gives
        /// "cd", ("abcdef",5,9) gives "ef".
        /// </summary>
        public static string Copy(string Source, int StartIndex, int length)
        {
            if (Source == null || StartIndex < 1 || StartIndex > Source.Length || length < 1)
            {
                return "";
            }
            else if (StartIndex + length > Source.Length)
            {
                return Source.Substring(StartIndex - 1);
            }
            else
            {
                return Source.Substring(StartIndex - 1, length);
            }
        }



        /// <summary>
        /// Returns the substring of one string (sStr) from the first position of another string (sFrom)
        /// </summary>
        /// <param name="sStr">The string to search for sFrom in</param>
        /// <param name="sFrom">The string to search for and copy from</param>
        /// <remarks>
        /// This method calls the overloads with the parameters as:
        ///     bIncludeFrom SET TO false
        ///     bCaseSensitive SET TO false
        ///     bAllIfNoMatch SET TO false
        /// </remarks>
        public static string CopyFromFirst(string sStr, string sFrom)
        {
            return CopyFromFirst(sStr, sFrom, false, false, false);
        }
        /// <summary>
        /// Returns the substring of one string (sStr) from the first position of another string (sFrom)
        /// </summary>
        /// <param name="sStr">The string to search for sFrom in</param>
        /// <param name="sFrom">The string to search for and copy from</param>
        /// <param name="bIncludeFrom">If true then the string will start with the sFrom string, if false it will start after the first position of sFrom</param>
        /// <param name="bCaseSensitive">If true then it will look for sFrom as is, if false it will look for the uppercase version of sFrom</param>
        /// <param name="bAllIfNoMatch">If true and the substring (i.e. sFrom) is not found then the whole string (i.e. sStr) will be returned, 
        ///     if false an empty string will be returned</param>
        public static string CopyFromFirst(string sStr, string sFrom, bool bIncludeFrom, bool bCaseSensitive, bool bAllIfNoMatch)
        {
            int nPos;
            if (bCaseSensitive)
            {
                nPos = StrLib.Pos(sFrom, sStr);
            }
            else
            {
                // Positions are found in upper-cased copies but used to cut the original string.
                // ToUpper keeps the string length, so the positions line up.
                nPos = StrLib.Pos(StrLib.UpperCase(sFrom), StrLib.UpperCase(sStr));
            }

            if (sStr == "")
            {
                return "";
            }
            else if (sFrom == "")
            {
                return "";
            }
            else if (nPos == 0) //sFrom not found
            {
                if (bAllIfNoMatch)
                {
                    return sStr;
                }
                else
                {
                    return "";
                }
            }

            // ("key=value", "=") gives "value", or "=value" with bIncludeFrom.
            Delete(ref sStr, 1, nPos - 1);
            if (!bIncludeFrom)
            {
                Delete(ref sStr, 1, StrLib.Length(sFrom));
            }
            return sStr;
        }


        /// <summary>
        /// Returns the substring of one string (sStr) up to the first position of another string (sTo)
        /// </summary>
        /// <param name="sStr">The string to search for sTo in</param>
        /// <param name="sTo">The string to search for and copy up to</param>
        /// <remarks>
        /// This method calls the overloads with the following parameters:
        ///     bIncludeTo SET TO false
        ///     bCaseSensitive SET TO false
        ///     bAllIfNoMatch SET TO false
        /// </remarks>
        public static string CopyToFirst(string sStr, string sTo)
        {
            return CopyToFirst(sStr, sTo, false, false, false);
        }
        /// <summary>
        /// Returns the substring of one string (sStr) up to the first position of another string (sTo)
        /// </summary>
        /// <param name="sStr">The string to search for sTo in</param>
        /// <param name="sTo">The string to search for and copy up to</param>
        /// <param name="bIncludeTo">If true then the string will end with the sTo string, if false it will end at the start of the first position of sTo</param>
        /// <param name="bCaseSensitive">If true then it will look for sTo as is, if false it will look for the uppercase version of sTo</param>
        /// <param name="bAllIfNoMatch">If true and the substring (i.e. sTo) is not found then the whole string (i.e. sStr) will be returned, 
        ///     if false an empty string will be returned</param>
        public static string CopyToFirst(string sStr, string sTo, bool bIncludeTo, bool bCaseSensitive, bool bAllIfNoMatch)
        {
            int nPos;
            if (bCaseSensitive)
            {
                nPos = StrLib.Pos(sTo, sStr);
            }
            else
            {
                nPos = StrLib.Pos(StrLib.UpperCase(sTo), StrLib.UpperCase(sStr));
            }

            if (sStr == "")
            {
                return "";
            }
            else if (sTo == "")
            {
                return "";
            }
            else if (nPos == 0) //sTo not found
            {
                if (bAllIfNoMatch)
                {
                    return sStr;
                }
                else
                {
                    return "";
                }
            }

            // ("key=value", "=") gives "key", or "key=" with bIncludeTo.
            if (bIncludeTo)
            {
                return StrLib.Copy(sStr, 1, nPos - 1 + StrLib.Length(sTo));
            }
            else
            {
                return StrLib.Copy(sStr, 1, nPos - 1);
            }
        }

        /// <summary>Returns the first char of a string</summary>
        public static char Char1(string sString)
        {
            if (string.IsNullOrEmpty(sString))
            {
                return '\0';
            }
            else
            {
                return sString[0]; //first char is 0 in c# strings
            }
        }

        /// <summary>Returns the nth char of a string. 1st char is 1</summary>
        public static char CharN(string sString, int nChar)
        {
            // 1-based; a position outside the string gives '\0'.
            if (string.IsNullOrEmpty(sString) || Length(sString) < nChar || nChar < 1)
            {
                return '\0';
            }
            else
            {
                return sString[nChar - 1]; //first char is 0 in c# strings
            }
        }

        public static bool IsDigits(string sString)
        {
            if (string.IsNullOrEmpty(sString))
            {
                return false;
            }
            else
            {
                // char.IsDigit also accepts non-ASCII Unicode decimal digits, not only 0-9.
                return sString.All(char.IsDigit);
            }
        }
        /// <summary>
        /// Removes char(s)
        /// </summary>
        public static string RemoveAll(string Source, char[] Remove)
        {
            string sReturnVal = Source;

            // A null Remove array returns the source unchanged.
            if (Remove != null && !string.IsNullOrEmpty(sReturnVal))
            {
                for (int x = 0; x < Remove.Length; x++)
                {
                    sReturnVal = sReturnVal.Replace(Remove[x].ToString(), "");
                }
            }
            return sReturnVal;
        }

        /// <summary>
        /// Removes char(s)
        /// </summary>
        public static string RemoveAll(string Source, char Remove)
        {
            
            return RemoveAll(Source, new char[] { Remove });
        }

        public static string QuotedStr(string input)
        {
            return "\"" + input + "\"";
        }

    }
}
