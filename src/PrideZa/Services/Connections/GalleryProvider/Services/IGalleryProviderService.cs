/*
 * Declares a public asynchronous contract that returns a read-only collection of picture gallery
 * items for one gallery template, chosen by template type, app and item id.
 */
using PrideZa.Public;
using PrideZa.Services.Connections.GalleryProvider.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrideZa.Services.Connections.GalleryProvider.Services
{
    public interface IGalleryProviderService
    {
        Task<IReadOnlyCollection<PictureGalleryItemDomain>> GetPictureSettingsItemsAsync(GalleryTemplateType templateType,
            GalleryTemplateApp templateApp, Guid itemId, IBlobStorage storage);
    }
}
