namespace CI.ApplicationSettings.LoadExtremes
{
	/// <summary>
	/// The load-extremes settings (SettingsType.LoadExtremes): for each internal force component
	/// the limit below which its extremes are left out.
	/// </summary>
	public interface ILoadExtremesSetings
	{
		double N_limit { get; }

		double Vy_limit { get; }

		double Vz_limit { get; }

		double Mx_limit { get; }

		double My_limit { get; }

		double Mz_limit { get; }
	}
}
