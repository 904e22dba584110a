/*
 * Wraps a bolt assembly from the structural material database as connector properties. The
 * constructor checks and stores the assembly, and nearly every property reads straight from it or
 * from its grade (Metric). The interface setters throw NotSupportedException, so those values can
 * change only through the assembly itself. SlottedHoleAngle and SizeFactor are the only values
 * kept here that can be set. Clone returns a shallow copy that shares the same assembly.
 */
using System;
using System.Collections.Generic;
using SyneLin.Connections.Model;
using SyneLin.OpenModel.Connection;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.HKG;
using SyneLin.MprlModel.DataContract;

namespace SyneLin.Connections.Wrapper
{
	///<summary>
	///Data class for the MPRL connector properties.
	///</summary>

	public  partial class MprlConnectorProp : IConnectorProperties, ICloneable
	{
		/// <summary>
		/// Set once in the constructor, which rejects null. All interface getters read through it,
		/// so any change to the assembly shows in every property.
		/// </summary>
		IBoltAssembly m_BoltAssembly;
        /// <summary>
        /// Plain stored value with no range check; it stays 0 until set.
        /// </summary>
        private double m_SlottedHoleAngle;
        public double SlottedHoleAngle
        {
            get
            {
                return m_SlottedHoleAngle;
            }

			set
			{
                m_SlottedHoleAngle = value;
            } 
        }

		/// <summary>
		/// Plain stored value with no range check; it stays 0 until set.
		/// </summary>
		private double m_SizeFactor;
		public double SizeFactor
        {
            get
            {
                return m_SizeFactor;
            }

			set
			{
				m_SizeFactor = value;
			}
        }

		#region constructors

		/// <summary>
		/// Creates the connector properties from a bolt assembly.
		/// </summary>
		/// <param name="boltAssembly">The bolt assembly from the structural material database.</param>
		public MprlConnectorProp(IBoltAssembly boltAssembly)
		{
			// The order matters: the null Metric check must come before the type check, which
			// calls GetType on Metric to build its message.
			if (boltAssembly == null)
				throw new ArgumentNullException(nameof(boltAssembly));
			if (boltAssembly.Metric == null)
				throw new ArgumentNullException(nameof(boltAssembly));
			if (!(boltAssembly.Metric is IMatBoltGrade))
				throw new ArgumentNullException(string.Format("{0} must be of type IMatBoltGrade!", boltAssembly.Metric.GetType().Name));

            m_BoltAssembly = boltAssembly;
		}
		#endregion

		#region IConnectorProperties Members


		public double Diameter
		{
			get { return m_BoltAssembly.Diameter; }
			// Like the other interface setters here, this one throws, so a caller cannot overwrite
			// values taken from the assembly.
			set { throw new NotSupportedException(); }
		}

		public double ForceRatioFu
		{
			// This property has only a setter, and it throws, so the value can be neither read nor
			// written through this class.
			set { throw new NotSupportedException(); }
		}

        public double ForceRatioFy
        {
            set { throw new NotSupportedException(); }
        }

		public string GradeName
		{
			get { return m_BoltAssembly.Metric.Name; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// The cast relies on the constructor's IMatBoltGrade check.
		/// </summary>
		public double fu => ((IMatBoltGrade)m_BoltAssembly.Metric).fu;

		public double ConnectorGrossArea
		{
			get { return m_BoltAssembly.GrossArea; }
			set { throw new NotSupportedException(); }
		}

		public double ConnectorTensileArea
		{
			get { return m_BoltAssembly.TensileArea; }
			set { throw new NotSupportedException(); }
		}

		public double ConnectorContactDiameter
		{
			get { return m_BoltAssembly.Contact; }
			set { throw new NotSupportedException(); }
		}

		public string BoltAssemblyName
		{
			get { return m_BoltAssembly.Name; }
			set { throw new NotSupportedException(); }
		}

		public double HeadThickness
		{
			get { return m_BoltAssembly.HeadThickness; }
			set { throw new NotSupportedException(); }
		}

		public double HeadDiameter
		{
			get { return m_BoltAssembly.Contact; }
			set { throw new NotSupportedException(); }
		}
		
		public double DiagonalHeadDiameter
		{
			get { return m_BoltAssembly.HeadDiameter; }
			set { throw new NotSupportedException(); }
		}

		public double ShankDiameter
		{
			get { return m_BoltAssembly.Diameter; }
			set { throw new NotSupportedException(); }
		}

		public double BoreHole
		{
            get { return m_BoltAssembly.BoreHole; }
            set { throw new NotSupportedException(); }
        }

		public double WasherThickness
		{
			get { return m_BoltAssembly.WasherThickness; }
			set { throw new NotSupportedException(); }
		}

		public double WasherDiameter
		{
			// Derived from the head diameter plus half the washer thickness. For example, a head
			// diameter of 30 and a washer thickness of 4 give 32.
			get { return m_BoltAssembly.HeadDiameter + 0.5 * m_BoltAssembly.WasherThickness; }
			set { throw new NotSupportedException(); }
		}

		public bool WasherAtHeat
		{
			get { return m_BoltAssembly.WasherUnderHeat; }
			set { throw new NotSupportedException(); }
		}

        public bool WasherAtNut
		{
			get { return m_BoltAssembly.WasherUnderNut; }
			set { throw new NotSupportedException(); }
		}

		public double NutThickness
		{
			get { return m_BoltAssembly.NutThickness; }
			set { throw new NotSupportedException(); }
		}

		public double NutDiameter
		{
			get { return m_BoltAssembly.HeadDiameter; }
			set { throw new NotSupportedException(); }
		}

        public IList<PropertyDescriptor> CustomProperties
        {
            get
            {
                return m_BoltAssembly.CustomProperties;
            }
        }

		public bool Preloaded
		{
			get { return m_BoltAssembly.Preloaded; }
			set { throw new NotSupportedException(); }
		}

		public object Clone()
		{
			// The copy is shallow: it keeps its own SlottedHoleAngle and SizeFactor but refers to
			// the same bolt assembly object.
			return MemberwiseClone();
		}
		#endregion

	}
}
