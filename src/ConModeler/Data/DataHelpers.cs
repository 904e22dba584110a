/*
 * Extension methods that map the project data contract and its connections onto OpenModel info
 * objects.
 */
using SyneLin.OpenModel.CrossSection;
using System.Linq;

namespace ConModeler.Data
{
	public static class DataHelpers
	{
		/// <summary>
		/// Reads ProjectData and Connections without null checks, so both must be set. Connections
		/// come in the dictionary's enumeration order, each converted by GetConnInfo, and
		/// DesignCode is the enum name from ToString.
		/// </summary>
		public static SyneLin.OpenModel.Connection.ConProjectInfo GetProjectInfo(this ConDataContract src)
		{
			return new SyneLin.OpenModel.Connection.ConProjectInfo()
			{
				Name = src.ProjectData.Name,
				Description = src.ProjectData.Description,
				Author = src.ProjectData.Author,
				Date = src.ProjectData.Date,
				ProjectNumber = src.ProjectData.Number,
				DesignCode = src.ProjectData.CountryCode.ToString(),
				Connections = src.Connections.Select(c => c.Value.GetConnInfo()).ToList()
			};
		}

		/// <summary>
		/// Header must not be null. Identifier is the header's ConnectionID turned into text.
		/// </summary>
		public static SyneLin.OpenModel.Connection.ConnectionInfo GetConnInfo(this ConnData src)
		{
			return new SyneLin.OpenModel.Connection.ConnectionInfo()
			{
				Name = src.Header.Name,
				Id = src.Id,
				Description = src.Header.Description,
				Identifier = src.Header.ConnectionID.ToString()
			};
		}
	}
}
