using System;

namespace UnknownProcessor.Extensions
{
    public static class ValueExtensions
    {
        /// <summary>
        /// A timestamp made of digits only, for file names: 2024-03-05 14:07:09 gives "20240305140709".
        /// </summary>
        public static string ToNumbers(this DateTime dateTime) => dateTime.ToString("yyyyMMddHHmmss");

        public static bool IsNullOrWhiteSpace(this string text) => string.IsNullOrWhiteSpace(text);

        public static bool IsNullableType(this Type type) => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>);
    }
}
