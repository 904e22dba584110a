/*
 * Builds elements of a 2D design model: walls placed in a model group, and calculation cases. Both
 * wall builders create the element through ModelHelper and fall back to a default concrete
 * material when none is given. They then copy the settings and the outline onto the wall and save
 * materials to the model. The load part reuses the model's first calculation case or builds a new
 * one from optional load-case parameters, attaching gravity outputs and top-level tendons.
 */
using CI.Analysis;
using CI.BasicTypes.Attributes;
using CI.Geometry2D;
using CI.Material;
using GALVENO.Prestress;
using CI.StructuralElements;
using CI.Geometry3D;
using SyneLin.DRDesignDRModel2DClearSript;
using ServiceTypeStructuralElements2D = CI.ServiceTypes.StructuralElements2D;
using System;
using System.Linq;

namespace SyneLin.DRDesign
{
	public static partial class Member2DHelper
	{
		#region Wall

		#region AddWall
		/// <summary>
		/// Modelin detsə edici qrupuna divar əlavə edrir (obsolete)
		/// </summary>
		/// <param name="modelGroup2d">detsə edici qrup</param>
		/// <param name="material">material</param>
		/// <param name="geometry">həndəsi məlumat</param>
		/// <param name="thickness">qalınlıq</param>
		/// <param name="id">identifikator (akiv qısa ad)</param>
		/// <param name="longName">ad</param>
		/// <returns></returns>
		[Obsolete]
		internal static Wall2D CreateWall(IScriptExecutionContext engine, IDRModel2D model2d, Model2DGroup modelGroup2d, DRMaterialConcrete material, IPolyLine2D geometry, double thickness, string id, string longName, bool snap = false)
		{
			// If the element cannot be created, null is returned before any material lookup or
			// save happens.
			var wall2D = ModelHelper.CreateModel2DElement<Wall2D>(engine, model2d, modelGroup2d);
			if (wall2D == null)
				return null;

			if (material == null)
				material = MaterialHelper.GetDefaultMaterial(engine, model2d, longName) as DRMaterialConcrete;

            wall2D.Name = id;
            wall2D.Thickness = thickness;
            wall2D.SnapToGrid = snap;
			// The wall's order number comes from the group's Kind, so walls in one group share it.
			wall2D.OrderNumber = modelGroup2d.Kind;
			// The wall receives a Clone of the polyline rather than the caller's instance.
			wall2D.Geometry2D = geometry.Clone() as IPolyLine2D;
			wall2D.Material = material;
			// This runs after Material is set, so a fallback default material is included in the
			// save.
			MaterialHelper.SaveMaterialToModel(model2d);

            return wall2D;
		}

		#endregion

		#region AddWall
		/// <summary>
		/// Modelin detsə edici qrupuna divar əlavə edrir
		/// </summary>
		/// <param name="modelGroup2d">detsə edici qrup</param>
		/// <param name="material">material</param>
		/// <param name="geometry">həndəsi məlumat</param>
		/// <param name="thickness">qalınlıq</param>
		/// <param name="id">identifikator (akiv qısa ad)</param>
		/// <param name="longName">ad</param>
		/// <returns></returns>
		internal static Wall2D CreateWallWithHeight(IScriptExecutionContext engine, IDRModel2D model2d, Model2DGroup modelGroup2d, DRMaterialConcrete material, IPolyLine2D geometry, double thickness, double thicknessNegative, string id, string longName, bool snap = false)
        {
            // These steps match CreateWall except that ThicknessNegative is also set.
            var wall2D = ModelHelper.CreateModel2DElement<Wall2D>(engine, model2d, modelGroup2d);
            if (wall2D == null)
                return null;

            if (material == null)
                material = MaterialHelper.GetDefaultMaterial(engine, model2d, longName) as DRMaterialConcrete;

            wall2D.Name = id;
            wall2D.Thickness = thickness;
            wall2D.ThicknessNegative = thicknessNegative;
            wall2D.SnapToGrid = snap;
            wall2D.OrderNumber = modelGroup2d.Kind;
            wall2D.Geometry2D = geometry.Clone() as IPolyLine2D;
            wall2D.Material = material;
            MaterialHelper.SaveMaterialToModel(model2d);

            return wall2D;
        }

