using System;

namespace Wp7EasyBackup.Helpers
{
    public static class BasicStringExtensions
    {
        /// <summary>
        /// Uses the machine's default ANSI code page, so the bytes differ between systems and
        /// characters it cannot map are lost.
        /// </summary>
        public static byte[] ToByteArray(this string data)
        {
            return System.Text.Encoding.Default.GetBytes(data);
        }

        /// <summary>
        /// Null or empty items are skipped, and the separator follows every kept item, the last
        /// included. {"a", "", "b"} with "," gives "a,b,".
        /// </summary>
        public static string ToStringList(this string[] thisString, string separator)
        {
            string output = string.Empty;

            foreach (var item in thisString)
            {
                if(!string.IsNullOrEmpty(item))
                    output += item + separator;
            }

            return output;
        }

        /// <summary>
        /// Converts a string into an Int32
        /// </summary>
        /// <param name="data">Data String</param>
        /// <returns>32 bit number that was contained in the string</returns>
        public static Int32 ToInt32(this string data)
        {
            // Parses with the current culture. It throws on null, a bad format or an out-of-range
            // value, as do the other parse helpers below.
            return Int32.Parse(data);
        }

        public static Int64 ToInt64(this string data)
        {
            return Int64.Parse(data);
        }

        public static Int16 ToInt16(this string data)
        {
            return Int16.Parse(data);
        }

        /// <summary>
        /// Same as ToInt32.
        /// </summary>
        public static Int32 ToInt(this string data)
        {
            return Int32.Parse(data);
        }

        public static Single ToSingle(this string data)
        {
            return Single.Parse(data);
        }

        /// <summary>
        /// Same as ToSingle.
        /// </summary>
        public static Single ToFloat(this string data)
        {
            return Single.Parse(data);
        }

        public static Double ToDouble(this string data)
        {
            return Double.Parse(data);
        }

        public static TimeSpan ToTimeSpan(this string data)
        {
            return TimeSpan.Parse(data);
        }

        public static DateTime ToDateTime(this string data)
        {
            return DateTime.Parse(data);
        }
        
        /// <summary>
        /// Extracts a data from the middle of a string. If any of the match strings is empty, string.empty is returned.
        /// </summary>
        /// <param name="thisString">String to extract from</param>
        /// <param name="firstEncounterMatch">String to indicate the beginning of the extraction</param>
        /// <param name="secondEncounterMatch">String to indicate the end of the extraction</param>
        /// <returns></returns>
        public static string Extract(this string thisString, string firstEncounterMatch, string secondEncounterMatch)
        {
            return Extract(thisString, firstEncounterMatch, secondEncounterMatch, 0);
        }

        /// <summary>
        /// Extracts a data from the middle of a string. If any of the match strings is empty, string.empty is returned.
        /// </summary>
        /// <param name="thisString">String to extract from</param>
        /// <param name="firstEncounterMatch">String to indicate the beginning of the extraction</param>
        /// <param name="secondEncounterMatch">String to indicate the end of the extraction</param>
        /// <param name="startIndex">Search start position</param>
        /// <returns></returns>
        public static string Extract(this string thisString, string firstEncounterMatch, string secondEncounterMatch, int startIndex)
        {
            // Test for the empty string condition
            if(string.IsNullOrEmpty(thisString))
                 return string.Empty;
            
            // Worked example: "Progress: 42%" with ": " and "%". The first marker is at 8, the
            // text starts at 10 and "%" is at 12, so the result is "42". Adjacent markers give
            // length 0 and an empty result. A null marker throws here.
            int inputStringLength = thisString.Length;
            int firstMatchLength = firstEncounterMatch.Length;
            int secondMatchLength = secondEncounterMatch.Length;
            
            int firstMatch = thisString.IndexOf(firstEncounterMatch, startIndex);
            if (firstMatch < 0)
                return string.Empty;
            // IndexOf compares with the current culture. A missing end marker gives -1, which
            // makes the length negative and the result empty.
            int secondMatch = thisString.IndexOf(secondEncounterMatch, firstMatch + firstMatchLength);
            
            // If the second pattern is empty then select everything
            if (secondMatchLength == 0)
                secondMatch = inputStringLength;
            
            // Test also the known dead conditions and return empty string if found
            if ((firstMatch + firstMatchLength) < 0 || inputStringLength < (secondMatch - (firstMatch + firstMatchLength)) ||
                (secondMatch - (firstMatch + firstMatchLength)) < 1)
                return string.Empty;

            // Success :)
            return thisString.Substring((firstMatch + firstMatchLength), (secondMatch - (firstMatch + firstMatchLength))); 
        }

        /// <summary>
        /// Extracts a data from the right side of a string. If any of the match strings is empty, string.empty is returned.
        /// </summary>
        /// <param name="data">String to extract from</param>
        /// <param name="firstEncounterMatch">String which the extraction should terminate at</param>
        /// <returns></returns>
        public static string ExtractFromRight(this string data, string firstEncounterMatch)
        {
            // Test for the empty string condition
            if(firstEncounterMatch.Length > data.Length)
                return string.Empty;

            // Incremeant for the string
            for (int i = 0; i < data.Length; i++)
            {
                // Scans from the right and returns what follows the rightmost occurrence. "a/b/c"
                // with "/" gives "c". No occurrence, or one at the very end, gives an empty
                // string.
                if (Left(Right(data, firstEncounterMatch.Length + i), firstEncounterMatch.Length).Equals(firstEncounterMatch))
                {
                    return Right(data, i);
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the left part of the term
        /// </summary>
        public static string Left(this string data, int index)
        {
            // A negative index is not caught and throws.
            if (index > data.Length)
                return string.Empty;

            return data.Substring(0, index);
        }

        /// <summary>
        /// Returns the right part of the term
        /// </summary>
        public static string Right(this string data, int index)
        {
            if (index > data.Length)
                return string.Empty;

            // Takes index characters from the end, so "abcd" with 2 gives "cd".
            return data.Substring(data.Length - index, index);
        }

        /// <summary>
        /// Converts the string to the specified encoding type
        /// </summary>
        /// <param name="text"></param>
        /// <param name="fromEncoding"></param>
        /// <param name="toEncoding"></param>
        /// <returns></returns>
        public static string ToEncoding(string text, System.Text.Encoding fromEncoding, System.Text.Encoding toEncoding)
        {
            // Characters the target encoding cannot represent are replaced by its fallback, so the
            // round trip can lose text.
            byte[] sourceEncodedUnicode = fromEncoding.GetBytes(text);
            byte[] destinationEncoded = System.Text.Encoding.Convert(fromEncoding, toEncoding, sourceEncodedUnicode);

            return toEncoding.GetString(destinationEncoded);
        }

        /// <summary>
        /// Converts the specified string to the requested encoding. The base encoding for the convertion is unicode (UTF16).
        /// </summary>
        /// <param name="text"></param>
        /// <param name="toEncoding"></param>
        /// <returns></returns>
        public static string ToEncoding(string text, System.Text.Encoding toEncoding)
        {
            // Encoding.Unicode is UTF-16 little-endian, the in-memory form of .NET strings.
            return ToEncoding(text, System.Text.Encoding.Unicode, toEncoding);
        }
    }
}
