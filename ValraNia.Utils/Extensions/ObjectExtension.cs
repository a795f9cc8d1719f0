/*
 * Serializes any object to a JSON string with Json.NET's default settings.
 */
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace ValraNia.Utils.Extensions
{
    public static class ObjectExtension
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
