using System;
using System.Linq;
using SyneLin.Connections;
using Unity;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Creates the library command item of an operation from the command id. A library command
	/// class names the command it edits by its Guid attribute.
	/// </summary>
	public class LibCommandFactory
	{
		private static readonly Lazy<Type[]> libCmdTypes = new Lazy<Type[]>(() =>
			typeof(ILibCmdItem).Assembly.GetTypes()
				.Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(ILibCmdItem).IsAssignableFrom(t))
				.ToArray());

		private readonly IUnityContainer container;

		public LibCommandFactory(IUnityContainer container, IConnectionCommandFactory commandFactory)
		{
			this.container = container;
			CommandFactory = commandFactory;
		}

		/// <summary>Factory of the connection commands and their data.</summary>
		public IConnectionCommandFactory CommandFactory { get; }

		/// <summary>
		/// A new library command item for the command; its constructor arguments come from the
		/// container. Null when no library command stands for the command.
		/// </summary>
		public ILibCmdItem CreateType(Guid commandId)
		{
			Type type = libCmdTypes.Value.FirstOrDefault(t => t.GUID == commandId);
			if (type == null)
			{
				return null;
			}

			var item = (ILibCmdItem)container.Resolve(type);
			item.Initialize(this);
			return item;
		}
	}
}
