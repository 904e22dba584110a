namespace PrideZa.TeklaStructuresPlugin.BimApi
{
	using System;
	using PrideZa.BimApi;
	using PrideZa.TeklaStructuresPlugin.Importers;

	/// <summary>
	/// Base of the exchange objects the Tekla link builds: the number it was imported under, a name,
	/// and lookup of the objects it refers to through the import context.
	/// </summary>
	internal abstract class BimApiObject : IIdeaObject
	{
		private readonly object no;

		protected BimApiObject(string no)
		{
			this.no = no;
			this.Name = no;
		}

		protected BimApiObject(IImportContext context, string no)
			: this(no)
		{
			this.Context = context;
		}

		protected IImportContext Context { get; }

		public virtual object No => this.no;

		public virtual string NoToString => this.No?.ToString();

		public virtual string Name { get; set; }

		public Guid Guid { get; } = Guid.NewGuid();

		public string ConObjectID { get; private set; }

		protected void SetConObjectID(string id)
		{
			this.ConObjectID = id;
		}

		protected T GetObject<T>(object objectNo)
			where T : class, IIdeaObject
		{
			return this.Context.GetIdeaObject(typeof(T), objectNo) as T;
		}
	}
}
