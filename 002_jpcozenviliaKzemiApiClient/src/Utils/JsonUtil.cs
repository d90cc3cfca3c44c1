/*
 * Wraps System.Text.Json serialization and deserialization with shared option presets.
 * GetSerializerSetting builds a new options object on each call, with relaxed escaping and a
 * choice about nulls. Relaxed escaping leaves non-ASCII text such as Japanese, and characters like
 * < and &, unescaped in the output. The overloads taking bool flags build their options through
 * it, except DeserializeObject, which builds its own options with case-insensitive matching added.
 * Byte arrays and streams in any encoding are funnelled into one stream method, which transcodes
 * to UTF-8 before reading, since the deserializer reads only UTF-8.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Encodings.Web;
using System.IO;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// .NET CoreのSystem.Text.Jsonの便利処理を実装したクラス
    /// .NET Core 3.1以降
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// Json文字列に変換する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="ignoreNullValue">nullな値をJsonから除くか</param>
        /// <param name="writeIndented">改行、スペース等の整形をするか</param>
        /// <returns></returns>
        public static string SerializeObject<T>(T data, bool ignoreNullValue = true, bool writeIndented = false)
        {
            // With the defaults, null properties are left out of the output and the JSON is
            // written on one line.
            var setting = GetSerializerSetting(ignoreNullValue, writeIndented);
            return SerializeObject(data, setting);
        }

        /// <summary>
        /// Json文字列に変換する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setting">シリアライズの設定</param>
        /// <returns></returns>
        public static string SerializeObject<T>(T value, JsonSerializerOptions setting)
        {
            // Serializes through the generic type T, so for a value typed as a base class only
            // that type's properties are written.
            return JsonSerializer.Serialize(value, setting);
        }

        /// <summary>
        /// Json文字列からオブジェクトに変換する
        /// </summary>
        /// <param name="json"></param>
        /// <param name="ignoreNullValue">nullな値をJsonから除くか</param>
        /// <param name="ignoreCase">プロパティ名の大文字小文字を区別しないか</param>
        public static T DeserializeObject<T>(string json, bool ignoreNullValue = true, bool ignoreCase = false)
        {
            // シリアライズの設定
            var setting = new JsonSerializerOptions()
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                DefaultIgnoreCondition = ignoreNullValue
                    ? JsonIgnoreCondition.WhenWritingNull
                    : JsonIgnoreCondition.Never,
                PropertyNameCaseInsensitive = ignoreCase,
            };

            // デシリアライズ
            return JsonSerializer.Deserialize<T>(json, setting);
        }

        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// byte配列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="value">Json文字列</param>
        /// <param name="encoding">文字コード</param>
        /// <param name="ignoreNullValue">nullな値をJsonから除くか</param>
        public static async Task<T> DeserializeObjectAsync<T>(byte[] value, Encoding encoding, bool ignoreNullValue = true)
        {
            var setting = GetSerializerSetting(ignoreNullValue);
            return await DeserializeObjectAsync<T>(value, encoding, setting);
        }

        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// byte配列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="value">Json文字列</param>
        /// <param name="encoding">文字コード</param>
        /// <param name="setting">デシリアライズの設定</param>
        public static async Task<T> DeserializeObjectAsync<T>(byte[] value, Encoding encoding, JsonSerializerOptions setting)
        {
            using (var stream = new MemoryStream(value))
            {
                // Awaiting inside the using keeps the MemoryStream open until the asynchronous
                // read finishes; returning the task directly would dispose the stream too early.
                var item = await DeserializeStreamAsync<T>(stream, encoding, setting);
                return item;
            }
        }

        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// Streamで文字列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="stream">Json StringのByteストリーム</param>
        /// <param name="ignoreNullValue">nullな値をJsonから除くか</param>
        public static async Task<T> DeserializeStreamAsync<T>(Stream stream, bool ignoreNullValue = true)
        {
            // The stream is taken as UTF-8, so the transcoding step has UTF-8 as both source and
            // target.
            return await DeserializeStreamAsync<T>(stream, Encoding.UTF8, GetSerializerSetting(ignoreNullValue));
        }
        
        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// Streamで文字列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="stream">Json StringのByteストリーム</param>
        public static async Task<T> DeserializeStreamAsync<T>(Stream stream, Encoding encoding, bool ignoreNullValue = true)
        {
            // The options come from GetSerializerSetting, so property names are matched
            // case-sensitively here.
            var setting = GetSerializerSetting(ignoreNullValue);
            return await DeserializeStreamAsync<T>(stream, encoding, setting);
        }

        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// Streamで文字列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="stream">Json StringのByteストリーム</param>
        public static async Task<T> DeserializeStreamAsync<T>(Stream stream, Encoding encoding, JsonSerializerOptions setting)
        {
            // System.Text.Json はUTF-8で読むため、指定の文字コードからUTF-8に変換しながら読む
            using (var utf8Stream = Encoding.CreateTranscodingStream(stream, encoding, Encoding.UTF8, leaveOpen: true))
            {
                // leaveOpen keeps the caller's stream open after the transcoding wrapper is
                // disposed, so the caller still owns it. Reading starts at the stream's current
                // position.
                var item = await JsonSerializer.DeserializeAsync<T>(utf8Stream, setting);
                return item;
            }
        }

        /// <summary>
        /// Serializer、Deserializerで共通して使用する設定
        /// </summary>
        /// <param name="ignoreNullValue">nullな値をJsonから除くか</param>
        /// <param name="indented">改行、スペース等の整形をするか</param>
        /// <returns></returns>
        public static JsonSerializerOptions GetSerializerSetting(bool ignoreNullValue = true, bool indented = false)
        {
            // シリアライズの設定
            return new JsonSerializerOptions()
            {
                // HTMLエスケープを行わない設定にする
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = indented,
                DefaultIgnoreCondition = ignoreNullValue
                    ? JsonIgnoreCondition.WhenWritingNull
                    : JsonIgnoreCondition.Never,
            };
        }
    }
}
