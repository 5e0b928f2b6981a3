/*
 * Computes uppercase hex MD5 digests of strings and converts text to and from Base64 through a
 * named encoding, with one-argument overloads fixed to "gb2312".
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Win.Client.Common.Utilities
{
    public class MD5Helper
    {
        public static String MD5(String srcString)
        {
            MD5CryptoServiceProvider MD5Provider = new MD5CryptoServiceProvider();
            // Hashes Encoding.Default bytes, so non-ASCII input can hash differently than in
            // GetMD5, which uses UTF-8; removing dashes leaves 32 uppercase hex digits.
            string s = BitConverter.ToString(MD5Provider.ComputeHash(Encoding.Default.GetBytes(srcString)));
            s = s.Replace("-", "");
            return s;
        }

        public static String GetMD5(String myString)
        {
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(myString));
            return BitConverter.ToString(hash).Replace("-", "");
        }

        public static String EncodeBase64(String code)
        {
            return EncodeBase64("gb2312", code);
        }
        public static String EncodeBase64(String code_type, String code)
        {
            String encode = "";
            // The encoding lookup sits outside the try, so an unknown code_type throws to the
            // caller; only the Base64 step falls back to returning the input.
            byte[] bytes = Encoding.GetEncoding(code_type).GetBytes(code);
            try
            {
                encode = Convert.ToBase64String(bytes);
            }
            catch
            {
                encode = code;
            }
            return encode;
        }

        public static String DecodeBase64(String code_type, String code)
        {
            // Invalid Base64 throws here, before the try; only a failure while turning bytes into
            // text returns the Base64 string unchanged.
            byte[] bytes = Convert.FromBase64String(code);
            String decode;
            try
            {
                decode = Encoding.GetEncoding(code_type).GetString(bytes);
            }
            catch
            {
                decode = code;
            }
            return decode;

        }

        public static String DecodeBase64(String code)
        {
            return DecodeBase64("gb2312", code);
        }

    }
    
}
