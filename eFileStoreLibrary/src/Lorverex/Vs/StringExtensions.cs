/*
 * Extension methods on string for checking email addresses and phone numbers, converting to and
 * from SecureString, and testing for a substring with a chosen comparison. Email checking uses a
 * private helper that first converts the domain to its ASCII form and then matches the whole
 * address against a pattern. The helper carries a flag between those two steps, so a new one is
 * made for each call.
 */
using System;
using System.Security;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Globalization;


namespace Lorverex.Vs
{
    public static class StringExtensions
    {
        private class EmailValidator
        {
            private bool bInvalidEmailAddress { get; set; }

            public bool IsValidEmailAddress(string value)
            {
                this.bInvalidEmailAddress = false;
                if (string.IsNullOrEmpty(value))
                    return false;

                // The pattern matches from the first @ to the end, so group 1 is the @ and group 2
                // is the whole domain, which DomainMapper replaces with its IDN ASCII form.
                value = Regex.Replace(value, @"(@)(.+)$", new MatchEvaluator(this.DomainMapper), RegexOptions.None);

                if (this.bInvalidEmailAddress)
                    return false;

                return Regex.IsMatch(value, EMAIL_REGEX, RegexOptions.IgnoreCase);
            }

            private string DomainMapper(Match match)
            {
                IdnMapping idn = new IdnMapping();
                string domainName = match.Groups[2].Value;
                try
                {
                    domainName = idn.GetAscii(domainName);
                }
                catch (ArgumentException)
                {
                    // A domain that IdnMapping rejects sets the flag, which makes
                    // IsValidEmailAddress return false before the regex runs.
                    this.bInvalidEmailAddress = true;
                }

                return match.Groups[1].Value + domainName;
            }

            private const string EMAIL_REGEX = @"^[a-zA-Z0-9!#$%'\*\+\-/=\?\^_`\{\|\}~]+(\.[a-zA-Z0-9!#$%'\*\+\-/=\?\^_`\{\|\}~]+)*@[a-zA-Z0-9][a-zA-Z0-9\-]{0,61}[a-zA-Z0-9]{0,61}(\.[a-zA-Z0-9][a-zA-Z0-9\-]{0,61}[a-zA-Z0-9]{0,61})*\.[a-zA-Z]{2,63}$";
        }

        #region Email Address

        public static bool IsValidEmailAddress(this string value)
        {
            var validator = new EmailValidator();
            return validator.IsValidEmailAddress(value);
        }

        #endregion

        #region Phone Number

        public static bool IsValidPhoneNumber(this string value)
        {
            // Accepts three digit groupings, 4-3-3, 3-3-4 and 2-4-4, after either a + country code
            // of one to three digits or a leading 0 that may be bracketed. Single spaces and an x
            // extension of up to six digits are optional; for example 01234 567 890 matches the
            // first grouping.
            const string REGEX = @"^((([\+]\d{1,3}\s?\d{4}|\(?0\d{4}\)?)\s?\d{3}\s?\d{3})|(([\+]\d{1,3}\s?\d{3}|\(?0\d{3}\)?)\s?\d{3}\s?\d{4})|(([\+]\d{1,3}\s?\d{2}|\(?0\d{2}\)?)\s?\d{4}\s?\d{4}))(\s?x\d{1,6})?$";
            return Regex.IsMatch(value, REGEX);
        }

        #endregion

        #region SecureString

        public static SecureString ToSecureString(this string value)
        {
            if (value == null)
                return null;

            SecureString passwordString = new SecureString();

            if (!String.IsNullOrEmpty(value))
            {
                foreach (Char c in value)
                    passwordString.AppendChar(c);
            }

            return passwordString;
        }

        public static string ToUnsecureString(this SecureString value)
        {
            if (value == null)
                return null;

            IntPtr valuePtr = IntPtr.Zero;
            try
            {
                valuePtr = Marshal.SecureStringToGlobalAllocUnicode(value);
                return Marshal.PtrToStringUni(valuePtr);
            }
            finally
            {
                // The unmanaged copy is zeroed and freed even when the conversion throws.
                Marshal.ZeroFreeGlobalAllocUnicode(valuePtr);
            }
        }

        #endregion

        #region Contains (StringComparison)

        public static bool Contains(this string str, string substring, StringComparison comp)
        {
            if (substring == null)
                throw new ArgumentNullException("substring", "substring cannot be null.");
            else if (!Enum.IsDefined(typeof(StringComparison), comp))
                throw new ArgumentException("comp is not a member of StringComparison", "comp");

            return str.IndexOf(substring, comp) >= 0;
        }

        #endregion
    }
}
