/*
 * Two-valued switch backed by uint, where Off is default zero.
 */
namespace App.Holders
{
	internal enum ToggleState : uint
	{
		Off = 0u,
		On = 1u,
	}
}
