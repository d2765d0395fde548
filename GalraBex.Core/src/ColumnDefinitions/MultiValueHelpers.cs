/*
 * Extension methods that convert between separator-delimited strings and integer or string
 * sequences. Parsing splits on the separator and drops empty entries. Both collection methods sort
 * ascending, so input order is not kept. Formatting builds the string through StringHelper calls
 * and can substitute a caller-given deleteCommandText when the result is blank.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Talnetro.Core.Converters;
using Talnetro.Core.StringHelpers;

namespace GalraBex.Core.ColumnDefinitions
{
    public static class MultiValueHelpers
    {
        public static string[] ConvertFromMultiValueStringToStringArray(this string stringToConvert, char seperator = ';')
        {
            if (string.IsNullOrWhiteSpace(stringToConvert))
            {
                // Blank input comes back as a one-element array holding the input itself, which
                // may be null; non-blank ";a;;b;" gives ["a","b"].
                return new[] { stringToConvert };
            }

            var splitted = stringToConvert.Split(new[] {seperator}, StringSplitOptions.RemoveEmptyEntries);
            return splitted;
        }

        public static Collection<int> ConvertFromStringToIntegerCollection(this
            object objectToConvert, char seperator = ';')
        {
            var result = new Collection<int>();
            if (objectToConvert == null)
            {
                return result;
            }

            if (objectToConvert == DBNull.Value)
            {
                return result;
            }
            var words = objectToConvert.ToString()
                                     .Split(new[] {seperator}, StringSplitOptions.RemoveEmptyEntries);
            foreach (var word in words)
            {
                result.Add(ConvertHelper.ConvertToInteger(word));
            }

            // Duplicates are kept: "5;2;5" becomes 2, 5, 5.
            result = new Collection<int>(result.OrderBy(find => find).ToList());
            return result;
        }

        public static string ConvertFromIntegerCollectionToString(this
            Collection<int> objectToConvert, char seperator = ';', string deleteCommandText = null)
        {
            var result = string.Empty;
            if (objectToConvert == null)
            {
                return result;
            }

            // Sorting builds a new collection, so the caller's collection keeps its order.
            objectToConvert =
                new Collection<int>(
                    objectToConvert.OrderBy(find => find)
                                 .ToList());

            foreach (var word in objectToConvert)
            {
                result += StringHelper.AddAtBeginning(word.ToString(), seperator.ToString());
            }

            result = StringHelper.AddWhenNotEmpty(result, seperator.ToString());

            // Only a blank built string is replaced; a null collection returns early with an empty
            // string and never gets deleteCommandText.
            if (string.IsNullOrWhiteSpace(result) && (string.IsNullOrWhiteSpace(deleteCommandText) == false))
            {
                result = deleteCommandText;
            }

            return result;
        }

        public static string ConvertFromIntegerToMultiValueString(this
            int objectToConvert, char seperator = ';', string deleteCommandText = null)
        {
            // Wraps the value as a non-null int? and reuses that overload.
            return ConvertFromIntegerToMultiValueString(new int?(objectToConvert), seperator, deleteCommandText);
        }

        public static string ConvertFromIntegerToMultiValueString(this
            int? objectToConvert, char seperator = ';', string deleteCommandText = null)
        {
            var result = string.Empty;
            // Null returns an empty string before deleteCommandText is considered.
            if (objectToConvert == null)
            {
                return result;
            }

            result += StringHelper.AddAtBeginning(objectToConvert.ToString(), seperator.ToString());

            result = StringHelper.AddWhenNotEmpty(result, seperator.ToString());

            if (string.IsNullOrWhiteSpace(result) && (string.IsNullOrWhiteSpace(deleteCommandText) == false))
            {
                result = deleteCommandText;
            }

            return result;
        }
    }
}
