/// <summary>
/// Seven shading types valued 1 to 7, so zero, the default value, names no member.
/// </summary>
internal enum ShadingType : byte
{
	FunctionBased = 1,
	Axial,
	Radial,
	FreeFormGouraud,
	LatticeFormGouraud,
	CoonsPatch,
	TensorProductPatch
}
