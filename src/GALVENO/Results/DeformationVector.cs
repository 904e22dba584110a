namespace GALVENO.Results
{
	/// <summary>
	/// Deformation of a node: displacements Dx, Dy, Dz and rotations Rx, Ry, Rz.
	/// </summary>
	public struct DeformationVector
	{
		public float Dx;
		public float Dy;
		public float Dz;
		public float Rx;
		public float Ry;
		public float Rz;

		public DeformationVector(float dx, float dy, float dz, float rx, float ry, float rz)
		{
			Dx = dx;
			Dy = dy;
			Dz = dz;
			Rx = rx;
			Ry = ry;
			Rz = rz;
		}

		/// <summary>
		/// Adds the other vector multiplied by the factor to this one.
		/// </summary>
		public void AddScaled(DeformationVector other, float factor)
		{
			Dx += other.Dx * factor;
			Dy += other.Dy * factor;
			Dz += other.Dz * factor;
			Rx += other.Rx * factor;
			Ry += other.Ry * factor;
			Rz += other.Rz * factor;
		}
	}
}
