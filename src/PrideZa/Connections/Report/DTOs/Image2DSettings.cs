/*
 * Settings record for a 2D image: the constructor sets a 200 by 400 size and 96 DPI on each axis,
 * and takes the culture and name from the caller.
 */
using PrideZa.Connections.PresentationLogic.Dto;
using System.Globalization;

namespace PrideZa.Connections.Report.DTOs;

public record Image2DSettings : ImageSettingsBase
{
	public int DpiX 
    {
		get; 
        init; 
    }

	public int DpiY
    {
		get; 
        init; 
    }

	public Image2DSettings(CultureInfo cultureInfo, string name)
		: base()
	{
		base.CultureInfo = cultureInfo;
		base.Width = 200;
		base.Height = 400;
		DpiX = 96;
		DpiY = 96;
		base.Name = name;
	}
}
