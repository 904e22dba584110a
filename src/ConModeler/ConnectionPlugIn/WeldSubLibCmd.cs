/*
 * Defines and maintains the library-data layout for one weld of a connection. AddMyDefine declares
 * the keyed entries: a version, an optional group header, legacy type and size entries, a
 * WeldDataCmdProp object holding type, size and material, and geometry, offset and intermittent
 * values. MyValidate and SetVisibility mark which of those keys the editor hides. VersionUpdate
 * moves pre-3 data into the object entry, and FromCM and ToCM convert between LibItemData and
 * WeldData, with the Intermittent flag encoded as a geometry type. AddMyDefine sets
 * HideGroupHeader and SetVisibility reads it, so both must run on the same instance, in that
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using CI.ApplicationSettings.PreDesign;
using CI.Common;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using WeldTypeCode = SyneLin.Connections.Data.WeldTypeCode;
namespace ConModeler.ConnectionPlugIn
{
	public class WeldSubLibCmd : ILibCmdSubItem<WeldData>
	{
		/// <summary>
		/// Default overload: a fillet weld with the standard caption and tooltip, and the group
		/// header shown. unitsProvider is not used.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider = null)
		{
			AddMyDefine(def, WeldTypeCode.Fillet, Resources.WeldCaption, Resources.WeldTT, false, context);
		}

		/// <summary>
		/// Addes a weld to the connection definition.
		/// </summary>
		/// <param name="def">Connection data.</param>
		/// <param name="defaultWeldType">Default weld type.</param>
		/// <param name="weldCaption">Full weld caption.</param>
		/// <param name="weldToolTip">Weld tooltip.</param>
		/// <param name="hideGroupHeader">True if the connection part group header is required to be hidden in the editor.</param>
		/// <param name="context">The connection editor user parameter.</param>
		public void AddMyDefine(LibItemDefine def, WeldTypeCode defaultWeldType, string weldCaption, string weldToolTip, bool hideGroupHeader, IConnectionEditorContext context)
		{
			// Stored wizard settings are used only when their design code matches the open
			// workspace; otherwise that code's defaults replace them. With no workspace there are
			// no settings, so the default material becomes null.
			WizardSettings settings = SettingsStorage.ReadData<WizardSettings>(null);
			if (context.DataWs == null)
			{
				settings = null;
			}
			else
			{
				CodeType codeType = context.DataWs.HeaderData.DesignCode;
				if (settings == null || codeType != settings.DesignCode)
				{
					settings = WizardSettings.Default(codeType);
				}
			}
			// Without a workspace, rounding keeps its default value for the intermittent length
			// default below.
			PreferredRounding rounding = default(PreferredRounding);
			if (context.DataWs != null)
			{
				rounding = context.Rounding;
			}
			// Kept on the instance because SetVisibility decides from it whether to add the group
			// key.
			HideGroupHeader = hideGroupHeader;
			// The Version entry starts at 0 and has no caption. VersionUpdate tests the global
			// version passed in, not this value.
			def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
			if (!HideGroupHeader)
			{
				def.AddGroupe((int)myID.grMain, Resources.WeldsGroup, string.Empty);
			}
			// 101 is myID.type, the legacy weld type entry kept beside the object entry.
			// Validation always hides it.
			def.AddEnum(101, Resources.WeldTypeCaption, Resources.WeldTypeTT, defaultWeldType, LibCmdDefines.DefWeldTypeList);
			def.AddDouble((int)myID.size, Resources.WeldSizeCaption, Resources.WeldSizeTT, 0.0, TypeUnit.shortLength);
			// The object entry holds the weld type, size and material that ToCM, GetWeldType and
			// SetWeldType read.
			def.AddObject((int)myID.WeldData, weldCaption, weldToolTip, new WeldDataCmdProp
			{
				WeldType = defaultWeldType,
				Size = 0.0,
				Material = GetDefaultWeldMaterial(settings, context)
			});
			def.AddEnum((int)myID.GeometryType, Resources.WeldGeomType, string.Empty, WeldGeometryType.Continuous, LibCmdDefines.DefWeldGeometryType);
			def.AddDouble((int)myID.BeginOffset, Resources.WeldBeginOffset, Resources.WeldBeginOffsetTT, 0.0, TypeUnit.shortLength);
			def.AddDouble((int)myID.EndOffset, Resources.WeldEndOffset, Resources.WeldEndOffsetTT, 0.0, TypeUnit.shortLength);
			// The default intermittent length is 0.03 passed through GetClosestDefaultSize with
			// the current rounding.
			def.AddDouble((int)myID.IntermittentLength, Resources.WeldIntermittentLength, Resources.WeldIntermittentLengthTT, DefaultSizeHelper.GetClosestDefaultSize(0.03, rounding), TypeUnit.shortLength);
			def.AddDouble((int)myID.IntermittentGap, Resources.WeldIntermittentGap, Resources.WeldIntermittentGapTT, 0.0, TypeUnit.shortLength);
		}

		/// <summary>
		/// Values are positional from 100: grMain 100, type 101, material 102, size 103, Version
		/// 104, WeldData 105, GeometryType 106, BeginOffset 107, EndOffset 108, IntermittentLength
		/// 109, IntermittentGap 110. Inserting a member would renumber the keys already stored in
		/// library data.
		/// </summary>
		public enum myID
		{
			grMain = 100,
			type,
			material,
			size,
			Version,
			WeldData,
			GeometryType,
			BeginOffset,
			EndOffset,
			IntermittentLength,
			IntermittentGap
		}

		/// <summary>
		/// Calls the full overload with enableIntermittentWeld false, so the geometry, offset and
		/// intermittent fields are all hidden.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			return MyValidate(initialize, data, context, ret, ref bChangeData, false);
		}

		/// <summary>
		/// Validate method for library data of the weld subsection of the connection.
		/// </summary>
		/// <param name="initialize">Specifies whether new library data is o be created or it is an update of existing data.</param>
		/// <param name="data">The input data.</param>
		/// <param name="context">User parameters of the appliaction.</param>
		/// <param name="ret">Visibility data.</param>
		/// <param name="bChangeData">If true input data has to be saved.</param>
		/// <param name="enableIntermittentWeld">Sets intermittent weld options visibility. WS ver. 200+</param>
		/// <returns>Error custom error for data. If null the data don't contain an catched error.</returns>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData, bool enableIntermittentWeld)
		{
			// Keys 104, 101 and 103 (Version, legacy type and legacy size) are hidden. Each is
			// added only when absent, so a value the caller already set is kept.
			if (!ret.UnVisibility.ContainsKey(104))
			{
				ret.UnVisibility.Add(104, true);
			}
			if (!ret.UnVisibility.ContainsKey(101))
			{
				ret.UnVisibility.Add(101, true);
			}
			if (!ret.UnVisibility.ContainsKey(103))
			{
				ret.UnVisibility.Add(103, true);
			}

			// Requires the WeldData object entry to be present, because its weld type is read
			// directly.
			WeldTypeCode weldType = data.ReadObject<WeldDataCmdProp>((int)myID.WeldData).WeldType;

			// When intermittent welds are disabled or there is no weld, all five geometry-related
			// keys are hidden.
			if (!enableIntermittentWeld || weldType == WeldTypeCode.None)
			{
				ret.UnVisibility[(int)myID.GeometryType] = true;
				ret.UnVisibility[(int)myID.BeginOffset] = true;
				ret.UnVisibility[(int)myID.EndOffset] = true;
				ret.UnVisibility[(int)myID.IntermittentLength] = true;
				ret.UnVisibility[(int)myID.IntermittentGap] = true;

				// This branch runs only when enableIntermittentWeld is false or the type is None,
				// so the expression yields true either way and the geometry selector stays hidden.
				ret.UnVisibility[(int)myID.GeometryType] = enableIntermittentWeld ? weldType == WeldTypeCode.None : true;
			}
			else
			{
				// Otherwise visibility follows the stored geometry. Continuous hides the offsets
				// and the intermittent values, and Partial hides only the length and gap.
				// Intermittent leaves all of them as the caller set them.
				WeldGeometryType weldGeometryType = data.ReadEnum<WeldGeometryType>((int)myID.GeometryType);

				if (weldGeometryType == WeldGeometryType.Continuous)
				{
					ret.UnVisibility[(int)myID.BeginOffset] = true;
					ret.UnVisibility[(int)myID.EndOffset] = true;
					ret.UnVisibility[(int)myID.IntermittentLength] = true;
					ret.UnVisibility[(int)myID.IntermittentGap] = true;
				}
				else if (weldGeometryType == WeldGeometryType.Partial)
				{
					ret.UnVisibility[(int)myID.IntermittentLength] = true;
					ret.UnVisibility[(int)myID.IntermittentGap] = true;
				}
			}

			// Null means no validation error. Neither bChangeData nor initialize is used.
			return null;
		}

		/// <summary>
		/// Data from global versions below 3 kept the type and size in separate entries. They are
		/// copied into the WeldData object, a missing object is created first, and Version is set
		/// to 1.
		/// </summary>
		public void VersionUpdate(LibItemData libData, int globalVersion)
		{
			bool bChaged = false;
			if (globalVersion < 3)
			{
				WeldDataCmdProp prop = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
				if (prop == null)
				{
					prop = new WeldDataCmdProp();
				}

				// Overwrites any type already in the object with the legacy entry.
				prop.WeldType = libData.ReadEnum<WeldTypeCode>((int)myID.type);
				// A legacy None becomes Fillet, so the migrated object always carries a weld type.
				if (prop.WeldType == WeldTypeCode.None)
				{
					prop.WeldType = WeldTypeCode.Fillet;
				}

				prop.Size = libData.ReadDouble((int)myID.size);
				libData.WriteObject((int)myID.WeldData, prop);

				libData.WriteInt((int)myID.Version, 1);
				bChaged = true;
			}

			if (bChaged)
			{
				// write version
				libData.WriteInt((int)myID.Version, 1);
			}
		}

		/// <summary>
		/// Hides the legacy keys and the five geometry keys. The group (unless AddMyDefine hid it)
		/// and the WeldData object take the caller's visibility value.
		/// </summary>
		public void SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			if (!unVisibility.ContainsKey(104))
			{
				unVisibility.Add(104, true);
			}

			if (!unVisibility.ContainsKey(101))
			{
				unVisibility.Add(101, true);
			}

			if (!unVisibility.ContainsKey(103))
			{
				unVisibility.Add(103, true);
			}

			if (!HideGroupHeader && !unVisibility.ContainsKey((int)myID.grMain))
			{
				unVisibility.Add((int)myID.grMain, unvisibility);
			}

			// Uses Add rather than the indexer, so a second call with the same dictionary throws
			// ArgumentException on the existing WeldData key.
			unVisibility.Add((int)myID.WeldData, unvisibility);

			unVisibility[(int)myID.GeometryType] = true;
			unVisibility[(int)myID.BeginOffset] = true;
			unVisibility[(int)myID.EndOffset] = true;
			unVisibility[(int)myID.IntermittentLength] = true;
			unVisibility[(int)myID.IntermittentGap] = true;
		}

		/// <summary>
		/// Writes the legacy type and size entries as well as the object entry, so the two stay in
		/// step.
		/// </summary>
		public void FromCM(LibItemData libData, WeldData cmdData, IConnectionEditorContext context)
		{
			libData.WriteEnum((int)myID.type, cmdData.WeldType);
			libData.WriteDouble((int)myID.size, cmdData.Size);

			MaterialMprlData mat = null;
			// An empty or null material name leaves the material null instead of being parsed.
			if (!string.IsNullOrEmpty(cmdData.WeldMaterialName))
			{
				mat = LibCmdTools.ParseMaterial(cmdData.WeldMaterialName, context.DataWs, MaterialType.WELDMATERIAL);
			}

			// The object keeps whatever Intermittent bit cmdData.WeldType carries. ToCM sets the
			// bit again from the geometry.
			WeldDataCmdProp prop = new WeldDataCmdProp() { WeldType = cmdData.WeldType, Size = cmdData.Size, Material = mat };
			libData.WriteObject((int)myID.WeldData, prop);

			// The Intermittent bit chooses the geometry. For example, Fillet|Intermittent with
			// IntermittentLength 0 gives Partial, the same type with a nonzero length gives
			// Intermittent, and a type without the bit gives Continuous.
			if ((cmdData.WeldType & WeldTypeCode.Intermittent) != 0)
			{
				if (cmdData.IntermittentLength == 0)
				{
					libData.WriteEnum((int)myID.GeometryType, WeldGeometryType.Partial);
				}
				else
				{
					libData.WriteEnum((int)myID.GeometryType, WeldGeometryType.Intermittent);
				}
			}
			else
			{
				libData.WriteEnum((int)myID.GeometryType, WeldGeometryType.Continuous);
			}

			// Offsets, length and gap are written whatever the geometry is; ToCM decides which of
			// them to use.
			libData.WriteDouble((int)myID.BeginOffset, cmdData.BeginOffset);
			libData.WriteDouble((int)myID.EndOffset, cmdData.EndOffset);
			libData.WriteDouble((int)myID.IntermittentLength, cmdData.IntermittentLength);
			libData.WriteDouble((int)myID.IntermittentGap, cmdData.IntermittentGap);
		}

		/// <summary>
		/// Dereferences the WeldData object and context.DataWs, so both must be present. The
		/// material name is resolved against the workspace's design code.
		/// </summary>
		public void ToCM(WeldData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			WeldDataCmdProp prop = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
			cmdData.WeldType = prop.WeldType;

			cmdData.Size = prop.Size;
			string matName = LibCmdTools.GetWeldMaterialName(prop, context.DataWs.HeaderData.DesignCode);
			cmdData.WeldMaterialName = matName;

			WeldGeometryType weldGeomType = libData.ReadEnum<WeldGeometryType>((int)myID.GeometryType);

			// Any geometry other than Continuous, Partial or Intermittent, adds the Intermittent
			// flag, which mirrors FromCM.
			if (weldGeomType != WeldGeometryType.Continuous)
			{
				cmdData.WeldType |= WeldTypeCode.Intermittent;
			}
			
			cmdData.BeginOffset = libData.ReadDouble((int)myID.BeginOffset);
			cmdData.EndOffset = libData.ReadDouble((int)myID.EndOffset);
			// The length is returned only for Intermittent geometry, and Partial reports 0. FromCM
			// maps a length of 0 back to Partial, so a round trip keeps the geometry.
			cmdData.IntermittentLength = weldGeomType == WeldGeometryType.Intermittent ? libData.ReadDouble((int)myID.IntermittentLength) : 0.0;
			cmdData.IntermittentGap = libData.ReadDouble((int)myID.IntermittentGap);
		}

		/// <summary>
		/// This sub-item adds no external references.
		/// </summary>
		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
		{
			return false;
		}

		public WeldTypeCode GetWeldType(LibItemData libData)
		{
			return libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData).WeldType;
		}

		/// <summary>
		/// Changes only the object entry; the legacy type key 101 keeps its old value.
		/// </summary>
		public void SetWeldType(LibItemData libData, WeldTypeCode weldType)
		{
			WeldDataCmdProp prop = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldData);
			prop.WeldType = weldType;
			libData.WriteObject((int)myID.WeldData, prop);
		}

		/// <summary>
		/// Returns the settings' default weld material only when the workspace has weld materials.
		/// With none it returns null, and when none equals the default it returns the first weld
		/// material instead. Null settings, a settings object without a default, or a null context
		/// give null. WeldSubLibCmd2 also uses this method.
		/// </summary>
		internal static MaterialMprlData GetDefaultWeldMaterial(WizardSettings settings, IConnectionEditorContext context)
		{
			MaterialMprlData result = settings?.DefaultWeldingMaterial?.IdMprl;
			if (result != null && context != null)
			{
				// Where is lazy, so the workspace materials are enumerated again by each Any and
				// First call below.
				IEnumerable<MaterialData> materials = context.DataWs.Materials.Values.Where(m => m.IdMprl.Type == MaterialType.WELDMATERIAL);
				if (!materials.Any())
				{
					result = null;
				}
				else if (!materials.Any(m => MaterialMprlData.IsEqual(m.IdMprl, result, false)))
				{
					result = materials.First().IdMprl;
				}
			}
			else
			{
				result = null;
			}

			return result;
		}

		/// <summary>
		/// Set in AddMyDefine and read in SetVisibility; it is false on a fresh instance.
		/// </summary>
		private bool HideGroupHeader { get; set; }
	}
}
