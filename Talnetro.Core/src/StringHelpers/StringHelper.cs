/*
 * String extension methods that build text from optional parts, change the case of the first
 * letter, clean text for XML and HTML, and wrap long lines. Most of the joining methods treat
 * null, empty and whitespace-only strings as missing and return the other string unchanged.
 * Chained calls therefore never leave a separator hanging. The Collection overloads pass each
 * item's selected text through AddWithSeperator, so blank items are skipped rather than joined.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace Talnetro.Core.StringHelpers
{
    public static class StringHelper
    {
        /// <summary>
        /// Matches a low surrogate with no high surrogate before it, a high surrogate with no low
        /// surrogate after it, and single control or noncharacter code units. Tab, line feed and
        /// carriage return are not matched and stay, and valid surrogate pairs stay too.
        /// </summary>
        static readonly Regex _invalidXMLChars = new Regex(
        @"(?<![\uD800-\uDBFF])[\uDC00-\uDFFF]|[\uD800-\uDBFF](?![\uDC00-\uDFFF])|[\x00-\x08\x0B\x0C\x0E-\x1F\x7F-\x9F\uFEFF\uFFFE\uFFFF]",
        RegexOptions.Compiled);

        public static string RemoveInvalidXmlChars(this string currentString)
        {
            if (string.IsNullOrEmpty(currentString)) return currentString;
            return _invalidXMLChars.Replace(currentString, string.Empty);
        }

        public static string ToHtmlStringWithBreakpoints(this string currentString)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return string.Empty;
            // Only CRLF pairs become <br/>; a lone line feed is left as it is.
            return currentString.Replace("\r\n", "<br/>");
        }

        public static string AddWithSeperator(this string currentString, string stringToAdd)
        {
            // The default separator is a comma followed by a line break, so "a" and "b" give "a,",
            // a line break, then "b".
            return currentString.AddWithSeperator(stringToAdd, string.Format(",{0}", Environment.NewLine));
        }

        public static string AddWithSeperator(this string currentString, string stringToAdd, string seperator)
        {
            // A blank current string returns stringToAdd even when that is blank too, so " " with
            // "" gives "".
            if (string.IsNullOrWhiteSpace(currentString)) return stringToAdd;
            if (string.IsNullOrWhiteSpace(stringToAdd)) return currentString;
            return string.Format("{0}{1}{2}", currentString, seperator, stringToAdd);
        }

        public static string FirstLetterToLower(this string currentString)
        {
            // char.IsLower is false for anything that is not a letter, so "1abc" goes on to
            // ToLowerInvariant, which leaves it unchanged.
            if (string.IsNullOrEmpty(currentString) || char.IsLower(currentString, 0))
                return currentString;

            return char.ToLowerInvariant(currentString[0]) + currentString.Substring(1);
        }

        public static string AddWhenNotEmpty(this string currentString, string stringToAdd)
        {
            // Unlike AddAtEnd, a blank current string stays as it is and does not take the suffix,
            // so "" with ":" stays "".
            if (string.IsNullOrWhiteSpace(currentString)) return currentString;
            return string.Format("{0}{1}", currentString, stringToAdd);
        }

        public static string IfStringIsNotEmpty(this string currentString, string stringToUseWhenNotEmpty,
                                                string stringToUseWhenEmpty)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return stringToUseWhenEmpty;
            return stringToUseWhenNotEmpty;
        }

        public static string Combine(this string currentString, string newString,
                                     string combinationFormat = "{0}{1}")
        {
            if (string.IsNullOrWhiteSpace(currentString)) return newString;
            if (string.IsNullOrWhiteSpace(newString)) return currentString;
            // The current string fills {0} and the new string fills {1}. For example, "a" and "b"
            // with "{0} - {1}" give "a - b".
            return string.Format(combinationFormat, currentString, newString);
        }

        public static string AddAtBeginning(this string currentString, string stringToAdd)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return stringToAdd;
            return string.Format("{0}{1}", stringToAdd, currentString);
        }

        public static string AddWhenMissing(this string currentString, string stringToAdd)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return stringToAdd;
            if (string.IsNullOrWhiteSpace(stringToAdd)) return currentString;
            // The suffix test ignores case, so "file.TXT".AddWhenMissing(".txt") returns
            // "file.TXT" unchanged.
            if (currentString.ToLower().EndsWith(stringToAdd.ToLower()))
                return currentString;
            return string.Format("{0}{1}", currentString, stringToAdd);
        }

        public static string AddAtEnd(this string currentString, string stringToAdd)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return stringToAdd;
            return string.Format("{0}{1}", currentString, stringToAdd);
        }

        public static string FirstLetterToUpper(this string currentString)
        {
            if (string.IsNullOrEmpty(currentString) || char.IsUpper(currentString, 0))
                return currentString;

            return char.ToUpperInvariant(currentString[0]) + currentString.Substring(1);
        }

        public static string RemoveWord(this string currentString, string stringToRemove)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return currentString;
            // The test ignores case, and the cut uses the length of stringToRemove, so
            // "ReportService".RemoveWord("service") gives "Report". Only a match at the end is
            // removed.
            if (currentString.ToLower().EndsWith(stringToRemove.ToLower()))
            {
                return currentString.Substring(0, currentString.Length - stringToRemove.Length);
            }
            return currentString;
        }

        public static string ConvertToString<T>(this Collection<T> myCollection, Func<T, string> propertyToUse)
        {
            return myCollection.ConvertToString(propertyToUse, Environment.NewLine);
        }

        public static string ConvertToString<T>(this Collection<T> myCollection, Func<T, string> propertyToUse, string seperatorToUse)
        {
            return myCollection.Aggregate(string.Empty,
                                    (current, text) => current.AddWithSeperator(propertyToUse(text), seperatorToUse));
        }

        public static string AutoTextWrap(this string currentString, int maxLength=55)
        {
            if (string.IsNullOrWhiteSpace(currentString)) return currentString;
            if (currentString.Length < maxLength) return currentString;
            // Searches for the last space in the first maxLength - 1 characters. With maxLength
            // 10, "hello world again" finds a space at 5 and becomes "hello", a line break, then "
            // world again". Only one break is ever added.
            var indexOf = currentString.Substring(0, maxLength - 1).LastIndexOf(" ", StringComparison.Ordinal);
            if (indexOf == -1)
                indexOf = maxLength;

            var first = currentString.Substring(0, indexOf);
            var second = currentString.Substring(indexOf);    

            return string.Format("{0}{1}{2}", first, Environment.NewLine, second);
        }
    }
}
