/*
 * Holds a single file-name suffix constant, ".templ.manifest"; the class defines no other members.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.GalleryProvider;
using PrideZa.BimApi;
using SyneLin.WsCommon.Export;
using PrideZa.Connections.GalleryProvider.ExportImport;
using ApiFunctions;

namespace PrideZa.Connections.Report.Helpers;

internal class GalleryItemHelper
{
    public const string Suffix = ".templ.manifest";
}
