/*
 * Builds action buttons from descriptors, taking each descriptor's image either from inline base64
 * text or from a file path. An image string of the form "$base64,<data>" is decoded directly.
 * Anything else, including a prefixed string whose data is not valid base64, is then read as a
 * path from disk.
 */
using PrideZa.PluginSystem.Common;
using PrideZa.PluginSystem.PluginList.Descriptors;
using LanguageExt;
using LanguageExt.UnsafeValueAccess;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using static LanguageExt.Prelude;

namespace PrideZa.PluginSystem.UseCase;

internal class PluginActionButtonsService : IPluginActionButtons
{
    /// <summary>
    /// Group 1 captures everything after the "$base64," prefix, which must start the string; for
    /// example, "$base64,xyz" captures "xyz".
    /// </summary>
    private static readonly Regex _base64Regex = new("^\\$base64,(.+)$", RegexOptions.Compiled);

    public async Task<PluginActionButton> GetActionButton(ActionButtonDescriptor descriptor)
    {
        var name = descriptor.Name;
        var image = await GetImageAsync(descriptor.Image);

        return new PluginActionButton(name, image, descriptor.Text, descriptor.Tooltip);
    }

    private Task<byte[]> GetImageAsync(string image)
    {
        var result = ParseBase64Encoded(image)
            .Bind(DecodeBase64);

        if (result.IsSome)
            return Task.FromResult(result.Head());

        // When the file does not exist, ReadFile yields None instead of opening it.
        return ReadFile(image).ValueUnsafe();
    }

    private static Option<string> ParseBase64Encoded(string input)
    {
        Match match = _base64Regex.Match(input);

        if (!match.Success)
            return None;

        return match.Groups[1].Value;
    }

    private static Option<byte[]> DecodeBase64(string input)
    {
        try
        {
            return Convert.FromBase64String(input);
        }
        catch
        {
            // Invalid base64 becomes None, which sends GetImageAsync to the file fallback.
            return None;
        }
    }

    private static OptionAsync<byte[]> ReadFile(string path)
    {
        if (!System.IO.File.Exists(path))
            return None;

        return ReadFileAsync(path);
    }

    private static async Task<byte[]> ReadFileAsync(string path)
    {
        using var stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        // The buffer is sized to the whole file and filled by a single ReadAsync call;
        // FileShare.Read lets other readers open the file meanwhile.
        var data = new byte[stream.Length];
        await stream.ReadAsync(data, 0, (int)stream.Length);

        return data;
    }
}
