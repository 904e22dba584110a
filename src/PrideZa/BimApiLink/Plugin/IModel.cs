namespace PrideZa.BimApiLink.Plugin
{
	using System.Collections.Generic;
	using PrideZa.BimApi;
	using PrideZa.BimApiLink.Identifiers;
	using SyneLin.OpenModel;

	/// <summary>
	/// The host model as a link sees it: its members and where the export comes from.
	/// </summary>
	public interface IModel
	{
		IEnumerable<Identifier<IIdeaMember1D>> GetAllMembers();

		OriginSettings GetOriginSettings();
	}
}
