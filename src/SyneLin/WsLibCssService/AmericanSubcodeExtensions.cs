namespace SyneLin.WsLibCssService
{
	/// <summary>
	/// The design method of an American subcode: load and resistance factor design (LRFD) or
	/// allowable strength design (ASD).
	/// </summary>
	public static class AmericanSubcodeExtensions
	{
		public static bool IsLRFD(this AmericanSubcode subcode)
		{
			switch (subcode)
			{
				case AmericanSubcode.Aisc10360LrfdAisc3132:
				case AmericanSubcode.Aisc16360LrfdAisc3142:
				case AmericanSubcode.Aisc22360LrfdAisc36022:
					return true;
				default:
					return false;
			}
		}

		public static bool IsASD(this AmericanSubcode subcode)
		{
			switch (subcode)
			{
				case AmericanSubcode.Aisc10360AsdAisc3122:
				case AmericanSubcode.Aisc16360AsdAisc3142:
				case AmericanSubcode.Aisc22360AsdAisc36022:
					return true;
				default:
					return false;
			}
		}
	}
}
