/*
 * Stores one temperature value together with the connection parts it applies to, plus the shared
 * operation id, imported flag, name and active flag. The constructor passes the object to
 * InitFromClassParameters keyed on ITemperatureParam, and every accessor is a direct field read or
 * write.
 */
using System.Collections.Generic;
using SyneLin.Connections.Model;


namespace SyneLin.Connections.Param
{
    /// <summary>
    /// Parameters for Temperature class
    /// </summary>
    /// <seealso cref="ConnectionParamBase" />
    /// <seealso cref="ITemperatureParam" />
    public class TemperatureParam:ConnectionParamBase, ITemperatureParam
    {

        public TemperatureParam()
        {
            InitFromClassParameters<ITemperatureParam>(this);
        }

        int mopecationId;
        public int OperationId
        {
            get => mopecationId;
            set
            {
                mopecationId = value;
            }
        }

        bool mimported;
        public bool Imported
        {
            get => mimported;
            set
            {
                mimported = value;
            }
        }


        string mname;
        public string Name
        {
            get => mname;
            set
            {
                mname = value;
            }
        }


        bool misactive;
        public bool IsActive
        {
            get => misactive;
            set
            {
                misactive = value;
            }
        }

        /// <summary>
        /// No unit conversion or range check is done, so the double is stored as given.
        /// </summary>
        double mtemperature;
        public double Temperature
        {
            get => mtemperature;
            set
            {
                mtemperature = value;
            }
        }

        /// <summary>
        /// The setter keeps the sequence reference itself, so a lazily evaluated query is re-run
        /// each time a reader enumerates TemperatureParts, and later changes to an underlying
        /// collection show through. Null is allowed and is the initial value.
        /// </summary>
        IEnumerable<IConnectionPart> mtemperatureparts;
        public IEnumerable<IConnectionPart> TemperatureParts
        {
            get => mtemperatureparts;
            set
            {
                mtemperatureparts = value;
            }
        }
    }
}
