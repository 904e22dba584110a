/*
 * Contract to load from a stream, return text and apply chp values.
 */
using System.IO;

internal interface IDocumentWriter
{
	string GetText();

	void Load(Stream stream);

	void Apply(chp value);
}
