namespace PrideZa.ConnectionBasicTypes.Data
{
	/// <summary>
	/// Which concrete cone breakout checks of the anchors are made. The values are separate bits
	/// and Both is a bit of its own, so (Both | Tension).HasFlag(x) holds for Both, Tension and None
	/// but not for Shear (see AnchorageTypeFactory). ModifiedFib, the default of ConnectionSetup, is a
	/// bit of its own that neither helper there counts as Tension or Shear.
	/// </summary>
	public enum ConeBreakoutCheckType
	{
		None = 0,
		Tension = 1,
		Shear = 2,
		Both = 4,
		ModifiedFib = 8,
	}
}
