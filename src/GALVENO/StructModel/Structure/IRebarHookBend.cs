using CI.Geometry3D;

namespace GALVENO.StructModel.Structure
{
	/// <summary>
	/// A hook made by bending the end of a bar: a bend of the given angle and inner diameter,
	/// followed by a straight hook body.
	/// </summary>
	public interface IRebarHookBend : IRebarHookBase
	{
		/// <summary>Direction the hook is bent to.</summary>
		Vector3D Direction { get; }

		/// <summary>True when the hook is bent to the inside of the bar shape.</summary>
		bool IsInternal { get; }

		double FilletRadius { get; }

		double RadiusTo { get; }

		/// <summary>Angle of the bend.</summary>
		double BendAngle { get; }

		/// <summary>Rotation of the bend plane about the bar axis.</summary>
		double RotationAngle { get; }

		double BedLength { get; }

		double HookBodyLength { get; }

		double HookLength { get; }

		double InnerDiameter { get; }

		double XDistance { get; }

		/// <summary>Length of the straight part of the hook.</summary>
		double GetLength();

		Vector3D GetDirection();

		bool IsInverted();

		double GetHypotenuseLength();

		double GetBendInnerDiameter();

		double GetSkewAngle();

		double GetSkewHorizontalLength();
	}
}
