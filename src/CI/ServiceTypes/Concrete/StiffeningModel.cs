namespace CI.ServiceTypes.Concrete
{
	/// <summary>
	/// Model of the tension stiffening of concrete round a reinforcement bar: the shape of the
	/// effective concrete area, or none (NoSC).
	/// </summary>
	public enum StiffeningModel
	{
		NoSC,
		LIKE_BASE_MATERIAL,
		RECTANGLE,
		TRIANGLE,
		DIAMOND,
	}
}
