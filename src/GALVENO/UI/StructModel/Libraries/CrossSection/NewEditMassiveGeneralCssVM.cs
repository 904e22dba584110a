/*
 * Edits a massive general cross-section whose shape comes from its first component. When the
 * original cross-section is set, that component's geometry is cloned and wrapped in a shape
 * editor, so edits stay off the original until applied. AplyChanges checks the material, writes
 * material, edited region and name back to the first component, marks every component modified and
 * raises change notifications.
 */
using System;
using System.Windows;

using GALVENO.StructModel.Libraries.CrossSection;

using PrideZa.Mvvm;
using CI.DataModel;
using Unity;
using SyneLin.MPRL;
using GALVENO.StructModel.Libraries;
using CI.Geometry2D;
using GALVENO.UI.Geometry;

namespace GALVENO.UI.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// Represents store of properties for editing a massive general cross-section
	/// </summary>
	public class NewEditMassiveGeneralCssVM : NewEditCssVMBase
	{
        /// <summary>
        /// Geometry of the first component
        /// </summary>
        private IRegion2D geometry;

        /// <summary>
        /// Editor of the geometry of the first component
        /// </summary>
        private GeneralShapeVM generalShapeEditor;

        /// <summary>
        /// Constructor.
        /// </summary>
        public NewEditMassiveGeneralCssVM(IMprlManager mprl,
                                          IContainerStorage contStorage,
                                          ICrossSection css,
                                          ILibraryController projLibrary): base(mprl, contStorage, css, projLibrary)
		{
            
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        [InjectionConstructor]
        public NewEditMassiveGeneralCssVM(IMprlManager mprl) : base(mprl)
        {
	    }

        protected override void OriginalCssChanged(ICrossSection css)
        {
            // The base handling runs first, and the editor is rebuilt only when a cross-section is
            // present.
            base.OriginalCssChanged(css);

            // On null, the geometry and editor from any earlier cross-section are left in place.
            if (css == null)
                return;

            // Only component zero is read, so a cross-section with no components would fail here.
            geometry = (IRegion2D)((ICloneable)css.Components.Items[0].Geometry).Clone();
            // The editor is bound to the clone, not to the cross-section's own geometry.
            generalShapeEditor = new GeneralShapeVM(geometry);
        }

        /// <summary>
        /// AplyChanges reads its Region, so this must be non-null before applying.
        /// </summary>
        public GeneralShapeVM GeneralShapeEditor
        {
            get
            {
                return generalShapeEditor;
            }
            set
            {
                generalShapeEditor = value;
            }
        }

        /// <summary>
        /// Holds the clone made from the original, not the region written back on apply.
        /// </summary>
        public IRegion2D Geometry
        {
            get
            {
                return geometry;
            }
            set
            {
                geometry = value;
            }
        }


        /// <summary>
        /// Method for applying changes that user made to store of properties.
        /// </summary>
        /// <returns>True, if changes were succesfully applied.</returns>
        public override bool AplyChanges()
        {
            // A material carrying this sentinel name counts as unset, and nothing is changed.
            if (Material == null || Material.Name == "###FictiveMaterial###")
            {
                MessageBox.Show("Material is not set!");
                return false;
            }

            // Runs before Region is read, so the written geometry follows the editor's update.
            GeneralShapeEditor.UpdateModel();

            OriginalCss.Components.Items[0].Material = Material;
            OriginalCss.Components.Items[0].Geometry = GeneralShapeEditor.Region;

            // Material, geometry and name all go onto the original object directly.
            OriginalCss.Name = CrossSectionName;

            // set modified
            foreach (var component in OriginalCss.Components.Items)
            {
                ElementBase elem = (ElementBase)component;
                if (elem != null)
                    elem.Modify();
            }

            (OriginalCss as ElementBase).NotifyAllChanges();

            // False only comes from the missing-material check above.
            return true;
        }
    }
}
