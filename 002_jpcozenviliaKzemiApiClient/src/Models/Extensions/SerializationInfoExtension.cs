/*
 * Wraps SerializationInfo reads and writes for bool, string, int and enum values in try/catch so
 * none of them throws. Setters silently drop a value that cannot be added. Getters return false
 * with a default out value when the key is missing or cannot be converted. Enums are written as
 * their name in a string entry, so TrySetEnum and TryGetEnum form a pair and read back by name.
 */
using jp.co.zenvilia.KzemiApiClient.Debugs;
using System;
using System.Runtime.Serialization;

namespace jp.co.zenvilia.KzemiApiClient.Models.Extensions {
    /// <summary>
    /// シリアライズ・インフォメーション拡張
    /// </summary>
    public static class SerializationInfoExtension {
        static KzemiDebugger Debugger = KzemiDebugger.Get(typeof(SerializationInfoExtension));

        /// <summary>
        /// ブール型の設定
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void TrySetBool(this SerializationInfo info, string key, bool value) {
            try {
                // AddValue throws when the key was already added; the exception is swallowed, so
                // the first value stored under a key is kept.
                info.AddValue(key, value, typeof(bool));
            } catch (Exception) {
                //何もしない
            }
        }

        /// <summary>
        /// 文字型の設定
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void TrySetString(this SerializationInfo info, string key, string? value) {
            try {
                // A null string is not stored at all, so a later TryGetString for that key returns
                // false rather than true with null.
                if (value != null) {
                    info.AddValue(key, value, typeof(string));
                }
            } catch (Exception) {
                //何もしない
            }
        }

        /// <summary>
        /// 整数型の設定
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void TrySetInt(this SerializationInfo info, string key, int value) {
            try {
                info.AddValue(key, value, typeof(int));
            } catch (Exception) {
                //何もしない
            }
        }

        /// <summary>
        /// 任意の列挙型の設定
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void TrySetEnum<TEnum>(this SerializationInfo info, string key, TEnum value) where TEnum : struct{
            try {
                // Enum.GetName returns null for a value with no named member, such as an undefined
                // number; the null is stored and TryGetEnum later fails on it.
                info.AddValue(key, Enum.GetName(typeof(TEnum), value), typeof(string));
            } catch (Exception) {
                //何もしない
            }
        }



        /// <summary>
        /// ブール型の取得
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TryGetBool(this SerializationInfo info,string key,out bool value) {
            try {
                value = info.GetBoolean(key);
                return true;
            } catch (Exception) {
                // The out value is false on failure, which callers can tell apart from a stored
                // false only by the return value.
                value = false;
                return false;
            }
        }

        /// <summary>
        /// 文字型の取得
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TryGetString(this SerializationInfo info, string key, out string? value) {
            try {
                value = info.GetString(key);
                return true;
            } catch (Exception) {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// 整数型の取得
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TryGetInt(this SerializationInfo info, string key, out int value) {
            try {
                value = info.GetInt32(key);
                return true;
            } catch (Exception) {
                value = 0;
                return false;
            }
        }

        /// <summary>
        /// 任意の列挙型の取得
        /// </summary>
        /// <param name="info"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool TryGetEnum<TEnum>(this SerializationInfo info, string key, out TEnum value) where TEnum : struct {
            try {
                // Enum.Parse is case-sensitive and also accepts numeric strings, so an entry
                // holding "2" parses to the member whose value is 2.
                value = Enum.Parse<TEnum>(info.GetString(key)!);
                return true;
            } catch (Exception) {
                value = default;
                return false;
            }
        }
    }
}
