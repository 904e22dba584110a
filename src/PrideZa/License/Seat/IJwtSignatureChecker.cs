namespace PrideZa.License.Seat
{
	/// <summary>Checks that a seat token is signed by the licence server.</summary>
	public interface IJwtSignatureChecker
	{
		void EnsureSeatTokenIsTrusted(SeatToken seatToken);
	}
}
