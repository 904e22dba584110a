/// <summary>
/// Reads tokens, characters, numbers, values and bytes; several reads take the first character,
/// which has already been read.
/// </summary>
internal interface IScanner
{
	bool IsEnd();

	string ReadToken();

	bool TryReadChar(char first, out bqb result);

	bool TryReadNumber(char first, out double value);

	byo ReadValue();

	can Resolve(IStreamSession session, [aye] can target);

	byte ReadByte(char first);
}
