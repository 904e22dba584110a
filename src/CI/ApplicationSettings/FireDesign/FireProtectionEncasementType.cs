namespace CI.ApplicationSettings.FireDesign
{
	/// <summary>
	/// How the fire protection encloses the steel: along its contour or as a hollow box around it.
	/// </summary>
	public enum FireProtectionEncasementType
	{
		Contour,
		Hollow,
	}
}
