/*
 * Declares an internal class that has no fields, properties or methods.
 */
namespace SyneLin.ConcreteBuilder.Builder
{
	internal class ResStateOfCrossSectionEC2
	{
	}
}
