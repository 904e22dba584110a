namespace PrideZa.License.Seat
{
	/// <summary>Stores the seat token.</summary>
	public interface ISeatStorage
	{
		SeatToken LoadSeatTokenV1();

		SeatToken LoadSeatTokenV2();

		void ClearSeatTokenV1();

		void SaveSeatTokenV2(SeatToken seatToken);
	}
}
