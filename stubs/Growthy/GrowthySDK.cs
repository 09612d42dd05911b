// Stand-in for the Growthy analytics SDK: a sink that prints each record it is handed as one Debug.Log line.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class GrowthySDK
{
    static readonly JsonSerializerOptions json = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    /// <summary>Sends one analytics record: printed as `Growthy &lt;name&gt; &lt;record as JSON&gt;`.</summary>
    public static void Track(string name, Dictionary<string, object> record) =>
        UnityEngine.Debug.Log($"Growthy {name} {JsonSerializer.Serialize(record, json)}");
}
