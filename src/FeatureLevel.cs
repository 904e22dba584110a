/// <summary>
/// Direct3D feature levels whose values rise steadily from 9_1 to 12_1.
/// </summary>
internal enum FeatureLevel
{
	Level_9_1 = 37120,
	Level_9_2 = 37376,
	Level_9_3 = 37632,
	Level_10_0 = 40960,
	Level_10_1 = 41216,
	Level_11_0 = 45056,
	Level_11_1 = 45312,
	Level_12_0 = 49152,
	Level_12_1 = 49408
}
