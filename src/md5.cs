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
            string ret = str;
            string cl = "";
            byte[] s = MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(ret));
            for (int i = 0; i < s.Length; i++)
            {
                cl += s[i].ToString("X2");
            }
            return cl;
        }
    }
}
