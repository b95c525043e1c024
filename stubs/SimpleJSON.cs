// Replacement for SimpleJSON over System.Text.Json: Parse, the string indexer and the conversion to string.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Text that does not parse gives null.</summary>
        public static JSONNode Parse(string aJSON)
        {
            try
            {
                return new JSONNode(JsonDocument.Parse(aJSON).RootElement);
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }

    public class JSONNode
    {
        readonly JsonElement element;

        internal JSONNode(JsonElement element) { this.element = element; }

        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement value;
                // A missing key gives plain null here, whereas SimpleJSON returns a lazy node that
                // merely compares equal to null.
                return element.ValueKind == JsonValueKind.Object && element.TryGetProperty(aKey, out value) ? new JSONNode(value) : null;
            }
        }

        public static implicit operator string(JSONNode d)
        {
            if (d == null) return null;
            return d.element.ValueKind == JsonValueKind.String ? d.element.GetString() : d.element.GetRawText();
        }

        public override string ToString() { return element.GetRawText(); }
    }
}
