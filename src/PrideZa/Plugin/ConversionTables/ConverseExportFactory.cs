/*
 * Sets up export conversion: the constructor forwards the model, the cross-section and material
 * lists and this type's full name to the base factory, and Init installs the export converters.
 */
using SyneLin.OpenModel;
using System.Collections.Generic;
using System;
using SyneLin.OpenModel.Loading;
using PrideZa.ConnectionChecks;
using PrideZa.CrossectionConverters;
using PrideZa.MaterialConverters;
using PrideZa.OtherConverters;

namespace PrideZa.Plugin.ConversionTables
{
	public class ConverseExportFactory : ConverseFactory
    {
        /// <summary>
        /// The name comes from typeof, so any subclass still passes this class's name.
        /// </summary>
        public ConverseExportFactory(
            OpenModel openModel,
            IList<Tuple<string, string, string, string>> crossectionList, 
            IList<Tuple<string, string, string>> materialList) 
            : base(
                openModel, 
                crossectionList, 
                materialList, 
                typeof(ConverseExportFactory).FullName)
        {
        }

        protected override void Init()
        {
            // Each converter gets this factory as a back-reference.
            CrosssectionConverter = new CrossectionExportConverter(this);
            MaterialConverter = new MaterialExportConverter(this);
            OtherConverter = new OtherExportConverter(this);
        }
    }
}
