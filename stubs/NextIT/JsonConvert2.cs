// Replaces the maker's NextIT.Common library, which is not available here: only the members that
// the program calls, on Newtonsoft.Json.
using Newtonsoft.Json;

namespace NextIT.Common.Base
{
    public static class JsonConvert2
    {
        public static string SerializeObject3(object value)
        {
            return JsonConvert.SerializeObject(value, Formatting.Indented);
        }

        public static T DeserializeObject4<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
