namespace PrideZa.SMember.UI.Messages
{
	/// <summary>
	/// The payload of OpenProjectEvent: a request to open a project.
	/// </summary>
	public class OpenProjectRequest
	{
	}
}
