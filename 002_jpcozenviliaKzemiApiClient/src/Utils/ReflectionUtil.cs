using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace jp.co.zenvilia.KzemiApiClient.Utils
{
    /// <summary>
    /// Reflection helpers that never throw: each lookup or call swallows any exception and reports
    /// failure through a false return, an empty list or a default value.
    /// </summary>
    public static class ReflectionUtil
    {
        /// <summary>
        /// Get a constant enumerator of specified class
        /// </summary>
        public static IEnumerable<string> GetConstEnumerator<TClass>() => GetConstEnumerator<TClass, string>();

        /// <summary>
        /// Get a constant enumerator of specified class
        /// </summary>
        public static IEnumerable<TValue> GetConstEnumerator<TClass, TValue>() where TValue : IEquatable<TValue>
        {
            // Built before the try so that both the early return and the catch hand back whatever
            // was gathered so far, never null.
            var returnValues = new List<TValue>();

            try
            {
                // FlattenHierarchy makes public constants declared on base classes count as well
                // as the class's own.
                var constants = typeof(TClass).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
                if (constants is null || constants.Length == 0)
                {
                    return returnValues;
                }

                foreach (var constant in constants)
                {
                    // This indicates it is a const
                    if (constant.IsLiteral
                        && !constant.IsInitOnly
                        && constant.FieldType == typeof(TValue))
                    {
                        var rawConstant = constant.GetRawConstantValue();
                        // The field type was matched to TValue exactly just above, so this cast
                        // cannot fail; a constant of a derived or convertible type is skipped
                        // instead of converted.
                        returnValues.Add((TValue)rawConstant);
                    }
                }

                return returnValues;
            }
            catch (Exception)
            {
                // If reading one constant throws, the constants already added are still returned,
                // so the list may be partial.
                return returnValues;
            }
        }

        /// <summary>
        /// Check if the const value is defined
        /// </summary>
        public static bool IsConstDefined<TClass>(string value) => IsConstDefined<TClass, string>(value);

        /// <summary>
        /// Check if the const value is defined
        /// </summary>
        public static bool IsConstDefined<TClass, TValue>(TValue value) where TValue : IEquatable<TValue>
        {
            // Each call re-reads the constants by reflection, so repeated checks pay the full
            // lookup cost every time.
            foreach (var val in GetConstEnumerator<TClass, TValue>())
            {
                // A null value cannot call Equals, so it only matches a constant that is itself
                // null, such as a string constant declared as null.
                if (value is null)
                {
                    if (val is null)
                        return true;

                    continue;
                }

                if (value.Equals(val))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the value of a field through its name.
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Expected field type.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="propertyName">Field name</param>
        /// <param name="flags">Search flags</param>
        /// <param name="value"></param>
        private static bool TryGetFieldValue<TClass, TValue>(
            TClass instance,
            string propertyName,
            BindingFlags flags,
            out TValue value)
            where TClass : class
        {
            try
            {
                // Only the exact TClass is searched, not the runtime type of the instance, so a
                // field declared only on a subclass is not found.
                var fieldInfo = typeof(TClass).GetField(name: propertyName, flags);

                if (fieldInfo is not null)
                {
                    var fieldValue = fieldInfo.GetValue(instance);

                    // It handles the case where the value null is actually a valid value.
                    // This can happen when the field is marked as const, for example.
                    if (!fieldInfo.IsLiteral
                        && fieldInfo.FieldType == typeof(TValue)
                        && fieldValue is null)
                    {
                        value = default;
                        return true;
                    }

                    // Covers fields whose type differs from TValue but whose value still fits it,
                    // e.g. an object field holding a string.
                    if (fieldValue is TValue result)
                    {
                        value = result;
                        return true;
                    }
                }

                // Reached when the field is missing or its value does not fit TValue; the out
                // value is default either way.
                value = default;
                return false;
            }
            catch (Exception)
            {
                // GetValue throws when an instance field is read with a null or mismatched
                // instance; that is turned into a false return.
                value = default;
                return false;
            }
        }

        /// <summary>
        /// Gets the value of a field through its name.
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Field type.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="propertyName">Field name</param>
        /// <param name="flags">Search flags</param>
        /// <param name="value"></param>
        private static bool TrySetFieldValue<TClass, TValue>(
            TClass instance,
            string propertyName,
            BindingFlags flags,
            TValue value)
            where TClass : class
        {
            try
            {
                var fieldInfo = typeof(TClass).GetField(name: propertyName, flags);

                if (fieldInfo is not null)
                {
                    // SetValue throws when the value does not fit the field type or a needed
                    // instance is null; the catch below turns that into a false return.
                    fieldInfo.SetValue(instance, value);
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Invokes a method.
        /// </summary>
        /// <typeparam name="TClass">Class containing the method being searched.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="methodName">Method name</param>
        /// <param name="flags">Search flags</param>
        /// <param name="args">Arguments.</param>
        private static void InvokeMethod<TClass>(
            TClass instance,
            string methodName,
            BindingFlags flags,
            params object[] args)
            where TClass : class
        {
            try
            {
                // GetMethod by name alone throws AmbiguousMatchException when overloads exist,
                // which the catch swallows, so overloaded methods are never invoked.
                var methodInfo = typeof(TClass).GetMethod(name: methodName, flags);

                if (methodInfo is not null) methodInfo.Invoke(instance, args);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Invokes a method.
        /// </summary>
        /// <typeparam name="TClass">Class containing the method being searched.</typeparam>
        /// <typeparam name="TResult">The type of the result of the method being searched.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="methodName">Method name</param>
        /// <param name="flags">Search flags</param>
        /// <param name="args">Arguments.</param>
        /// <returns></returns>
        private static TResult InvokeMethod<TClass, TResult>(
            TClass instance,
            string methodName,
            BindingFlags flags,
            params object[] args)
            where TClass : class
        {
            try
            {
                var methodInfo = typeof(TClass).GetMethod(name: methodName, flags);

                if (methodInfo is not null)
                {
                    var result = methodInfo.Invoke(instance, args);
                    // A void method, a null result, or a result not of TResult all give default,
                    // with no way to tell them apart from a real default return.
                    if (result is TResult tResult) return tResult;
                }

                return default;
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// Get the value of a nonPublic instance field.
        /// same name field is exists in base class or not, this method will not assign value. 
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Expected field type.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="propertyName">Non public field name</param>
        /// <param name="fieldValue">Pass by reference used for retrieving the value of the field.</param>
        public static bool TryGetNonPublicFieldValue<TClass, TValue>(
             TClass instance,
             string propertyName,
             out TValue fieldValue)
             where TClass : class
        {
            var result = TryGetFieldValue(instance, propertyName, BindingFlags.NonPublic | BindingFlags.Instance, out fieldValue);

            return result;
        }

        /// <summary>
        /// Set the field value to the nonPublic instance field specified.
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Field type.</typeparam>
        /// <param name="instance">Instance of the class in which the field is being searched for.</param>
        /// <param name="propertyName">Non public field name</param>
        /// <param name="value">Field value set on</param>
        public static bool TrySetNonPublicFieldValue<TClass, TValue>(
            TClass instance,
            string propertyName,
            TValue value)
            where TClass : class
        {
            return TrySetFieldValue(instance, propertyName, BindingFlags.NonPublic | BindingFlags.Instance, value);
        }

        /// <summary>
        /// Get the value of a nonPublic static field.
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Expected field type.</typeparam>
        /// <param name="propertyName">Non public field name</param>
        /// <param name="value">Not valid value if this method return false. The field value otherwise.</param>
        public static bool TryGetNonPublicStaticFieldValue<TClass, TValue>(
            string propertyName,
            out TValue value)
            where TClass : class
        {
            // default(TClass) is null, which is the instance reflection expects for static fields.
            return TryGetFieldValue(default(TClass), propertyName, BindingFlags.NonPublic | BindingFlags.Static, out value);
        }

        /// <summary>
        /// Set value to the field specified.
        /// </summary>
        /// <typeparam name="TClass">Class containing the field being searched.</typeparam>
        /// <typeparam name="TValue">Field type.</typeparam>
        /// <param name="propertyName">Non public field name</param>
        /// <param name="value">Field value set on</param>
        public static bool TrySetNonPublicStaticFieldValue<TClass, TValue>(
            string propertyName,
            TValue value)
            where TClass : class
        {
            return TrySetFieldValue(default(TClass), propertyName, BindingFlags.NonPublic | BindingFlags.Static, value);
        }

        /// <summary>
        /// Invokes a nonPublic method but returns no value.
        /// </summary>
        /// <typeparam name="TClass">Class containing the method being searched.</typeparam>
        /// <param name="instance">Instance of the class in which the method is being searched for.</param>
        /// <param name="methodName">Method name</param>
        /// <param name="args">Arguments.</param>
        public static void InvokeNonPublicMethod<TClass>(TClass instance, string methodName, params object[] args)
            where TClass : class
        {
            // The InvokeMethod flag has no effect on GetMethod; the search still uses only
            // NonPublic and Instance.
            InvokeMethod(instance, methodName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, args);
        }

        /// <summary>
        /// Invokes a nonPublic method.
        /// </summary>
        /// <typeparam name="TClass">Class containing the method being searched.</typeparam>
        /// <typeparam name="TResult">The type of the result of the method being searched.</typeparam>
        /// <param name="instance">Instance of the class in which the method is being searched for.</param>
        /// <param name="methodName">Method name</param>
        /// <param name="args">Arguments.</param>
        public static TResult InvokeNonPublicMethod<TClass, TResult>(TClass instance, string methodName, params object[] args)
            where TClass : class
        {
            return InvokeMethod<TClass, TResult>(instance, methodName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.InvokeMethod, args);
        }
    }
}
