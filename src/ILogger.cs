using System;

/// <summary>
/// Logging contract in which errors and info take an optional exception, and warnings take only a
/// message.
/// </summary>
internal interface ILogger
{
	void LogError(string message);

	void LogError(string message, Exception exception);

	void LogWarning(string message);

	void LogInfo(string message);

	void LogInfo(string message, Exception exception);
}
