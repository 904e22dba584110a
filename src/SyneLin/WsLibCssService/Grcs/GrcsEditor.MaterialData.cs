/*
 * Applies incoming material records to the editor's material table, choosing the handling by
 * contract identifier. The 2018 contract finds each record's manual-data element by its GUID. If
 * the element maps through the reinforcement or prestress conversion dictionaries to a
 * structural-model material, that material replaces the table entry. Otherwise the material is
 * built from the manual-data element with a country-specific factory. The 2020 and 2022 contracts
 * hand each record to UpdateMaterial or delete it, and every call ends with ForceSave. The file
 * also holds a helper that removes a reinforcement layer by part id.
 */
using CI.Contracts;
using CI.Contracts.CssServices;
using CI.Contracts.Document;
using CI.Contracts.SyneLin.WsModel;
using CI.Contracts.SyneLin.WsModel.Cf;
using CI.Contracts.Ws;
using SyneLin.Common;
using SyneLin.Common.Data.ManualData;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Cf;
using SyneLin.MprlModel.Material;
using SyneLin.MprlService;
using MaterialData = CI.Contracts.SyneLin.WsModel.MaterialData;
using MaterialFactoryECEN = GALVENO.StructModel.Libraries.Material.ECEN.MaterialFactoryECEN;
using MaterialFactoryGFRP = GALVENO.StructModel.Libraries.Material.GFRP.MaterialFactoryGFRP;
using MaterialFactorySIA = GALVENO.StructModel.Libraries.Material.SIA.MaterialFactorySIA;
using GALVENO.Services.ReinfSectPresenter;
using GALVENO.Services.Concrete.ReinforcedSection;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel;
using SyneLin.Common.Data;

namespace SyneLin.WsLibCssService.Grcs
{
	public partial class GrcsEditor:WsDataRecorderBase<TypeTable>, IGrcsEditor
	{
		/// <summary>
		/// Finds the first layer whose PartId equals layerId; if none exists, nothing is removed
		/// and true is returned with an empty message, so false means only that RemoveReinfLayer
		/// itself refused.
		/// </summary>
		private bool DeleteCorrectTendonDuctLayerData(int layerId, IReinforcedSection reinfSection, out string message)
		{
            message = string.Empty;
            var layer = reinfSection.GetReinfLayers().FirstOrDefault(l => l.PartId == layerId);
            if (layer != null)
            {
                // RemoveReinfLayer works by position, so the matched layer's index in the layer
                // list is looked up before removal.
                var reinfLayerIndex = reinfSection.GetReinfLayers().IndexOf(layer);
                if (!reinfSection.RemoveReinfLayer(reinfLayerIndex))
                {
                    message = Ws.com.idea.service.css.CssMessages.Error_GrcsLayerDeletedFailed;
                    return false;
                }
            }
            return true;
        }

