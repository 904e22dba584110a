/*
 * Defines library data for a pair of welds, one on the member and one on the plate. Each weld is
 * stored as its own WeldDataCmdProp object next to legacy type and size keys. AddMyDefine declares
 * the keys with one default material for both welds, and MyValidate and SetVisibility hide the
 * legacy keys. VersionUpdate migrates pre-3 data into the two objects, and the paired FromCM and
 * ToCM overloads convert to and from two WeldData instances. The single-WeldData interface members
 * throw NotSupportedException, so callers must use the paired overloads. HideGroupHeader links
 * AddMyDefine to SetVisibility, so AddMyDefine must run first on the same instance.
 */
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn.DataContract;
using ConModeler.Properties;
using SyneLin.Common;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	public class WeldSubLibCmd2 : ILibCmdSubItem<WeldData>
	{
		/// <summary>
		/// Positional from 100: grMain 100, MemberType 101, MemberSize 102, PlateSize 103, Version
		/// 104, WeldDataMember 105, WeldDataPlate 106. The plate has no legacy type key of its own.
		/// </summary>
		public enum myID
		{
			grMain = 100,
			MemberType,
			MemberSize,
			PlateSize,
			Version,
			WeldDataMember,
			WeldDataPlate,
		}

		/// <summary>
		/// Default overload: both welds are fillet welds, the member and plate captions double as
		/// tooltips, and the header is shown. unitsProvider is not used.
		/// </summary>
		public void AddMyDefine(LibItemDefine def, IConnectionEditorContext context, IUnitsProvider unitsProvider)
		{
			AddMyDefine(def, WeldTypeCode.Fillet, Resources.Member, WeldTypeCode.Fillet, Resources.PlateCaption, Resources.Member, Resources.PlateCaption, false, context);
		}

		/// <summary>
		/// Addes a weld to the connection definition.
		/// </summary>
		/// <param name="def">Connection data.</param>
		/// <param name="weldTypeCodeMember">Weld type of member weld.</param>
		/// <param name="weldCaptionMember">Full member weld caption.</param>
		/// <param name="weldTypeCodePlate">Plate weld type.</param>
		/// <param name="weldCaptionPlate">Full plate weld caption.</param>
		/// <param name="weldMemberTT">Member weld tooltip.</param>
		/// <param name="weldPlateTT">Plate weld tooltip.</param>
		/// <param name="hideGroupHeader">True if the connection part group header is required to be hidden in the editor.</param>
		/// <param name="context">The connection editor user parameter.</param>
		public void AddMyDefine(LibItemDefine def, WeldTypeCode weldTypeCodeMember, string weldCaptionMember, WeldTypeCode weldTypeCodePlate, string weldCaptionPlate, string weldMemberTT, string weldPlateTT, bool hideGroupHeader, IConnectionEditorContext context)
		{
			// Chooses settings as WeldSubLibCmd does. Stored settings apply only when their design
			// code matches, the code's defaults apply otherwise, and there are none without a
			// workspace.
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

			HideGroupHeader = hideGroupHeader;
			def.AddInt((int)myID.Version, string.Empty, string.Empty, 0);
			if (!HideGroupHeader)
			{
				def.AddGroupe((int)myID.grMain, Resources.WeldsGroup, string.Empty);
			}
			// The legacy MemberType entry always defaults to Fillet, whatever weldTypeCodeMember
			// is.
			def.AddEnum((int)myID.MemberType, Resources.WeldMemberTypeCaption, Resources.WeldTypeTT, WeldTypeCode.Fillet, LibCmdDefines.DefWeldTypeList);
			def.AddDouble((int)myID.MemberSize, Resources.WeldMemberSizeCaption, Resources.WeldSizeTT, 0.0, TypeUnit.shortLength);
			def.AddDouble((int)myID.PlateSize, Resources.WeldPlateSizeCaption, Resources.WeldPlateSizeCaptionTT, 0.0, TypeUnit.shortLength);
			// The same default material is passed to both weld objects.
			MaterialMprlData defaultMat = WeldSubLibCmd.GetDefaultWeldMaterial(settings, context);
			def.AddObject((int)myID.WeldDataMember, weldCaptionMember, weldMemberTT, new WeldDataCmdProp
			{
				WeldType = weldTypeCodeMember,
				Size = 0.0,
				Material = defaultMat
			});
			def.AddObject((int)myID.WeldDataPlate, weldCaptionPlate, weldPlateTT, new WeldDataCmdProp
			{
				WeldType = weldTypeCodePlate,
				Size = 0.0,
				Material = defaultMat
			});
		}

		private bool HideGroupHeader { get; set; }

		/// <summary>
		/// Hides only Version and the legacy keys, and returns no error. It sets rather than adds,
		/// so existing entries are overwritten instead of throwing.
		/// </summary>
		public string MyValidate(bool initialize, LibItemData data, IConnectionEditorContext context, ValidateResult ret, ref bool bChangeData)
		{
			WriteVisibility(ret.UnVisibility, (int)myID.Version, true);
			WriteVisibility(ret.UnVisibility, (int)myID.MemberType, true);
			WriteVisibility(ret.UnVisibility, (int)myID.MemberSize, true);
			WriteVisibility(ret.UnVisibility, (int)myID.PlateSize, true);
			return null;
		}

		/// <summary>
		/// Below global version 3, fills both objects from the legacy keys, creating a missing
		/// object first. Version is not written here.
		/// </summary>
		public void VersionUpdate(LibItemData libData, int globalVersion)
		{
			if (globalVersion < 3)
			{
				WeldDataCmdProp prop1 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMember);
				if (prop1 == null)
				{
					prop1 = new WeldDataCmdProp();
				}
				prop1.WeldType = libData.ReadEnum<WeldTypeCode>((int)myID.MemberType);
				prop1.Size = libData.ReadDouble((int)myID.MemberSize);
				libData.WriteObject((int)myID.WeldDataMember, prop1);

				WeldDataCmdProp prop2 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate);
				if (prop2 == null)
				{
					prop2 = new WeldDataCmdProp();
				}
				// The plate weld type also comes from MemberType, because there is no separate
				// plate type key.
				prop2.WeldType = libData.ReadEnum<WeldTypeCode>((int)myID.MemberType);
				prop2.Size = libData.ReadDouble((int)myID.PlateSize);
				libData.WriteObject((int)myID.WeldDataPlate, prop2);
			}
		}

		/// <summary>
		/// Version and the legacy keys stay hidden, while the group and both weld objects take the
		/// caller's value.
		/// </summary>
		public void SetVisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			WriteVisibility(unVisibility, (int)myID.Version, true);
			if (!HideGroupHeader)
			{
				WriteVisibility(unVisibility, (int)myID.grMain, unvisibility);
			}
			WriteVisibility(unVisibility, (int)myID.MemberType, true);
			WriteVisibility(unVisibility, (int)myID.MemberSize, true);
			WriteVisibility(unVisibility, (int)myID.PlateSize, true);
			WriteVisibility(unVisibility, (int)myID.WeldDataMember, unvisibility);
			WriteVisibility(unVisibility, (int)myID.WeldDataPlate, unvisibility);
		}

		/// <summary>
		/// Add-or-replace, so repeated calls on one dictionary do not throw as a bare Add would.
		/// </summary>
		private void WriteVisibility(Dictionary<int, bool?> unVisibility, int key, bool? value)
		{
			if (unVisibility.ContainsKey(key))
			{
				unVisibility[key] = value;
			}
			else
			{
				unVisibility.Add(key, value);
			}
		}

		/// <summary>
		/// cmdData1 is the member weld and cmdData2 the plate weld. The legacy keys get the member
		/// type, the member size and the plate size, and Version is set to 1.
		/// </summary>
		public void FromCM(LibItemData libData, WeldData cmdData1, WeldData cmdData2, IConnectionEditorContext context)
		{
			libData.WriteInt((int)myID.Version, 1);

			libData.WriteEnum((int)myID.MemberType, cmdData1.WeldType);
			libData.WriteDouble((int)myID.MemberSize, cmdData1.Size);
			libData.WriteDouble((int)myID.PlateSize, cmdData2.Size);

			// Both material names are parsed directly, with no empty-name check.
			MaterialMprlData mat1 = LibCmdTools.ParseMaterial(cmdData1.WeldMaterialName, context.DataWs, MaterialType.WELDMATERIAL);
			WeldDataCmdProp prop1 = new WeldDataCmdProp() { WeldType = cmdData1.WeldType, Size = cmdData1.Size, Material = mat1 };

			MaterialMprlData mat2 = LibCmdTools.ParseMaterial(cmdData2.WeldMaterialName, context.DataWs, MaterialType.WELDMATERIAL);
			WeldDataCmdProp prop2 = new WeldDataCmdProp() { WeldType = cmdData2.WeldType, Size = cmdData2.Size, Material = mat2 };

			libData.WriteObject((int)myID.WeldDataMember, prop1);
			libData.WriteObject((int)myID.WeldDataPlate, prop2);
		}

		/// <summary>
		/// Both objects must be present and context.DataWs must be set. Each material name is
		/// resolved with the workspace design code, and these welds carry no geometry or
		/// intermittent data.
		/// </summary>
		public void ToCM(WeldData cmdDataMember, WeldData cmdDataPlate, LibItemData libData, IConnectionEditorContext context)
		{
			WeldDataCmdProp prop1 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMember);
			cmdDataMember.WeldType = prop1.WeldType;
			cmdDataMember.Size = prop1.Size;
			cmdDataMember.WeldMaterialName = LibCmdTools.GetWeldMaterialName(prop1, context.DataWs.HeaderData.DesignCode);

			WeldDataCmdProp prop2 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate);
			cmdDataPlate.WeldType = prop2.WeldType;
			cmdDataPlate.Size = prop2.Size;
			cmdDataPlate.WeldMaterialName = LibCmdTools.GetWeldMaterialName(prop2, context.DataWs.HeaderData.DesignCode);
		}

		/// <summary>
		/// Applies one type to both welds. The legacy MemberType key is not updated.
		/// </summary>
		public void SetWeldType(LibItemData libData, WeldTypeCode weldType)
		{
			WeldDataCmdProp prop1 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataMember);
			prop1.WeldType = weldType;
			libData.WriteObject((int)myID.WeldDataMember, prop1);

			WeldDataCmdProp prop2 = libData.ReadObject<WeldDataCmdProp>((int)myID.WeldDataPlate);
			prop2.WeldType = weldType;
			libData.WriteObject((int)myID.WeldDataPlate, prop2);
		}

		public bool AddExternalRefs(LibItemData libData, IConnectionEditorContext context, IList<ExternalRefData> result)
		{
			return false;
		}

		/// <summary>
		/// Uses Add, so it throws if the plate key is already present, for example after
		/// SetVisibility has run on the same dictionary.
		/// </summary>
		public void SetPlateUnvisibility(bool? unvisibility, LibItemData data, Dictionary<int, bool?> unVisibility)
		{
			unVisibility.Add((int)myID.WeldDataPlate, unvisibility);
		}

		/// <summary>
		/// The interface's single-weld conversions are not supported here; callers must use the
		/// paired overloads above.
		/// </summary>
		void ILibCmdSubItem<WeldData>.FromCM(LibItemData libData, WeldData cmdData, IConnectionEditorContext context)
		{
			throw new System.NotSupportedException();
		}

		void ILibCmdSubItem<WeldData>.ToCM(WeldData cmdData, LibItemData libData, IConnectionEditorContext context)
		{
			throw new System.NotSupportedException();
		}
	}
}
