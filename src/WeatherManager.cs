using UnityEngine;

/// <summary>
/// The match's weather.
/// </summary>
public class WeatherManager : MonoBehaviour
{
    public void SetWeatherTypeByNumber(int n)
    {
    }

    public bool IsRaining()
    {
        return false;
    }
}