		private void WriteData_Material(string idContract, WsDataRecorder_WriteType type, List<WsDataRecord> data)
		{
            // Only record types equal to the Material identifier are processed; other records in
            // the batch are passed over by every branch.
            if (idContract == BasicTypes.Ws.com.idea.service.css.CssLibDSEditor.WriteData_2018)
            {
                foreach (var dat in data)
                {
                    if (dat.Type == TypeIdent.Material.ToString())
                    {
                        var matData = dat as MaterialData;
                        MprlModel.IStorage storage = ManualDataHelper.ConvertToMprlStorage(myDataManager.Storage);
                        var filter = new MprlFilter();
                        // Prestressing steel is looked up in the PreRps container and every other
                        // material type in the Rps container; the same choice later picks which
                        // structural-model container is searched.
                        filter.ContainerType = (matData.MaterialType == MaterialType.Steel_PreStress) ?
                            TableContainerType.PreRpsMaterialTypes :
                            TableContainerType.RpsMaterialTypes;
                        // Restricts the lookup to the element whose GUID matches the record's
                        // UniqueIDString.
                        filter.FilteringOptions.Add(ManualDataElementManager.FilterGUID, ManualDataElementManager.GetGUIDFilterValue(matData.UniqueIDString));
                        var elementHeader = ManualDataToMprlS.GetElementHeaderManual(storage, filter, ManualDataHelper.ConvertSyneLinMaterialType(matData.MaterialType), null);

                        // When no element header matches, the record is skipped without changing
                        // the table.
                        if (elementHeader != null)
                        {
                            bool found = false;
                            // The material is known to the structural model when a conversion
                            // dictionary, prestress or ordinary by type, holds the header's G
                            // value.
                            bool inSS = (matData.MaterialType == MaterialType.Steel_PreStress) ? (materialPrestressSMUnigueIds.Any(kv => kv.Value == elementHeader.G)) : (materialSMUnigueIds.Any(kv => kv.Value == elementHeader.G));
                            if (!inSS)
                            {
                                //search by id
                                this.AddNewMaterialToConvTable(matData.MaterialType, matData.ID, false);
                                // The dictionaries are checked again because the preceding add may
                                // have registered the material.
                                inSS = (matData.MaterialType == MaterialType.Steel_PreStress) ? (materialPrestressSMUnigueIds.Any(kv => kv.Value == elementHeader.G)) : (materialSMUnigueIds.Any(kv => kv.Value == elementHeader.G));
                            }
                            if (inSS)
                            {
                                // Takes the key of the first entry whose value equals G; inSS
                                // guarantees such an entry exists here.
                                int matSmId = (matData.MaterialType == MaterialType.Steel_PreStress) ?
                                materialPrestressSMUnigueIds.FirstOrDefault(kv => kv.Value == elementHeader.G).Key :
                                materialSMUnigueIds.FirstOrDefault(kv => kv.Value == elementHeader.G).Key;

                                var sm = (myDataManager as GrcsDataManagerSM).StructModel;
                                IMaterial mat = null;
                                if (filter.ContainerType == TableContainerType.PreRpsMaterialTypes)
                                {
                                    // The structural-model material with that key is searched in
                                    // the container matching the filter's container type; a
                                    // missing one leaves mat null and falls through to the
                                    // creation path.
                                    mat = sm.MaterialFactory.GetContainer<IMatPrestressSteel>().GetSequence().FirstOrDefault(m => m.Id == matSmId);
                                }
                                else
                                {
                                    mat = sm.MaterialFactory.GetContainer<IMatReinforcement>().GetSequence().FirstOrDefault(m => m.Id == matSmId);
                                }
                                if (mat != null)
                                {
                                    // Deleting before InsertOpen replaces the entry under the same
                                    // record ID, and GetElementsForUpdateSave is then called with
                                    // the new material.
                                    this.myMaterialTable.Delete(dat.ID);
                                    this.myMaterialTable.InsertOpen(mat, dat.ID);
                                    this.GetElementsForUpdateSave(dat.ID, mat);
                                    found = true;
                                }
                            }
                            // Reached when the material is neither mapped nor found in the
                            // structural model, so it is created from the stored manual-data
                            // element instead.
                            if (!found)
                            {
                                //it does not exist
                                IMaterial matSt = null;

                                IMprlElement element = storage.GetMprlElement(elementHeader);
                                if (element is IMprlMaterial)
                                {
                                    CountryCode countryCode = (element as IMprlMaterial).CountryCode;
                                    // Only ECEN, SIA and GFRP country codes produce a material;
                                    // any other code, or a non-material element, leaves matSt
                                    // null.
                                    if (countryCode == CountryCode.ECEN)
                                    {
                                        MaterialFactoryECEN mf = new MaterialFactoryECEN(null, null);
                                        matSt = element.CreateInstance(mf) as IMaterial;
                                    }
                                    else if (countryCode == CountryCode.SIA)
                                    {
                                        MaterialFactorySIA mf = new MaterialFactorySIA(null, null);
                                        matSt = element.CreateInstance(mf) as IMaterial;
                                    }
                                    else if (countryCode == CountryCode.GFRP)
                                    {
                                        MaterialFactoryGFRP mf = new MaterialFactoryGFRP(null, null);
                                        matSt = element.CreateInstance(mf) as IMaterial;
                                    }
                                }
                                // Only prestressing steel is inserted on this path, keyed by the
                                // header's G with an empty GUID in the conversion table, and
                                // tagged with the record's UniqueIDString.
                                if (matData.MaterialType == MaterialType.Steel_PreStress)
                                {
                                    this.myMaterialTable.Insert(new ConversionTable(matData.ID, Guid.Empty), elementHeader.G, matSt);
                                    matSt.SetAdditionalString(matData.UniqueIDString);
                                }
                            }
                        }
                    }
                }
            }
            else if(idContract == BasicTypes.Ws.com.idea.service.css.CssLibDSEditor.WriteData_2020)
            {
                foreach (var dat in data)
                {
                    if (dat.Type == TypeIdent.Material.ToString())
                    {
                        var matData = dat as MaterialData;
						// A Material-typed record that is not MaterialData is treated as a
						// deletion of the table entry with that ID.
						if (matData != null)
						{
							bool set = this.UpdateMaterial(matData, dat.ID);
						}
						else
						{
                            myMaterialTable.Delete(dat.ID);
						}
					}
                }
            }
            else if(idContract == BasicTypes.Ws.com.idea.service.css.CssLibDSEditor.WriteData_2022)
			{
                foreach (var dat in data)
                {
                    if (dat.Type == TypeIdent.Material.ToString())
                    {
                        var matData = dat as MaterialData;
                        // As in the 2020 branch, a non-MaterialData record deletes the entry, but
                        // here only records whose Action is Save are passed to UpdateMaterial;
                        // other actions leave the table unchanged.
                        if (matData == null)
                        {
                            myMaterialTable.Delete(dat.ID);
                        }
                        else if (dat.Action == WsDataRecordAction.Save)
                        {
							bool set = this.UpdateMaterial(matData, dat.ID);
						}
                    }
                }
            }

            // Runs once after the whole batch and for any contract identifier, including one that
            // matched no branch.
            ForceSave();
        }

		/// <summary>
		/// Forwards the material type and id with the third argument true, whereas the 2018 path
		/// passes false.
		/// </summary>
		private bool AddNewMaterialToConvTable(MaterialData newMat, int id)
		{
			return this.AddNewMaterialToConvTable(newMat.MaterialType, id, true);
		}
	}
}
