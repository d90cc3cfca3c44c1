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
        /// <param name="value"></param>
        /// <param name="inclueNullValue">nullな値もJsonに含めるか</param>
        /// <param name="indented">改行、スペース等の整形をするか</param>
        /// <returns></returns>
        public static string SerializeObject<T>(T value, bool inclueNullValue = true, bool indented = false)
        {
            var setting = GetSerializerSetting(inclueNullValue, indented);
            return SerializeObject(value, setting);
        }

        /// <summary>
        /// Json文字列に変換する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="setting">シリアライズの設定</param>
        /// <returns></returns>
        public static string SerializeObject<T>(T value, JsonSerializerOptions setting)
        {
            return JsonSerializer.Serialize(value, setting);
        }

        /// <summary>
        /// Json文字列からオブジェクトに変換する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="inclueNullValue">nullな値もJsonに含めるか</param>
        public static T DeserializeObject<T>(string value, bool inclueNullValue = true)
        {
            // シリアライズの設定
            var setting = new JsonSerializerOptions()
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                DefaultIgnoreCondition = inclueNullValue
                    ? JsonIgnoreCondition.WhenWritingNull
                    : JsonIgnoreCondition.Never,
            };

            // デシリアライズ
            return JsonSerializer.Deserialize<T>(value, setting);
        }

        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// byte配列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="value">Json文字列</param>
        /// <param name="encoding">文字コード</param>
        /// <param name="inclueNullValue">nullな値もJsonに含めるか</param>
        public static async Task<T> DeserializeObjectAsync<T>(byte[] value, Encoding encoding, bool inclueNullValue = true)
        {
            var setting = GetSerializerSetting(inclueNullValue);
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
            // The stream lives only for the deserialization; the returned object is independent of
            // it.
            using (var stream = new MemoryStream(value))
            {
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
        /// <param name="inclueNullValue">nullな値もJsonに含めるか</param>
        public static async Task<T> DeserializeStreamAsync<T>(Stream stream, bool inclueNullValue = true)
        {
            return await DeserializeStreamAsync<T>(stream, Encoding.UTF8, GetSerializerSetting(inclueNullValue));
        }
        
        /// <summary>
        /// Json文字列からデシリアライズを行い、指定の型を返す
        /// Streamで文字列を渡す
        /// </summary>
        /// <typeparam name="T">返却する型</typeparam>
        /// <param name="stream">Json StringのByteストリーム</param>
        public static async Task<T> DeserializeStreamAsync<T>(Stream stream, Encoding encoding, bool inclueNullValue = true)
        {
            var setting = GetSerializerSetting(inclueNullValue);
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
            // encoding is not used; System.Text.Json reads the stream as UTF-8 in every case.
            var item = await JsonSerializer.DeserializeAsync<T>(stream, setting);
            return item;
        }

        /// <summary>
        /// Serializer、Deserializerで共通して使用する設定
        /// </summary>
        /// <param name="inclueNullValue">nullな値もJsonに含めるか</param>
        /// <param name="indented">改行、スペース等の整形をするか</param>
        /// <returns></returns>
        public static JsonSerializerOptions GetSerializerSetting(bool inclueNullValue = true, bool indented = false)
        {
            // シリアライズの設定
            return new JsonSerializerOptions()
            {
                // HTMLエスケープを行わない設定にする
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                WriteIndented = indented,
                DefaultIgnoreCondition = inclueNullValue
                    ? JsonIgnoreCondition.WhenWritingNull
                    : JsonIgnoreCondition.Never,
            };
        }
    }
}
