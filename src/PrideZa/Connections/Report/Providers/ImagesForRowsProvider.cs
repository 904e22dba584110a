/*
 * Renders a plate outline image for each group of check results and records how many table rows
 * each image spans. GetImages walks the results grouped by plate id and asks
 * CreatePlateShapeImageAndGetItsFilePath to draw and store a PNG. It then builds ImageForRows
 * entries whose 1-based start row advances by each group's size. Images are written to blob
 * storage under a folder named after the connection id.
 */
using System.IO;
using System.Linq;
using System.Globalization;
using ConModeler.ConnectionPlugIn;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D;
using SyneLin.Connections.Model;
using PrideZa.Connections.PresentationLogic.Services;
using PrideZa.Connections.Report.Tools;
using PrideZa.Public;
using PrideZa.ReportTools.ReportBuilder.ImagesForRows;
using System;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Providers;

public class ImagesForRowsProvider : IImagesForRowsProvider
{
    private readonly IBlobStorage storage;
    private readonly Guid connectionId;
    private readonly IScene2DRenderer scene2DRenderer;
    private readonly CultureInfo cultureInfo;

    public ImagesForRowsProvider(IBlobStorage storage, Guid connectionId, IScene2DRenderer scene2DRenderer, CultureInfo cultureInfo)
    {
        this.storage = storage;
        this.connectionId = connectionId;
        this.scene2DRenderer = scene2DRenderer;
        this.cultureInfo = cultureInfo;
    }

    public IImagesForRows GetImages(
        string headerLabel,
        IDictionary<int, IEnumerable<BaseCheckResData>> resultsByPlateUniqueID,
        IConnectionModel connectionModel)
    {
        var imagesForRows = new ImagesForRows
        {
            Header = headerLabel
        };

        // Row indices are 1-based and cumulative: groups of 3 and 5 results get start rows 1 and
        // 4, with spans 3 and 5.
        var rowIndex = 1;
        foreach (var kv in resultsByPlateUniqueID)
        {
            // Image height is 20 pixels per result row, with a minimum of 100: 3 rows give 100 and
            // 8 rows give 160.
            var row = kv.Value.Count();
            var image = new ImageForRows(
                CreatePlateShapeImageAndGetItsFilePath(kv.Key, Math.Max(row * 20, 100), connectionModel),
                row,
                rowIndex);
            imagesForRows.Images.Add(image);
            rowIndex += row;
        }

        return imagesForRows;
    }

    private string CreatePlateShapeImageAndGetItsFilePath(int plateUniqueID, double height, IConnectionModel connectionModel)
    {
        // A plate id that is missing from the model yields an empty path instead of an image. The
        // caller still adds an entry with that row span.
        if (!connectionModel.AllPlates.TryGetValue(plateUniqueID, out var plate))
        {
            return string.Empty;
        }

        var scene2D = DrawingHelper.DrawPlateShape(plate, connectionModel, false, true, false, true);

        // The image is 100 pixels wide at 96 DPI. The rendered stream is disposed at method exit,
        // after storage.Write has consumed it.
        using var stream = scene2DRenderer.RenderScene2D(
                    scene2D,
                    cultureInfo, 
                    100, // Width
                    (int)height, // Height
                    96, // DpiX
                    96);  // DpiY

        var pathDesingImg = CreateImagePath();
        storage.Write(stream, pathDesingImg);

        return pathDesingImg;
    }

    private string CreateImagePath()
    {
        string folder = connectionId.ToString();
        // The name uses the unsigned hash of a freshly generated Guid, so each call produces its
        // own file name within the connection folder.
        string imagePath = "imgPlateShape" + (uint)Guid.NewGuid().GetHashCode() + ".png";

        return Path.Combine(folder, imagePath);
    }
}
