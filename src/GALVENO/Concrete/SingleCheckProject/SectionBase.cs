using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.StructModel.Structure;

namespace GALVENO.Concrete.SingleCheckProject
{
	/// <summary>
	/// A checked section with its extremes, in the member it lies in; a kind of section makes its
	/// own kind of extreme.
	/// </summary>
	public abstract class SectionBase : ISectionBase, ISingleCheckSection, INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		public Guid ContainerID { get; set; }

		public int Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public ICheckMember CheckMember { get; set; }

		public IReinforcedSection ReinfSection { get; set; }

		/// <summary>True once the section has been changed.</summary>
		public bool IsModified { get; private set; }

		public List<ISectionExtremeBase> SectionExtremes { get; } = new List<ISectionExtremeBase>();

		public ISectionExtremeBase CreateSectionExtreme()
		{
			var extreme = NewSectionExtreme();
			SectionExtremes.Add(extreme);
			return extreme;
		}

		public void Modify()
		{
			IsModified = true;
		}

		public void NotifyAllChanges()
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(string.Empty));
		}

		protected abstract SectionExtremeBase NewSectionExtreme();
	}
}
