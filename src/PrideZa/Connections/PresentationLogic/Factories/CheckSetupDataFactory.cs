/*
 * Builds check setup data from a gallery item's setup dictionary by reading six values under keys
 * prefixed "CheckSetup.". Each lookup is handed that property's value on a freshly constructed
 * object as its third argument.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Services.Connections.GalleryProvider.Helpers;
using PrideZa.Services.Connections.GalleryProvider.Models;

namespace PrideZa.Connections.PresentationLogic.Factories;
public class CheckSetupDataFactory : ICheckSetupDataFactory
{
	public CheckSetupData Create(PictureGalleryItemDomain pictureGallery)
	{
		CheckSetupData checkSetupData = new CheckSetupData();
		// A null pictureGallery throws NullReferenceException here when Setup is read. The key
		// strings are written out by hand, so renaming a property leaves its key unchanged.
		checkSetupData.ActualIdLoadCase = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.ActualIdLoadCase", checkSetupData.ActualIdLoadCase);
		checkSetupData.ActualItemBucklingTable = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.ActualItemBucklingTable", checkSetupData.ActualItemBucklingTable);
		checkSetupData.ActualItemTable = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.ActualItemTable", checkSetupData.ActualItemTable);
		checkSetupData.ActualStiffness = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.ActualStiffness", checkSetupData.ActualStiffness);
		checkSetupData.CurrentExtremCaseItemData = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.CurrentExtremCaseItemData", checkSetupData.CurrentExtremCaseItemData);
		checkSetupData.SelectedTable = SetupItemHelper.Get(pictureGallery.Setup, "CheckSetup.SelectedTable", checkSetupData.SelectedTable);
		return checkSetupData;
	}
}
