/*
 * Converts objects to and from MessagePack bytes with ObjectPacker, and saves or loads them as
 * files under Application.persistentDataPath. Load returns null when the file is missing, so
 * callers must handle null before casting. UnPack deserializes into whatever type the caller
 * passes.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using MsgPack;

public class MsgPackHelper{
    static byte[] DesKey;
    static byte[] DesIV;
    /// <summary>
    /// Fills DesKey and DesIV with the key and IV that a new TripleDES provider generates, so they
    /// differ on each run.
    /// </summary>
    static MsgPackHelper(){
        TripleDESCryptoServiceProvider dec = new TripleDESCryptoServiceProvider();
        DesKey = dec.Key;
        DesIV = dec.IV;
    }
    

    public static byte[] Pack(object value){
        ObjectPacker pk = new ObjectPacker();
        return pk.Pack(value);
    }

    public static void Save(string path, object value){
        byte[] bytes = Pack(value);
        File.WriteAllBytes(Application.persistentDataPath+"/"+path, bytes);
        Debug.Log("Saved MsgPack "+Application.persistentDataPath+"/"+path);
    }

    public static object UnPack(byte[] bytes, System.Type type){
        ObjectPacker pk = new ObjectPacker();
        return pk.Unpack(type, bytes);
    }
    public static object Load(string path, System.Type type){
        if(!File.Exists(Application.persistentDataPath+"/"+path)){
            return null;
        }
        byte[] bytes = File.ReadAllBytes(Application.persistentDataPath+"/"+path);
        Debug.Log("Loaded MsgPack "+Application.persistentDataPath+"/"+path);
        return UnPack(bytes, type);
    }
}
