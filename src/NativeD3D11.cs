/*
 * Declares two Direct3D 11 device-creation entry points imported from d3d11.dll with StdCall. All
 * their pointer parameters are raw void pointers, so callers need an unsafe context. They return
 * the native result code as an int, and the created device, context and chosen feature level come
 * back through the pointer arguments.
 */
using System.Runtime.InteropServices;

internal static class NativeD3D11
{
	[DllImport("d3d11.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "D3D11CreateDevice")]
	private static extern unsafe int CreateDevice(void* adapter, int driverType, void* software, int flags, void* featureLevels, int featureLevelCount, int sdkVersion, void* device, void* featureLevel, void* context);

	[DllImport("d3d11.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "D3D11On12CreateDevice")]
	private static extern unsafe int CreateDeviceOn12(void* device, int flags, void* featureLevels, int featureLevelCount, void* commandQueues, int commandQueueCount, int nodeMask, void* createdDevice, void* createdContext, void* chosenFeatureLevel);
}
