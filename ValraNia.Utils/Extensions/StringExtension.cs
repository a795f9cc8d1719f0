/*
 * Provides a null-tolerant ToString plus helpers that turn JSON text into a typed object or read
 * one top-level field from it.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ValraNia.Utils.Extensions
{
    /// <summary>
    /// string扩展方法辅助访问json内部的值
    /// </summary>
    public static class StringExtension
    {
        public static string ToStringEx(this object obj) 
        {
            if(obj == null)
            {
                return string.Empty;
            }
            else
            {
                return obj.ToString();
            }
        }

        public static T FromJson<T>(this string input)
        {
            return JsonConvert.DeserializeObject<T>(input);
        }

        public static T GetFieldValue<T>(this string json, string fieldName)
        {
            var o = JObject.Parse(json);
            // Only a top-level property is looked up, so a name such as "a.b" is matched literally
            // and not as a path.
            return o.Value<T>(fieldName);
        }
    }
}
