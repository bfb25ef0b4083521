/*
 * Carries an array of field ids and one surface id, converted to and from JSON by Newtonsoft.Json.
 */
using Newtonsoft.Json;

public class FiltrationInfo
{
    public int[] FilterFieldIds { get; set; }
    public int TargetSurfaceId { get; set; }
    /// <summary>
    /// Missing JSON keys leave FilterFieldIds null and TargetSurfaceId 0, and malformed text
    /// throws.
    /// </summary>
    public static FiltrationInfo Deserialize(string str) => JsonConvert.DeserializeObject<FiltrationInfo>(str);
    public string Serialize() => JsonConvert.SerializeObject(this);
}
