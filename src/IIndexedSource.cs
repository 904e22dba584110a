/// <summary>
/// Returns ack items by integer index, counting from the start or the end.
/// </summary>
internal interface IIndexedSource
{
	ack GetItemAt(int index);

	ack GetItemFromEnd(int index);
}
