namespace PrideZa.TeklaStructuresPlugin.Importers
{
	using PrideZa.BimApi;

	/// <summary>
	/// Typed lookup of exchange objects through an import context.
	/// </summary>
	internal static class ImportContextExtensions
	{
		public static T GetIdeaObject<T>(this IImportContext context, object no)
			where T : class, IIdeaObject
		{
			return context.GetIdeaObject(typeof(T), no) as T;
		}
	}
}
