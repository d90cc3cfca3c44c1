/*
 * Wraps AES encryption and decryption, key and IV generation, MD5, SHA-1 and SHA-256 hashing, and
 * conversions between bytes, text, Base64 and hex. Each AES call builds a fresh Aes object from an
 * AlgorithmPreset, so no cipher state is shared between calls. The overloads without a preset use
 * the 256-bit key preset. Every preset uses CBC with PKCS7 padding and 128-bit blocks, so every
 * encrypt and decrypt call needs an IV. Text becomes bytes as UTF-8 unless an Encoding is given,
 * and null text is treated as an empty string.
 */
using System;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// 暗号化、ハッシュ値の算出、変換を行うクラス
    /// .NET Core 3.1以降
    /// </summary>
    public static class EncryptionUtil
    {
        /// <summary>
        /// AESの暗号化アルゴリズム設定プリセット
        /// </summary>
        public enum AlgorithmPreset
        {
            /// <summary>
            /// ブロックサイズ128ビット / 鍵サイズ128ビット
            /// 法人学籍番号の暗号化・複合化に使用している
            /// またSecurityTokenの生成に使用している
            /// </summary>
            AES128bit_CBC_PKCS7,

            /// <summary>
            /// ブロックサイズ128ビット / 鍵サイズ192ビット
            /// </summary>
            AES192bit_CBC_PKCS7,

            /// <summary>
            /// ブロックサイズ128ビット / 鍵サイズ256ビット
            /// </summary>
            AES256bit_CBC_PKCS7,
        }

        /// <summary>
        /// Returns a new Aes configured for the preset. A value outside the three defined presets
        /// throws ArgumentOutOfRangeException, which also stops Encrypt and Decrypt before any key
        /// is set.
        /// </summary>
        private static Aes GetAlgorithm(AlgorithmPreset preset)
        {
            var aes = Aes.Create();
            switch (preset)
            {
                case AlgorithmPreset.AES128bit_CBC_PKCS7:
                    aes.BlockSize = 128;
                    // KeySize fixes the length of keys made by GenerateKey: 16 bytes for this
                    // preset, and 24 and 32 bytes for the other two.
                    aes.KeySize = 128;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Mode = CipherMode.CBC;
                    break;
                case AlgorithmPreset.AES192bit_CBC_PKCS7:
                    aes.BlockSize = 128;
                    aes.KeySize = 192;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Mode = CipherMode.CBC;
                    break;
                case AlgorithmPreset.AES256bit_CBC_PKCS7:
                    aes.BlockSize = 128;
                    aes.KeySize = 256;
                    aes.Padding = PaddingMode.PKCS7;
                    aes.Mode = CipherMode.CBC;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("preset");
            }

            return aes;
        }

        private static Encoding DefaultEncoding => Encoding.UTF8;

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で使用出来る鍵を作成して返す
        /// </summary>
        /// <returns></returns>
        public static byte[] GenerateKey()
        {
            // Keys from this overload are 32 bytes, matching the preset used by the Encrypt and
            // Decrypt overloads that take no preset.
            return GenerateKey(AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AESで使用出来る鍵を作成して返す
        /// </summary>
        /// <param name="preset">暗号化アルゴリズム</param>
        /// <returns></returns>
        public static byte[] GenerateKey(AlgorithmPreset preset)
        {
            var aes = GetAlgorithm(preset);
            // GenerateKey fills Key with random bytes of the configured KeySize; only the key is
            // returned, and the Aes object is discarded.
            aes.GenerateKey();
            return aes.Key;
        }

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で使用出来るIVを作成して返す
        /// </summary>
        /// <returns></returns>
        public static byte[] GenerateIV()
        {
            // All presets share a 128-bit block, so the IV is 16 bytes whichever preset is used.
            return GenerateIV(AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AESで使用出来るIVを作成して返す
        /// </summary>
        /// <param name="preset">暗号化アルゴリズム</param>
        /// <returns></returns>
        public static byte[] GenerateIV(AlgorithmPreset preset)
        {
            var aes = GetAlgorithm(preset);
            aes.GenerateIV();
            return aes.IV;
        }

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で暗号化した値を返す
        /// </summary>
        /// <param name="plain">暗号化対象データ</param>
        /// <param name="key">鍵</param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] plain, byte[] key)
        {
            return Encrypt(plain, key, null, AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で暗号化した値を返す
        /// </summary>
        /// <param name="plain">暗号化対象データ</param>
        /// <param name="key">鍵</param>
        /// <param name="iv">IV</param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] plain, byte[] key, byte[] iv)
        {
            return Encrypt(plain, key, iv, AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AESで暗号化した値を返す
        /// </summary>
        /// <param name="plain">暗号化対象データ</param>
        /// <param name="key">鍵</param>
        /// <param name="iv">IV</param>
        /// <param name="preset">暗号化アルゴリズム</param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] plain, byte[] key, byte[] iv, AlgorithmPreset preset)
        {
            if (plain == null)
            {
                throw new ArgumentNullException("plain");
            }

            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            var aes = GetAlgorithm(preset);
            // An IV is required for every mode except ECB; since all presets are CBC, a null IV
            // always throws here.
            if (aes.Mode != CipherMode.ECB && iv == null)
            {
                throw new ArgumentNullException("iv");
            }

            // The key is assigned after validation and before the encryptor is created; the
            // encryptor uses the Key and IV in effect at that moment.
            aes.Key = key;

            if (iv != null)
            {
                aes.IV = iv;
            }

            using (var encryptor = aes.CreateEncryptor())
            {
                // The whole input is transformed in one call, which also adds PKCS7 padding.
                // Output length is the input length rounded up to the next multiple of 16, plus a
                // full extra block when the input is already aligned: 20 bytes become 32, and 16
                // bytes also become 32.
                return encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }
        }

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で複合化したデータを返す
        /// </summary>
        /// <param name="encrypted">複合化対象データ</param>
        /// <param name="key">鍵</param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encrypted, byte[] key)
        {
            return Decrypt(encrypted, key, null, AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AES(256bit、CBC mode、PKCS7)で複合化したデータを返す
        /// </summary>
        /// <param name="encrypted">複合化対象データ</param>
        /// <param name="key">鍵</param>
        /// <param name="iv">IV</param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encrypted, byte[] key, byte[] iv)
        {
            return Decrypt(encrypted, key, iv, AlgorithmPreset.AES256bit_CBC_PKCS7);
        }

        /// <summary>
        /// AESで複合化したデータを返す
        /// </summary>
        /// <param name="encrypted">複合化対象データ</param>
        /// <param name="key">鍵</param>
        /// <param name="iv">IV</param>
        /// <param name="preset">暗号化アルゴリズム</param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encrypted, byte[] key, byte[] iv, AlgorithmPreset preset)
        {
            if (encrypted == null)
            {
                throw new ArgumentNullException("encrypted");
            }

            if (key == null)
            {
                throw new ArgumentNullException("key");
            }

            var aes = GetAlgorithm(preset);
            // Decryption applies the same checks as Encrypt; key, IV and preset must be the ones
            // used to encrypt.
            if (aes.Mode != CipherMode.ECB && iv == null)
            {
                throw new ArgumentNullException("iv");
            }

            aes.Key = key;

            if (iv != null)
            {
                aes.IV = iv;
            }

            using (var decryptor = aes.CreateDecryptor())
            {
                // TransformFinalBlock strips the PKCS7 padding, so the result has the original
                // plaintext length. Input that is not whole 16-byte blocks, or whose padding does
                // not check out, raises a CryptographicException.
                return decryptor.TransformFinalBlock(encrypted, 0, encrypted.Length);
            }
        }

        /// <summary>
        /// MD5ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <returns></returns>
        public static byte[] GetMD5Hash(string value)
        {
            // The string is encoded as UTF-8 first; a null string hashes the same as an empty one
            // because StringToByte replaces null with an empty string.
            return GetMD5Hash(StringToByte(value));
        }

        /// <summary>
        /// MD5ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns></returns>
        public static byte[] GetMD5Hash(string value, Encoding encoding)
        {
            return GetMD5Hash(StringToByte(value, encoding));
        }

        /// <summary>
        /// MD5ハッシュ値を算出して返す
        /// </summary>
        /// <param name="data">被算出元</param>
        /// <returns></returns>
        public static byte[] GetMD5Hash(byte[] data)
        {
            // The static one-shot HashData creates no hash object to dispose; the result is 16
            // bytes.
            return MD5.HashData(data);
        }

        /// <summary>
        /// SHA-1ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <returns></returns>
        public static byte[] GetSHA1Hash(string value)
        {
            return GetSHA1Hash(StringToByte(value));
        }

        /// <summary>
        /// SHA-1ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns></returns>
        public static byte[] GetSHA1Hash(string value, Encoding encoding)
        {
            return GetSHA1Hash(StringToByte(value, encoding));
        }

        /// <summary>
        /// SHA-1ハッシュ値を算出して返す
        /// </summary>
        /// <param name="data">被算出元</param>
        /// <returns></returns>
        public static byte[] GetSHA1Hash(byte[] data)
        {
            // The result is 20 bytes.
            return SHA1.HashData(data);
        }

        /// <summary>
        /// SHA-256ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <returns></returns>
        public static byte[] GetSHA256Hash(string value)
        {
            return GetSHA256Hash(StringToByte(value));
        }

        /// <summary>
        /// SHA-256ハッシュ値を算出して返す
        /// </summary>
        /// <param name="value">被算出元</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns></returns>
        public static byte[] GetSHA256Hash(string value, Encoding encoding)
        {
            return GetSHA256Hash(StringToByte(value, encoding));
        }

        /// <summary>
        /// SHA-256ハッシュ値を算出して返す
        /// </summary>
        /// <param name="data">被算出元</param>
        /// <returns></returns>
        public static byte[] GetSHA256Hash(byte[] data)
        {
            // The result is 32 bytes, which ByteHashToString renders as 64 hex characters.
            return SHA256.HashData(data);
        }

        /// <summary>
        /// byteを文字列に変換して返す
        /// </summary>
        /// <param name="data">変換したいデータ</param>
        /// <returns></returns>
        public static string ByteToString(byte[] data)
        {
            return ByteToString(data, DefaultEncoding);
        }

        /// <summary>
        /// byteを文字列に変換して返す
        /// </summary>
        /// <param name="data">変換したいデータ</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns></returns>
        public static string ByteToString(byte[] data, Encoding encoding)
        {
            // Bytes that are invalid in the encoding are replaced rather than rejected by the
            // standard UTF-8 decoder.
            return encoding.GetString(data);
        }

        /// <summary>
        /// byteをBase64でエンコードして返す
        /// </summary>
        /// <param name="data">変換したいデータ</param>
        /// <returns></returns>
        public static string ByteToBase64String(byte[] data)
        {
            // Base64FormattingOptions.None keeps the output on one line, with no inserted line
            // breaks.
            return Convert.ToBase64String(data, Base64FormattingOptions.None);
        }

        /// <summary>
        /// Base64で文字列の値をbyteに変換して返す
        /// </summary>
        /// <param name="value">変換したいデータ</param>
        /// <returns></returns>
        public static byte[] Base64StringToByte(string value)
        {
            // Text that is not valid Base64 makes Convert.FromBase64String throw FormatException.
            return Convert.FromBase64String(value);
        }

        /// <summary>
        /// ハッシュとして算出したbyteデータを文字列に変換する
        /// </summary>
        /// <param name="data">変換したいデータ</param>
        /// <param name="useUpperCase">大文字表記とするか</param>
        /// <returns></returns>
        public static string ByteHashToString(byte[] data, bool useUpperCase = false)
        {
            var result = new StringBuilder();

            for (var i = 0; i < data.Length; i++)
            {
                // Each byte becomes exactly two hex digits with a leading zero: 10 gives "0a" or
                // "0A", and 255 gives "ff".
                result.Append(data[i].ToString(useUpperCase ? "X2" : "x2"));
            }

            return result.ToString();
        }

        /// <summary>
        /// 文字列をbyteに変換して返す
        /// </summary>
        /// <param name="value">変換したいデータ</param>
        /// <returns></returns>
        public static byte[] StringToByte(string value)
        {
            return StringToByte(value, DefaultEncoding);
        }

        /// <summary>
        /// 文字列をbyteに変換して返す
        /// </summary>
        /// <param name="value">変換したいデータ</param>
        /// <param name="encoding">エンコーディング</param>
        /// <returns></returns>
        public static byte[] StringToByte(string value, Encoding encoding)
        {
            // Null input is encoded as an empty string, giving an empty array instead of an
            // exception.
            return encoding.GetBytes(value ?? string.Empty);
        }
    }
}
