/// <summary>
/// Eleven debug message categories, valued 0 through 10 in declared order.
/// </summary>
internal enum DebugMessageCategory
{
	ApplicationDefined,
	Miscellaneous,
	Initialization,
	Cleanup,
	Compilation,
	StateCreation,
	StateSetting,
	StateGetting,
	ResourceManipulation,
	Execution,
	Shader
}
