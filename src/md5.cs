/*
 * Computes the MD5 hash of the string's UTF-8 bytes and returns it as 32 uppercase hexadecimal
 * characters, two for each of the 16 hash bytes.
 */
using System.Text;
using System.Security.Cryptography;

namespace TeklaForm
{
    class md5
    {
        /// <summary> 
        /// MD5加密方法 
        /// </summary> 
        /// <param name="str">待加密字符串</param> 
        /// <returns></returns> 
        public static string encrypt(string str)
        {
            string hex = "";
            byte[] hash = MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(str));
            for (int i = 0; i < hash.Length; i++)
            {
                hex += hash[i].ToString("X2");
            }
            return hex;
        }
    }
}
