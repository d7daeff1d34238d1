/*
 * Wraps DES with UTF-8 strings: Encode encrypts the text and returns it as Base64, and Decode
 * reverses both steps. The UTF-8 bytes of strKey are used as both the key and the IV, so a value
 * can be decoded only with the same key string. Both methods log any exception and return null,
 * and Encode also returns null for null or empty input.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;

/// <summary>
/// 加解密模块
/// </summary>
public class DesHelper
{
    /// <summary>
    /// 客户端密钥
    /// </summary>
    public static string ClientDesKey = "CHANGEME";

    /// <summary>
    /// 加密数据
    /// </summary>
    public static string Encode(string strData, string strKey)
    {
        if (string.IsNullOrEmpty(strData))
            return null;

        try
        {
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();

            byte[] bytes = Encoding.UTF8.GetBytes(strData);
            // DES needs the key and the IV to be exactly 8 bytes after UTF-8 encoding; any other
            // length throws here, and the catch below returns null.
            provider.Key = Encoding.UTF8.GetBytes(strKey);
            provider.IV = Encoding.UTF8.GetBytes(strKey);
            MemoryStream stream = new MemoryStream();

            CryptoStream cryptoStream = new CryptoStream(stream, provider.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock writes the last padded block. MemoryStream.ToArray still works after
            // the stream is closed.
            cryptoStream.FlushFinalBlock();
            cryptoStream.Close();
            stream.Close();

            return Convert.ToBase64String(stream.ToArray());
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
            return null;
        }
    }

    /// <summary>
    /// 解密数据
    /// </summary>
    public static string Decode(string DesData, string strKey)
    {
        try
        {
            // Input that is not valid Base64, or that decrypts badly under the given key, throws
            // and ends in null.
            byte[] buffer = Convert.FromBase64String(DesData);
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            provider.Key = Encoding.UTF8.GetBytes(strKey);
            provider.IV = Encoding.UTF8.GetBytes(strKey);

            MemoryStream stream = new MemoryStream();
            using (var cryptoStream = new CryptoStream(stream, provider.CreateDecryptor(), CryptoStreamMode.Write))
            {
                cryptoStream.Write(buffer, 0, buffer.Length);
                cryptoStream.FlushFinalBlock();
                cryptoStream.Close();
            }

            string dedata = Encoding.UTF8.GetString(stream.ToArray());
            stream.Close();
            return dedata;
        } 
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
            return null;
        }
    }
}
