// Stand-in for SaveIt, the save plugin: a working replacement, a keyed table in one file, packed
// with MessagePack, compressed when asked and encrypted with a key from the password (AES-GCM, so a
// wrong password cannot read it).
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using MessagePack;
using MessagePack.Resolvers;

namespace SaveIt.TableSerializer
{
    public class File
    {
        readonly string path;
        public string Password;
        public bool UseCompression;

        public File(string path) { this.path = path; }

        public bool Exists { get { return System.IO.File.Exists(path); } }

        byte[] Key(byte[] salt) { return Rfc2898DeriveBytes.Pbkdf2(Password ?? string.Empty, salt, 10000, HashAlgorithmName.SHA256, 32); }

        internal void Write(Dictionary<string, byte[]> table)
        {
            var data = MessagePackSerializer.Serialize(table);
            if (UseCompression)
            {
                var packed = new MemoryStream();
                using (var z = new DeflateStream(packed, CompressionLevel.Optimal)) z.Write(data, 0, data.Length);
                data = packed.ToArray();
            }
            byte[] salt = RandomNumberGenerator.GetBytes(16), nonce = RandomNumberGenerator.GetBytes(12), tag = new byte[16], sealedData = new byte[data.Length];
            using (var aes = new AesGcm(Key(salt), 16)) aes.Encrypt(nonce, data, sealedData, tag);
            System.IO.File.WriteAllBytes(path, salt.Concat(nonce).Concat(tag).Concat(sealedData).ToArray());
        }

        internal Dictionary<string, byte[]> Read()
        {
            var all = System.IO.File.ReadAllBytes(path);
            var data = new byte[all.Length - 44];
            using (var aes = new AesGcm(Key(all.Take(16).ToArray()), 16)) aes.Decrypt(all.Skip(16).Take(12).ToArray(), all.Skip(44).ToArray(), all.Skip(28).Take(16).ToArray(), data);
            if (UseCompression)
            {
                var plain = new MemoryStream();
                using (var z = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress)) z.CopyTo(plain);
                data = plain.ToArray();
            }
            return MessagePackSerializer.Deserialize<Dictionary<string, byte[]>>(data);
        }
    }
}

namespace SaveIt
{
    public class SaveContext
    {
        readonly TableSerializer.File file;
        readonly Dictionary<string, byte[]> table = new Dictionary<string, byte[]>();

        public SaveContext(TableSerializer.File file) { this.file = file; }

        public void Save<T>(T value, string key) { table[key] = MessagePackSerializer.Serialize(value, ContractlessStandardResolver.Options); }
        public void Flush() { file.Write(table); }
    }

    public class LoadContext
    {
        readonly TableSerializer.File file;
        Dictionary<string, byte[]> table;

        public LoadContext(TableSerializer.File file) { this.file = file; }

        public T Load<T>(string key)
        {
            if (table == null) table = file.Read();
            return MessagePackSerializer.Deserialize<T>(table[key], ContractlessStandardResolver.Options);
        }
    }
}
