namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	using PrideZa.BimApi;
	using PrideZa.TeklaStructuresPlugin.Importers;
	using SyneLin.OpenModel.Connection;

	/// <summary>
	/// A cut of one exchanged object by another (a member, plate or work plane).
	/// </summary>
	internal class Cut : BimApiObject, IIdeaCut
	{
		public Cut(IImportContext context, string no)
			: base(context, no)
		{
			this.Token = new PersistenceToken(this);
		}

		public IIdeaObject ConnectedMember1 { get; set; }

		public IIdeaObject ConnectedMember2 { get; set; }

		public CutMethod Method { get; set; }

		public IIdeaPersistenceToken Token { get; }
	}
}
