using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's weather, by the number of the quick-play weather choice. A weather with a slow patch
/// scatters that patch over the pitch; rain makes tackles slide further.
/// </summary>
public class WeatherManager : MonoBehaviour
{
    public Mother mother;

    // One entry for each weather; an entry without a patch is dry weather.
    public List<SlowPatch> weatherPatches = new List<SlowPatch>();
    public int patchesPerMatch = 8;
    public int currentWeather;

    public void SetWeatherTypeByNumber(int n)
    {
        currentWeather = n;
        SlowPatch patch = weatherPatches[n];
        if (patch == null)
        {
            return;
        }

        float half = mother.pitchManager.PitchDiameter / 2;
        for (int i = 0; i < patchesPerMatch; i++)
        {
            Vector3 pos = mother.pitchManager.CentrePoint.position + new Vector3(Random.Range(-half, half), 0, Random.Range(-half, half));
            SlowPatch p = Instantiate(patch, pos, Quaternion.identity);
            p.RandomiseFade(0.4f, 1f);
        }
    }

    public bool IsRaining()
    {
        SlowPatch patch = weatherPatches[currentWeather];
        return patch != null && patch.ourType == SlowPatchType.Rain;
    }
}
