namespace CI.ApplicationSettings.PreDesign
{
	/// <summary>
	/// How pre-designed dimensions are rounded. The files name the same two modes in several ways:
	/// every metric name stands for None, every imperial name (inches, 1/8") for Imperial.
	/// </summary>
	public enum PreferredRounding
	{
		None = 0,
		Metric = None,
		mm = None,
		mm1 = None,
		e2 = None,
		mmAnd1deciDigit = None,
		Imperial = 1,
		IS = Imperial,
		inches = Imperial,
		RoundUp = Imperial,
		Roundup = Imperial,
		Length_1_8_mm = Imperial,
		ThreeSignificantDigits = 2,
	}
}
