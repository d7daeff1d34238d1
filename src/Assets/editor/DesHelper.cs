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
            provider.Key = Encoding.UTF8.GetBytes(strKey);
            provider.IV = Encoding.UTF8.GetBytes(strKey);
            MemoryStream stream = new MemoryStream();

            CryptoStream stream2 = new CryptoStream(stream, provider.CreateEncryptor(), CryptoStreamMode.Write);
            stream2.Write(bytes, 0, bytes.Length);
            stream2.FlushFinalBlock();
            stream2.Close();
            stream.Close();

            string endata = Convert.ToBase64String(stream.ToArray());
            return endata;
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
            byte[] buffer = Convert.FromBase64String(DesData);
            DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
            provider.Key = Encoding.UTF8.GetBytes(strKey);
            provider.IV = Encoding.UTF8.GetBytes(strKey);

            MemoryStream stream = new MemoryStream();
            using (var mcry = new CryptoStream(stream, provider.CreateDecryptor(), CryptoStreamMode.Write))
            {
                mcry.Write(buffer, 0, buffer.Length);
                mcry.FlushFinalBlock();
                mcry.Close();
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
