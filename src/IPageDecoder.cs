/// <summary>
/// Reports readiness and tries to decode a byte code through a stream reader.
/// </summary>
internal interface IPageDecoder
{
	bool IsReady();

	bool TryDecode(byte code, IStreamReader reader, out aen result);
}
