using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace AppRole
{
    /// <summary>
    /// 加密解密（DES，8位密钥）
    /// </summary>
    public class Jiami
    {
        /// <summary>
        /// 加密，返回十六进制文本
        /// </summary>
        /// <param name="text">明文</param>
        /// <param name="key">8位密钥</param>
        /// <returns></returns>
        public string Encrypt(string text, string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Encoding.ASCII.GetBytes(key);
            des.IV = Encoding.ASCII.GetBytes(key);
            byte[] data = Encoding.UTF8.GetBytes(text);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(data, 0, data.Length);
            cs.FlushFinalBlock();
            StringBuilder sb = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 解密，不是用该密钥加密的文本抛出异常
        /// </summary>
        /// <param name="text">十六进制密文</param>
        /// <param name="key">8位密钥</param>
        /// <returns></returns>
        public string Decrypt(string text, string key)
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = Encoding.ASCII.GetBytes(key);
            des.IV = Encoding.ASCII.GetBytes(key);
            if (text.Length == 0 || text.Length % 16 != 0)
            {
                throw new FormatException("密文长度错误");
            }
            byte[] data = new byte[text.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            }
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(data, 0, data.Length);
            cs.FlushFinalBlock();
            return Encoding.UTF8.GetString(ms.ToArray());
        }
    }
}
