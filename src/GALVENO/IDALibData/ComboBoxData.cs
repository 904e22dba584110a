using System.Collections.ObjectModel;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.IDALibData
{
	/// <summary>
	/// The ComboBoxData in ItemControl.
	/// </summary>
	public class ComboBoxData : ObservableCollection<string>
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ComboBoxData()
		{
			// Item order fixes each option's index, so a selected index bound to a position
			// depends on calculated, factor input, length input staying in this order.
			this.Add(Resources.Calculated);
			this.Add(Resources.Userinputfactor);
            this.Add(Resources.Userinputlength);
        }
	}


    /// <summary>
    /// The ComboBoxData for LTB in ItemControl.
    /// </summary>
    public class ComboBoxDataLTB : ObservableCollection<string>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxDataLTB()
        {
            this.Add(Resources.McrCalc);
            this.Add(Resources.UserinputMcr);

        }
    }

    /// <summary>
    /// A plain list, unlike its siblings, so items added after a binding is made raise no change
    /// notifications.
    /// </summary>
    public class ComboBoxDataLTBKfactors : System.Collections.Generic.List<string>
    {
        public ComboBoxDataLTBKfactors()
        {
            this.Add(Resources.Calculated);
            this.Add(Resources.Userinputfactor);
        }
    }


    /// <summary>
    /// The ComboBoxData in ItemControl.
    /// </summary>
    public class ComboBoxDataYZ : ObservableCollection<string>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ComboBoxDataYZ()
        {
            // Offers no calculated option, so index 0 here is user factor input rather than
            // calculated.
            this.Add(Resources.Userinputfactor);
            this.Add(Resources.Userinputlength);      
        }
    }

}
