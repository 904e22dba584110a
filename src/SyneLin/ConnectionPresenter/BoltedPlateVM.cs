using CI.DataModel;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace SyneLin.ConnectionPresenter
{
    /// <summary>
    /// Represents view of the bolted plate
    /// </summary>
    public partial class BoltedPlateVM : IModelItem, IComparable
    {
        private IList<double> temperatures;

        private double temperature;

        /// <summary>
        /// Initializes a new instance of the <see cref="BoltedPlateVM"/> class.
        /// </summary>
        /// <param name="plate">plate in connection</param>
        /// <param name="fasteners">fasteners applied on the plate</param>
        /// <param name="temperatures">temperatures</param>
        /// <param name="temperature">Additional temperature</param>
        public BoltedPlateVM(IPlate plate, List<IFastenerGrid> fasteners, IList<double> temperatures = null, double temperature = 0)
        {
            // Neither argument is checked for null; unlike the temperatures, both can be replaced
            // later through their setters.
            this.Fasteners = fasteners;
            this.BoltedPlate = plate;
            // The caller's list is held by reference, so later changes to it show through
            // Temperatures; it stays null when none is passed.
            this.temperatures = temperatures;
            // Zero when not passed; held apart from the individual values and never combined with
            // them here.
            this.temperature = temperature;
        }

        /// <summary>
        /// Gets or sets the fasteners connected to this plate
        /// </summary>
        public List<IFastenerGrid> Fasteners
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the bolted plate from connection
        /// </summary>
        public IPlate BoltedPlate
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the individual temperatures of the plate
        /// </summary>
        public IList<double> Temperatures
        {
            get
            {
                return this.temperatures;
            }
        }

        /// <summary>
        /// Gets the additional temperature of the plate
        /// </summary>
        public double Temperature
        {
            get
            {
                return this.temperature;
            }
        }
    }
}
