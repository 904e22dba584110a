/// <summary>
/// Extends ajs with paired getters and setters for title and author strings.
/// </summary>
internal interface IDocumentInfo : ajs
{
	string GetTitle();

	void SetTitle(string title);

	string GetAuthor();

	void SetAuthor(string author);
}
