/*
 * A migration progress message with a description, a status and an integer progress.
 * Newtonsoft.Json writes it under lower-case property names, and FromJson reads it back.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Lec;

public class LecMigrationNotification
{
    private string _description;
    private string _status;
    private int _progress;

    /// <summary>
    /// Progress is zero when omitted.
    /// </summary>
    public LecMigrationNotification(string description, string status, int progress = 0) 
    {
        _description = description;
        _status = status;
        _progress = progress;
    }

    [JsonProperty("description")]
    public string Description
    {
        get => _description;
        set => _description = value;
    }

    [JsonProperty("status")]
    public string Status
    {
        get => _status;
        set => _status = value;
    }

    [JsonProperty("progress")]
    public int Progress
    {
        get => _progress;
        set => _progress = value;
    }

    public string ToJson()
    {
        return JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// There is no parameterless constructor, so Newtonsoft uses this one and matches description,
    /// status and progress to the JSON properties by name.
    /// </summary>
    public static LecMigrationNotification FromJson(string json)
    {
        return JsonConvert.DeserializeObject<LecMigrationNotification>(json);
    }
}
