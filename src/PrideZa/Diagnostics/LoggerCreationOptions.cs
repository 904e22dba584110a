using System;

namespace PrideZa.Diagnostics
{
	/// <summary>
	/// How a logger is created. Verbose lowers its level to trace, InfoMessages raises it to information,
	/// DoNotPrefixCategory writes its messages without the logger name; the others keep the defaults.
	/// </summary>
	[Flags]
	public enum LoggerCreationOptions
	{
		Default = 0,
		None = 0,
		Verbose = 1,
		InfoMessages = 2,
		DoNotPrefixCategory = 4,
		WithPerformanceLogging = 8,
		Throw = 16,
		Operation = 32,
		HotConfiguration = 64,
		AppendLoggerWithAutoFlush = 128,
		UseStaticContextProperties = 256,
		UseDefaultConfiguration = 512,
		ThreadSafe = 1024,
		SharedFigure = 2048,
		PerApplicationLifetime = 4096,
		Local = 8192,
		LicensingLogger = 16384,
		Lazy = 32768,
		KeepSameForAllClasses = 65536,
		Isolated = 131072,
		CrossPlatform = 262144,
		CreateWithLogsAccessor = 524288,
		CreatePerServiceLogger = 1048576,
		CreateLoggerOnly = 2097152,
		CreateIdeaLogger = 4194304,
		CreateChild = 8388608,
		CentralLoggerRegisterOnError = 16777216,
		AlwaysCreate = 33554432,
		AddCallstack = 67108864,
	}
}
