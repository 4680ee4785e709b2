/// <summary>
/// Int-backed weather kinds: sunny, snow and heavy snow; EW_Max is three.
/// </summary>
public enum EWeather : int
{
	EW_Sunny,
	EW_Snow,
	EW_SnowHeavy,
	EW_Max
}
