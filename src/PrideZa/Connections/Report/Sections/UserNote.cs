/*
 * Turns the user's rich-text note into report HTML. Each embedded image is decoded, saved through
 * the image storage service under a numbered name, and its inline data in the note is replaced by
 * the name the service returns. The result is entity-encoded for an XML parser and wrapped in a
 * div. A null or empty note produces no content, although the project-section anchor is still
 * written when requested.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using SyneLin.Common.Helpers;
using SyneLin.WsBase.PropertyGrid;
using SyneLin.WsBase.Utils;
using PrideZa.Connections.Report.DTOs;
using PrideZa.Connections.Report.Services;
using PrideZa.Connections.Report.Tools;

namespace PrideZa.Connections.Report.Sections;

internal sealed class UserNote : IReportSection
{
	private bool forProjectSection;

	private readonly Image2DSettings imageSettings;

	private readonly IImageStorageService imageStorageService;

	private readonly string userReport;

	public UserNote(IImageStorageService imageStorageService, string userReport, bool forProjectSection)
	{
		this.forProjectSection = forProjectSection;
		// These settings supply the base name "user-note" and the image format used when saving.
		imageSettings = new Image2DSettings(CultureInfo.InvariantCulture, "user-note");
		this.imageStorageService = imageStorageService;
		this.userReport = userReport;
	}

	public Task<string> BuildAsync(CancellationToken cancellationToken)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (forProjectSection)
		{
			ConnReportHelper.AppendParagraphAnchor(stringBuilder, "RP_Paragraph");
		}
		if (!string.IsNullOrEmpty(userReport))
		{
			string noteHtml = HtmlEditorPropertyItem.EnsureXMLFormat(userReport);
			List<Tuple<string, string>> replacements = new List<Tuple<string, string>>();
			int imageNumber = 1;
			// Captures the src value of each img tag, quoted or unquoted. The lazy capture ends at
			// the first space or quote, so the value must be followed by one of those to match.
			foreach (Match match in Regex.Matches(noteHtml, "<img[^>]*?src\\s*=\\s*[\"']?([^'\" >]+?)[ '\"][^>]*?>", RegexOptions.IgnoreCase | RegexOptions.Singleline))
			{
				string imageData = match.Groups[1].Value;
				// The number advances for every matched tag, even when decoding fails; if the
				// second image cannot be decoded, the saved names are user-note-1 and user-note-3.
				string name = $"{imageSettings.Name}-{imageNumber++}";
				Bitmap bitmap = BitmapConverter.FromBase64String(imageData);
				if (bitmap != null)
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						bitmap.Save(memoryStream, imageSettings.Format);
						// The storage service returns the name it actually used, and that name is
						// what replaces the image data.
						name = imageStorageService.SaveImage(imageSettings.Format, memoryStream, name);
					}
					replacements.Add(new Tuple<string, string>(imageData, name));
				}
			}
			// Replacements run only after every image is saved. Each one replaces all occurrences
			// of its data string in the note.
			foreach (Tuple<string, string> replacement in replacements)
			{
				noteHtml = noteHtml.Replace(replacement.Item1, replacement.Item2);
			}
			stringBuilder.AppendFormat("<div>{0}</div>", CharacterEntityHelper.EncodeForXMLParser(noteHtml));
		}
		return Task.FromResult(stringBuilder.ToString());
	}
}
