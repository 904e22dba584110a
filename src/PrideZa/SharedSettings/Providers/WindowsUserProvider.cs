using System;
using System.IO;
using PrideZa.SharedSettings.Helpers;

namespace PrideZa.SharedSettings.Providers;

/// <summary>
/// Settings of the signed-in Windows user, kept in a file in the user's roaming application data.
/// </summary>
public class WindowsUserProvider : FileProvider
{
	public WindowsUserProvider(IFileWrapper fileWrapper, IStreamReaderWrapper readerWrapper, IStreamWriterWrapper writerWrapper, ISerializerService serializerService)
		: base(UserSettingsPath(), fileWrapper, readerWrapper, writerWrapper, serializerService)
	{
	}

	private static string UserSettingsPath()
	{
		string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PrideZa", "SharedSettings");
		Directory.CreateDirectory(folder);
		return Path.Combine(folder, "UserSettings.json");
	}
}
