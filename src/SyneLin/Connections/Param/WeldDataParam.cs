/*
 * Holds one weld's settings (type, material name, size, begin and end offsets, intermittent length
 * and gap) as plain fields behind pass-through properties; construction runs Init, which applies
 * the base defaults and then the full-penetration weld type.
 */
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Param
{
	public class WeldDataParam : ConnectionParamBase, IWeldDataParam
	{
		private WeldTypeCode weldType;

		private string weldMaterialName;

		private double size;

		private double beginOffset;

		private double endOffset;

		private double intermittentLength;

		private double intermittentGap;

		/// <summary>
		/// The setter only stores the code; SetWeldType instead routes it through the base helper.
		/// </summary>
		public WeldTypeCode WeldType
		{
			get
			{
				return weldType;
			}
			set
			{
				weldType = value;
			}
		}

		public string WeldMaterialName
		{
			get
			{
				return weldMaterialName;
			}
			set
			{
				weldMaterialName = value;
			}
		}

		public double Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}

		public double BeginOffset
		{
			get
			{
				return beginOffset;
			}
			set
			{
				beginOffset = value;
			}
		}

		public double EndOffset
		{
			get
			{
				return endOffset;
			}
			set
			{
				endOffset = value;
			}
		}

		public double IntermittentLength
		{
			get
			{
				return intermittentLength;
			}
			set
			{
				intermittentLength = value;
			}
		}

		public double IntermittentGap
		{
			get
			{
				return intermittentGap;
			}
			set
			{
				intermittentGap = value;
			}
		}

		public WeldDataParam()
		{
			Init();
		}

		/// <summary>
		/// Defaults are applied before the weld type, so the type setting comes last.
		/// </summary>
		protected override void Init()
		{
			InitDefaultValues(this);
			SetWeldType(this, WeldTypeCode.FullPenetration);
		}

		/// <summary>
		/// Routes through the same helper that Init uses, passing this instance.
		/// </summary>
		public void SetWeldType(WeldTypeCode weldTypeCode)
		{
			SetWeldType(this, weldTypeCode);
		}
	}
}
