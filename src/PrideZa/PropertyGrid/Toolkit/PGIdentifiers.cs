using System;
using System.Collections.Generic;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.PropertyGrid.Commands;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.DataFeeds;
using SyneLin.WsLibCssService;

namespace PrideZa.PropertyGrid.Toolkit
{
	/// <summary>
	/// Keys of the parameters, data feeds and commands that the grid's controls of the structural
	/// model (materials ...) share with the modules that register them.
	/// </summary>
	public static class PGIdentifiers
	{
		/// <summary>The id of the control that picks a material of the structural model.</summary>
		public const string MaterialSelector = nameof(MaterialSelector);

		/// <summary>The kinds of material a material row offers (flags).</summary>
		public static readonly ParameterKey<MaterialType> MaterialFilter = new ParameterKey<MaterialType>(nameof(MaterialFilter));

		/// <summary>The materials of the structural model.</summary>
		public static readonly DataFeed<IEnumerable<IMaterial>> SMMaterialFeed = new DataFeed<IEnumerable<IMaterial>>(nameof(SMMaterialFeed));

		/// <summary>Adds a material to the structural model; the payload's callback gets the new material.</summary>
		public static readonly Command<AddSMMaterialPayload> AddSMMaterial = new Command<AddSMMaterialPayload>(nameof(AddSMMaterial));

		/// <summary>Edits a material of the structural model and answers the edited material (null when the edit is cancelled).</summary>
		public static readonly Command<IMaterial, IMaterial> EditSMMaterial = new Command<IMaterial, IMaterial>(nameof(EditSMMaterial));

		/// <summary>Input of <see cref="AddSMMaterial"/>: the kinds of material the new one may be of and the callback receiving it.</summary>
		public class AddSMMaterialPayload
		{
			public AddSMMaterialPayload(MaterialType materialFilter, Action<IMaterial> onMaterialAdded)
			{
				MaterialFilter = materialFilter;
				OnMaterialAdded = onMaterialAdded;
			}

			public MaterialType MaterialFilter { get; }

			public Action<IMaterial> OnMaterialAdded { get; }
		}
	}
}
