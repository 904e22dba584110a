/*
 * Declares an internal asynchronous contract that turns template file manifests into picture
 * gallery items, with blob storage passed in by the caller.
 */
using PrideZa.Public;
using PrideZa.Services.Connections.GalleryProvider.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.Services.Connections.GalleryProvider.Repositories
{
    internal interface IPictureGalleryRepository
    {
        Task<IReadOnlyCollection<PictureGalleryItemDomain>> LoadAllAsync(IReadOnlyCollection<TemplateFileManifestDomain> templateFileManifestDomains, IBlobStorage storage);
    }
}
