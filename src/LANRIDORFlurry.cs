using System.Collections.Generic;
using Analytics;

/// <summary>
/// Logs an event with one key/value parameter through Flurry.
/// </summary>
public class LANRIDORFlurry : MonoSingleton<LANRIDORFlurry>
{
    public void pSetEventKeyVal(string key, string value)
    {
        MonoSingleton<Flurry>.Instance.LogEvent(key, new Dictionary<string, string> { { key, value } });
    }
}
