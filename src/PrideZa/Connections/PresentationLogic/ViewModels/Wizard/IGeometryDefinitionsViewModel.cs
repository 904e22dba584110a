/*
 * Exposes geometry options laid out as rows: rows of groups, one predefined row and rows of single
 * options. It also holds the selected option, raises change notifications and is disposable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    public interface IGeometryDefinitionsViewModel : INotifyPropertyChanged, IDisposable
    {
        IEnumerable<IEnumerable<IGeometryDefinitionGroupViewModel>> GroupRows { get; }
        
        IEnumerable<IGeometryDefinitionViewModel> PredefinedRow { get; }

        IEnumerable<IEnumerable<IGeometryDefinitionViewModel>> Rows { get; }

        IGeometryDefinitionViewModel SelectedGeometryDefinition { get; set; }
    }
}