		#endregion
		#endregion

		#region Load
		internal static IDRCalcCase2D GetOrCreateCalcCase(IScriptExecutionContext engine, IDRModel2D model2d)
		{
			// This is the first calculation case found in the model, or null when the model has
			// none.
			var defaultLoadCase = model2d.OfType<IDRCalcCase2D>().Any() ? model2d.OfType<IDRCalcCase2D>().FirstOrDefault() : null;
			if (defaultLoadCase == null)
			{
				// With null parameters, CreateCalcCase uses its default name, number and types.
				defaultLoadCase = CreateCalcCase(engine, model2d, null);
				if (defaultLoadCase == null)
					return null;
			}

			return defaultLoadCase;
		}
		internal static DRCalcCase2D CreateCalcCase(IScriptExecutionContext engine, IDRModel2D model2d, ILoadCaseParam param)
		{
			// isMeanwhile can stay true only for a non-null param of type Combination. For
			// example, with a null param it starts as true and is then forced to false.
			bool isMeanwhile = param == null ? true : LoadCaseParamHelper.GetIsMeanwhile(param);
			if (param == null || LoadCaseParamHelper.GetType(param) != CalcCaseType.Combination)
				isMeanwhile = false;

			// Every gravity-output parameter is passed both to the model tools and to the new
			// case.
			var gravityOutputs = model2d.OfType<PhysicalParameter>().Where(s => s is IGravityOutputs2D);
			var saveToModel = ModelHelper.CreateModelTools(engine, model2d, gravityOutputs);
			// LoadCaseParam on the tools is replaced only when parameters are supplied.
			if(param != null)
				saveToModel.LoadCaseParam = param;
			
			var calcCase = ModelHelper.CreateModel2DElement<DRCalcCase2D>(engine, model2d, isMeanwhile, gravityOutputs.ToList(), saveToModel) as DRCalcCase2D;
			CalcCaseHelper.SetName(calcCase, param != null ? LoadCaseParamHelper.GetShortName(param) : string.Empty);
			// The case id is ULS regardless of the case type set below.
			CalcCaseHelper.SetCaseId(calcCase, CombinationType.ULS);
			// Without parameters, the case number falls back to the object's hash code while the
			// order number becomes 0.
			CalcCaseHelper.SetCaseNumber(calcCase, param != null ? LoadCaseParamHelper.GetCaseNumber(param) : calcCase.GetHashCode());
			LoadCaseHelper.SetOrderNumber(calcCase, param != null ? LoadCaseParamHelper.GetCaseNumber(param) : 0);
			CalcCaseHelper.SetCaseType(calcCase, param != null ? LoadCaseParamHelper.GetType(param) : CalcCaseType.SLSCharacteristic);
			LoadCaseHelper.SetInputType(calcCase, param != null ? LoadCaseParamHelper.GetInputType(param) : LoadInputType.Characteristic);
			// Rheologic load cases are tied to the model's permanent load case, together with the
			// not-supported import issue type.
			if(param != null && LoadCaseParamHelper.GetLoadType(param) == LoadCaseType.Rheologic)
            {
				CalcCaseHelper.SetLoadCase(calcCase, LoadCaseHelper.GetPermanent(model2d), typeof(Nonconformity.Issues.IssueLoadNotSupportedLoadCaseImport));
			}

			// Only tendons without a parent part get prestressing, each with factor 1.
			foreach (var part in model2d.OfType<ITendon2D>().Where(s => s.ParentPart == null))
			{
				CalcCaseHelper.AddPrestressing(calcCase, part, 1);
			}

			return calcCase;
		}
		#endregion


	}
}
