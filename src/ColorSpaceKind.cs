/// <summary>
/// Eleven color space kinds, valued 0 through 10 in declared order.
/// </summary>
internal enum ColorSpaceKind
{
	DeviceGray,
	DeviceRGB,
	DeviceCMYK,
	CalGray,
	CalRGB,
	Lab,
	ICCBased,
	Indexed,
	Pattern,
	Separation,
	DeviceN
}
