/*
 * Records a clash found between connection parts: its kind, the parts involved and a Clash detail
 * object, plus a debugger label built from them. The default constructor starts with NotSet, an
 * empty part list and a new Clash. The copy constructor assigns the source's part collection and
 * Clash object by reference, so both instances share them.
 */
using GALVENO.StructModel.Structure;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplay, nq}")]
    public partial class PlateWeldClash : ConnectionPartBase, IPlateWeldClash
    {
        #region Constructor

        public PlateWeldClash()
        {
            ClashType = ClashType.NotSet;
            this.ClashedParts = new List<IConnectionPart>();
            this.Clash = new Clash();
        }

        public PlateWeldClash(IPlateWeldClash source)
        {
            this.ClashType = source.ClashType;
            this.ClashedParts = source.ClashedParts;
            this.Clash = source.Clash;
        }
        #endregion

        #region Properties

        public ClashType ClashType { get; set; }

        public IEnumerable<IConnectionPart> ClashedParts { get; set; }

        public IClash Clash { get; set; }

        /// <summary>
        /// For PlateClash the first two parts are both named as plates. For WeldClash the first
        /// part is formatted as a weld and the second as a plate. Any other type leaves the clash
        /// text empty. Both branches need at least two parts, since ElementAt throws when there are
        /// fewer.
        /// </summary>
        private string DebuggerDisplay
        {
            get
            {
                string clashText = "";
                if (ClashType == ClashType.PlateClash)
                {
                    IPlate firstPlate = ClashedParts.ElementAt(0) as IPlate;
                    IPlate secondPlate = ClashedParts.ElementAt(1) as IPlate;

                    string firstPlateName = GetPlateNameDebug(firstPlate);
                    string secondPlateName = GetPlateNameDebug(secondPlate);

                    clashText = string.Format(Messages.PlateWeldClash_DebuggerDisplay_FormatPlatesClash, firstPlateName, secondPlateName);
                }
                else if (ClashType == ClashType.WeldClash)
                {
                    IWeld firstWeld = ClashedParts.ElementAt(0) as IWeld;
                    IPlate secondPlate = ClashedParts.ElementAt(1) as IPlate;

                    clashText = string.Format(Messages.PlateWeldClash_DebuggerDisplay_FormatWeldClash, firstWeld, secondPlate);
                }

                return string.Format(Messages.PlateWeldClash_DebuggerDisplay_Format, ClashType, clashText);
            }
        }

        /// <summary>
        /// Joins up to three pieces: the name with its suffix if the name is not empty, the
        /// assembly name with its suffix if an assembly is set, and the plate's debug info.
        /// string.Concat treats the null pieces as empty.
        /// </summary>
        private string GetPlateNameDebug(IPlate plate)
        {
            return string.Concat(
                string.IsNullOrEmpty(plate.Name) ? null : plate.Name + Messages.PlateWeldClash_PlateWeld_PlateLabelSuffix,
                plate.Assembly == null ? null : plate.Assembly.Name + Messages.PlateWeldClash_PlateWeld_AssemblyLabelSuffix,
                plate.GetDebugInfo());
        }


        #endregion
    }
}
