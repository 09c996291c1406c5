// Stand-in for the JSON object model library (NetServ.Net.Json): objects and arrays are built with
// Add and written to a JsonWriter, whose ToString gives the JSON text. Newtonsoft.Json holds the
// values and writes the text.
using System.IO;
using Newtonsoft.Json.Linq;

namespace NetServ.Net.Json
{
    /// <summary>A JSON object: named values in the order they were added.</summary>
    public class JsonObject
    {
        internal readonly JObject Token = new JObject();

        /// <summary>Adds a value: a string, number, bool, null, JsonObject or JsonArray.</summary>
        public void Add(string name, object value)
        {
            Token.Add(name, JsonWriter.ToToken(value));
        }

        public void Write(JsonWriter writer)
        {
            writer.Write(Token);
        }
    }

    /// <summary>A JSON array.</summary>
    public class JsonArray
    {
        internal readonly JArray Token = new JArray();

        public void Add(object value)
        {
            Token.Add(JsonWriter.ToToken(value));
        }

        public void Write(JsonWriter writer)
        {
            writer.Write(Token);
        }
    }

    /// <summary>Collects the JSON text written to it (compact, no indentation).</summary>
    public class JsonWriter
    {
        private readonly StringWriter _text = new StringWriter();

        internal static JToken ToToken(object value)
        {
            if (value is JsonObject)
                return ((JsonObject)value).Token;
            if (value is JsonArray)
                return ((JsonArray)value).Token;
            return value == null ? JValue.CreateNull() : JToken.FromObject(value);
        }

        internal void Write(JToken token)
        {
            _text.Write(token.ToString(Newtonsoft.Json.Formatting.None));
        }

        public override string ToString()
        {
            return _text.ToString();
        }
    }
}
