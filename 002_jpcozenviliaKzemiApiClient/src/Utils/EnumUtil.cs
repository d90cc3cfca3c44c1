/*
 * Uses reflection to list the attributes placed on the named members of an enum type, as pairs of
 * member name and attribute. The three methods form a pipeline. The first lists all attributes per
 * member, the second keeps those of one exact attribute type, and the third turns each match into
 * a dictionary of its named arguments. All three are lazy iterators, so reflection runs only as
 * the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// Enumの拡張クラス
    /// static拡張メソッドに便利メソッドを追加する
    /// .NET Core 3.1以降
    /// </summary>
    public static class EnumUtil
    {
        /// <summary>
        /// Enum値かどうかを返す
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsEnum(object value)
        {
            return value != null && value.GetType().IsEnum;
        }

        /// <summary>
        /// 指定したEnumに付随するAttributeの一覧を返す
        /// - key: Enum値
        /// - value: Attribute
        /// </summary>
        /// <param name="targetEnumType"></param>
        public static IEnumerable<KeyValuePair<string, CustomAttributeData>> GetCustomAttributes(Type targetEnumType)
        {
            var enumNames = targetEnumType.GetEnumNames();
            // A name appears once per attribute it carries. Keys repeat when a member has several
            // attributes, and members without attributes produce nothing.
            foreach(var name in enumNames)
            {
                var members = targetEnumType.GetMember(name);
                foreach (var member in members)
                {
                    var attributes = member.CustomAttributes;
                    foreach(var attribute in attributes)
                    {
                        yield return new KeyValuePair<string, CustomAttributeData>(name, attribute);
                    }
                }
            }
        }

        /// <summary>
        /// 指定したEnumに付随する各Attributeの一覧を返す
        /// - key: Enum値
        /// - value: Attribute
        /// </summary>
        /// <param name="targetEnumType"></param>
        public static IEnumerable<KeyValuePair<string, CustomAttributeData>> GetTargetAttributes(Type targetEnumType, Type targetAttributeType)
        {
            foreach (var pair in GetCustomAttributes(targetEnumType))
            {
                // The comparison is by exact type, so attributes derived from targetAttributeType
                // are not matched.
                if (pair.Value.AttributeType.Equals(targetAttributeType))
                {
                    yield return pair;
                }
            }
        }

        /// <summary>
        /// 指定したEnumに付随する各Attributeの値一覧を返す
        /// - key: Enum値
        /// - value: Attribute属性値
        /// </summary>
        /// <param name="targetEnumType"></param>
        public static IEnumerable<KeyValuePair<string, IDictionary<string, object>>> GetTargetAttributeValues(Type targetEnumType, Type targetAttributeType)
        {
            foreach (var pair in GetTargetAttributes(targetEnumType, targetAttributeType))
            {
                var dictionary = new Dictionary<string, object>();

                // Only named arguments are read, so values passed to the attribute constructor are
                // left out. An attribute written with Label = "A" yields the entry Label → "A".
                var args = pair.Value.NamedArguments;
                foreach (var arg in args)
                {
                    dictionary.Add(arg.MemberName, arg.TypedValue.Value);
                }

                yield return new KeyValuePair<string, IDictionary<string, object>>(pair.Key, dictionary);
            }
        }
    }
}
