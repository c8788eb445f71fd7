namespace ApiJson
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text.Json;

    /// <summary>
    /// Reads the server's JSON replies.
    /// </summary>
    public static class JsonObject
    {
        /// <summary>
        /// The value of a key of a JSON object, as text: a string as it is, anything else as its
        /// JSON. A missing key gives null.
        /// </summary>
        public static string GetValueByKey(string json, string key)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                JsonElement value;
                if (!document.RootElement.TryGetProperty(key, out value)) return null;
                return value.ValueKind == JsonValueKind.String ? value.GetString() : value.GetRawText();
            }
        }

        public static int GetInt(Dictionary<string, object> json, string key)
        {
            return json.ContainsKey(key) && json[key] != null ? Convert.ToInt32(json[key], CultureInfo.InvariantCulture) : 0;
        }

        public static string GetString(Dictionary<string, object> json, string key)
        {
            return json.ContainsKey(key) && json[key] != null ? json[key].ToString() : string.Empty;
        }

        public static bool GetBool(Dictionary<string, object> json, string key)
        {
            return json.ContainsKey(key) && json[key] is bool && (bool)json[key];
        }

        public static List<Dictionary<string, object>> GetList(Dictionary<string, object> json, string key)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            if (json.ContainsKey(key) && json[key] is List<object>)
            {
                foreach (object item in (List<object>)json[key]) list.Add((Dictionary<string, object>)item);
            }
            return list;
        }
    }
}
