/*
 * String utilities: an MD5 hex digest of UTF-8 text, plus UTF-8 Base64 encoding and decoding,
 * which SocialSend uses for its cached text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class StringHelper : ScriptableObject {
    public static string MD5(string strToEncrypt){
        System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
        byte[] bytes = ue.GetBytes(strToEncrypt);
        
        // ハッシュ値を計算する
        System.Security.Cryptography.MD5CryptoServiceProvider md5 =
            new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] hashBytes = md5.ComputeHash(bytes);
        
        // byte型配列を16進数の文字列に変換
        string resultString = string.Empty;
        // Each of the 16 hash bytes becomes two lowercase hex digits, e.g. 10 gives "a", padded to
        // "0a", so the result already has 32 characters.
        for (int i = 0; i < hashBytes.Length; i++)
            resultString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');

        return resultString.PadLeft(32, '0');
    }
    public static string ToBase64(string str) {
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);
        return Convert.ToBase64String(bytes);
    }

    public static string FromBase64(string str) {
        // Throws FormatException when str is not valid Base64.
        byte[] bytes = Convert.FromBase64String(str);
        return System.Text.Encoding.UTF8.GetString(bytes);
    }
}
