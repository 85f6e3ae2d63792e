// Stand-in for the host program's search SDK: writes a built search set as JSON.
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Welletec.Pilot.Bim.Search.SDK.Serialization
{
    public class SearchSetSerializer
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() }
        };

        public string SerializeToJson(SearchSetState state) => JsonSerializer.Serialize(state.Root, options);
    }
}
