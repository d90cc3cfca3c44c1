/*
 * Deserializes XML into objects of type T with XmlSerializer. A byte array is wrapped in a
 * MemoryStream, the stream is read as text with the given encoding, and an XmlReader built from
 * the given settings feeds the serializer. The two-argument overload supplies settings with
 * character checking switched on.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// XMLについてのユーティリティです。
    /// </summary>
    public static class XmlUtil
    {
        /// <summary>
        /// Xml形式のByte配列からオブジェクトに変換します。
        /// </summary>
        /// <typeparam name="T">復元するオブジェクトの型</typeparam>
        /// <param name="value">Xmlのバイト配列</param>
        /// <param name="encoding">テキストのエンコード</param>
        /// <returns>生成したオブジェクト</returns>
        public static T DeserializeObject<T>(byte[] value, Encoding encoding)
        {
            // With CheckCharacters on, the reader throws XmlException on characters outside the
            // allowed XML range.
            return DeserializeObject<T>(value, encoding, new XmlReaderSettings()
            {
                CheckCharacters = true,
            });
        }

        /// <summary>
        /// Xml形式のByte配列からオブジェクトに変換します。
        /// </summary>
        /// <typeparam name="T">復元するオブジェクトの型</typeparam>
        /// <param name="value">Xmlのバイト配列</param>
        /// <param name="encoding">テキストのエンコード</param>
        /// <param name="setting">XmlReaderに対しての設定値</param>
        /// <returns>生成したオブジェクト</returns>
        public static T DeserializeObject<T>(byte[] value, Encoding encoding, XmlReaderSettings setting)
        {
            // The whole array is read, and the stream is disposed once deserialization returns.
            using (MemoryStream stream = new MemoryStream(value))
            {
                return DeserializeStream<T>(stream, encoding, setting);
            }
        }

        /// <summary>
        /// ストリームからオブジェクトに変換します。
        /// </summary>
        /// <typeparam name="T">復元するオブジェクトの型</typeparam>
        /// <param name="stream">変換元のストリーム</param>
        /// <param name="encoding">テキストのエンコード</param>
        /// <param name="setting">XmlReaderに対しての設定値</param>
        /// <returns>生成したオブジェクト</returns>
        public static T DeserializeStream<T>(Stream stream, Encoding encoding, XmlReaderSettings setting)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // Disposing the reader also closes the passed stream, and a byte order mark in the
            // data can override the given encoding.
            using (StreamReader reader = new StreamReader(stream, encoding))
            {
                using (XmlReader xmlReader = XmlReader.Create(reader, setting))
                {
                    // Malformed XML or an unexpected root element surfaces as
                    // InvalidOperationException from Deserialize.
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }
    }
}
