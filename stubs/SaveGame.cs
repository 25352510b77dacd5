// Stand-in for the SaveGameFree library: saves objects by identifier as JSON files under
// Application.persistentDataPath, encrypted with AES under EncodePassword when Encode is on.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace BayatGames.SaveGameFree
{
    /// <summary>
    /// Encoded files hold a random 16-byte salt, the 16-byte IV, then the CBC ciphertext. Load
    /// splits the file at those offsets and derives the PBKDF2 key again, so Encode must match how
    /// the file was saved.
    /// </summary>
    public static class SaveGame
    {
        public static bool Encode;
        public static string EncodePassword = "";

        static string PathOf(string identifier) => Path.Combine(Application.persistentDataPath, identifier);

        public static bool Exists(string identifier) => File.Exists(PathOf(identifier));

        public static void Save<T>(string identifier, T obj)
        {
            byte[] data = Encoding.UTF8.GetBytes(JsonUtility.ToJson(obj));
            if (Encode)
            {
                using var aes = Aes.Create();
                byte[] salt = RandomNumberGenerator.GetBytes(16);
                aes.Key = Key(EncodePassword, salt);
                data = Concat(salt, aes.IV, aes.EncryptCbc(data, aes.IV));
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllBytes(PathOf(identifier), data);
        }

        /// <summary>A missing file gives the default; an encoded one is read with the password.</summary>
        public static T Load<T>(string identifier, T defaultValue, string encodePassword)
        {
            if (!Exists(identifier)) return defaultValue;
            byte[] data = File.ReadAllBytes(PathOf(identifier));
            if (Encode)
            {
                using var aes = Aes.Create();
                aes.Key = Key(encodePassword, data[..16]);
                data = aes.DecryptCbc(data[32..], data[16..32]);
            }
            return JsonUtility.FromJson<T>(Encoding.UTF8.GetString(data));
        }

        static byte[] Key(string password, byte[] salt) =>
            Rfc2898DeriveBytes.Pbkdf2(password, salt, 10000, HashAlgorithmName.SHA256, 32);

        static byte[] Concat(params byte[][] parts)
        {
            var ms = new MemoryStream();
            foreach (var p in parts) ms.Write(p);
            return ms.ToArray();
        }
    }
}
