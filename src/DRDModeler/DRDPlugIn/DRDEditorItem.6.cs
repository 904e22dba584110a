/*
 * Builds the data shown when a user probes a point of the nonlinear ULS strength result drawing:
 * either a tooltip with one value or a chart with one value per load increment.
 * GetResultDataStrength finds the ULS strength check that matches the setup's load and effect,
 * takes the nonlinear result for the drawing, and then looks for a concrete, reinforcement or
 * tendon element at the point, in that order of precedence. For each kind, a switch on the setup's
 * result type picks the result query, the value converter, a function that reads the number from a
 * result node or position, and the label. Both output shapes carry the probed coordinates, the
 * converter and the label, and each value is paired with its increment's sub case and coefficient.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using CI.Common.UnitConverters;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using static SyneLin.DRDesignCalculator.Result.ResultElement1DReader;
using SyneLin.DRDesignDRModel2DClearSript;
using SyneLin.DRDesignPresenter;
using SyneLin.DRDesignPresenter.Graph;

namespace DRDModeler.DRDPlugIn
{
  public partial class DRDEditorItem : IDRDEditorItem, IDisposable, IDRDEditorContext, IDRDesignDataRepository, IScriptExecutionContext
  {
    /// <summary>
    /// Returns a ResultTooltipData when tooltip is true and a ResultChartData otherwise. It returns
    /// null when there is no matching check, no nonlinear result, no element at (x, y) or no result
    /// data for the chosen type, and, for a tooltip, also when there is no value at the probed
    /// node. The y argument is stored as Z in both outputs.
    /// </summary>
    private ResultBaseData GetResultDataStrength(IDRModel2D model2D, IDRDDrawingSetup dRDDrawingSetup,
      PaletteSettingData paletteSetting, CheckResultsData checkResultsData, double x, double y, bool tooltip)
    {
      // The null-conditional makes a missing checkResultsData yield null. A setup without LoadId
      // matches nothing, so both cases end at the null return below. When several checks share the
      // load and effect, the first in dictionary value order wins.
      UlsStrengthCheckResData ulsStrength = checkResultsData?.UlsStrength.Values.FirstOrDefault(u =>
        dRDDrawingSetup.LoadId != null && u.LoadId == dRDDrawingSetup.LoadId &&
        u.EffectId == dRDDrawingSetup.LoadEffectId);

      if (ulsStrength == null)
      {
        return null;
      }

      // The as cast turns any result that is not DRDResultNonLinear into null, so a drawing
      // without a nonlinear result produces no strength data here.
      var calcModel = GetDRDResultForDrawing(model2D, dRDDrawingSetup) as DRDResultNonLinear;
      if (calcModel == null || !calcModel.HasResult)
      {
        return null;
      }

      // A tooltip queries only the increment selected in the setup. The chart passes -1 and then
      // sorts and plots whatever increments the queries return, so the chart's selected increment
      // is computed separately further down.
      int actualIncrementIndex = tooltip ? this.GetActualIncrementIndexFromSetup(calcModel, dRDDrawingSetup) : -1;

      // Declared once for all three branches; each switch case assigns its own converter.
      IValueConverter converter = null;
      // The branches are exclusive and checked in order: if the check has concrete data,
      // reinforcement and tendon data are ignored even when present.
      if (ulsStrength.Concrete != null)
      {
        ValueFuncElementNode resultFunc = null;

        AnalysisModel.IAnalysisElemBase element = calcModel.ResultMap.GetConcreteElement(x, y);
        if (element is not null)
        {
          // Concrete values are read per node, so the probe is snapped to the element's node
          // nearest to (x, y). This id is matched against Node2DId in both the tooltip and the
          // chart path.
          int idNode = calcModel.ResultMap.GetNearestNode(element, x, y);
          IEnumerable<ResultElement2D> results = null;
          string valueName = string.Empty;
          // Each case sets four things that must agree: the query, which decides the node type;
          // the converter; the reader lambda, whose as cast expects that node type; and the label.
          // A result type not listed leaves results null, which ends at the final null return.
          // Strain2Eq and Strain2 read the same Strain2_x value with the same label.
          switch (dRDDrawingSetup.ConcreteUlsResultType)
          {
            case ConcreteUlsResultType.CheckStrain:
              results = calcModel.GetCriteriaConcrete2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              // CheckValueConverter is used for every ratio result, for concrete and steel alike.
              converter = new CheckValueConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete3D).CheckStrain;
              valueName = "εpl / εpl,lim";
              break;
            case ConcreteUlsResultType.CheckStress:
              results = calcModel.GetCriteriaConcrete2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new CheckValueConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete3D).CheckStress;
              valueName = "σc / σc,lim";
              break;
            case ConcreteUlsResultType.CoeffKc:
              results = calcModel.GetCriteriaConcrete2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new CoeffConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete3D).CoeffKc2;
              valueName = "kc2";
              break;
            case ConcreteUlsResultType.Strain2Eq:
              results = calcModel.GetStrains2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new StrainConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete).Strain2_x;
              valueName = "εc";
              break;
            case ConcreteUlsResultType.Directions:
              results = calcModel.GetStrains2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new AngleConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete).Angle;
              valueName = "α";
              break;
            case ConcreteUlsResultType.StrainEq:
              results = calcModel.GetCriteria2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new StrainConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete3D).EquivalentStrain;
              valueName = "εpl";
              break;
            case ConcreteUlsResultType.StressEq:
              results = calcModel.GetCriteria2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new StressConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete3D).EquivalentStress;
              valueName = "σc";
              break;
            case ConcreteUlsResultType.Strain2:
              results = calcModel.GetStrains2D(new List<AnalysisModel.IAnalysisElemBase>() {element},
                actualIncrementIndex);
              converter = new StrainConverter();
              resultFunc = (node) => (node as ResultElement2DConcrete).Strain2_x;
              valueName = "εc";
              break;
          }

          // results is null only when no case matched; an empty sequence from a query still enters
          // here.
          if (results != null)
          {
            if (tooltip)
            {
              // The tooltip query was limited to one increment, so the first element result is
              // taken as the one to show.
              ResultElement2D elementResult = results.FirstOrDefault();
              ResultElement2DNode resultNode =
                elementResult.ResultNodes.FirstOrDefault(n => n.Node2DId == idNode);
              if (resultNode != null)
              {
                // The design code from the worksheet header is passed to both output types so the
                // converter and labels are shown for that code.
                var res = new ResultTooltipData(this.myWsData.HeaderData.DesignCode);
                res.X = x;
                res.Z = y;
                res.Converter = converter;
                res.ValueName = valueName;
                // Increment is used as a position into IncrementCoefficients, which supplies the
                // sub case and load coefficient shown next to the value.
                var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                res.Value = new ChartDataValue()
                {
                  SubCaseType = coeff.SubCase,
                  Coefficient = coeff.Coefficient,
                  Value = resultFunc(resultNode)
                };
                return res;
              }
            }
            else
            {
              var res = new ResultChartData(this.myWsData.HeaderData.DesignCode);
              res.X = x;
              res.Z = y;
              res.Converter = converter;
              res.ValueName = valueName;
              res.Values = new List<ChartDataValue>();
              // Taken from the setup rather than from the -1 used for the query, so the chart can
              // mark the step currently drawn.
              res.SelectedIndex = this.GetActualIncrementIndexFromSetup(calcModel, dRDDrawingSetup);
              // Points are ordered by the load number of their increment, not by the order the
              // query returns them. An increment without a node matching idNode is skipped, so
              // Values can hold fewer entries than results.
              foreach (var elementResult in results.OrderBy(r => calcModel.IncrementCoefficients.ElementAt(r.Increment).LoadNumber))
              {
                var resultNode = elementResult.ResultNodes.FirstOrDefault(n => n.Node2DId == idNode);
                if (resultNode != null)
                {
                  var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                  var resItem = new ChartDataValue()
                  {
                    SubCaseType = coeff.SubCase,
                    Coefficient = coeff.Coefficient,
                    Value = resultFunc(resultNode)
                  };
                  res.Values.Add(resItem);
                }
              }
              return res;
            }
          }
        }
      }
      else if (ulsStrength.Reinforcement != null)
      {
        ValueFuncPos resultFunc = null;
        // Reinforcement results belong to a 1D analysis element rather than to a node, so no
        // nearest-node lookup is made.
        var element = calcModel.ResultMap.GetReinforcementElement(x, y);
        if (element is not null)
        {
          IEnumerable<ResultElement1DBase> results = null;
          string valueName =  string.Empty; 
           switch (dRDDrawingSetup.ReinforcementUlsResultType) 
            {
              case ReinforcementUlsResultType.CheckStrain:
                results = calcModel.GetResult1D(ResultType.EpsX, element.ID, actualIncrementIndex);
                converter = new CheckValueConverter();
                  // Integer division by 10 maps the analysis element ID to the key of its
                  // structural element; for example, ID 123 gives key 12. The model reinforcement
                  // is then found by reference equality with that structural element's first
                  // DRDElement, and First throws if there is no match.
                  var reinf = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag;
                  ResultElement1DTools.GetStressStrainLimit(
                    model2D.Member.AllReinforcements.First(r => r == reinf.Value.First().DRDElement as IReinforcement2D), calcModel,
                      out eleDiag);
                  
                // The limit diagrams are built once, when the case runs; the lambda only looks up
                // the entry for this element's ID and forms the ratio from the position's strain.
                resultFunc = (pos) => eleDiag[element.ID].GetStrainRatio(pos.Strain); 
                valueName = "εs / εs,lim";
                break;
              case ReinforcementUlsResultType.CheckStress:
                results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
                converter = new CheckValueConverter(); 
                  // Same lookup as in the strain check, but the ratio is formed from the
                  // position's stress.
                  var reinf2 = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag2;
                  ResultElement1DTools.GetStressStrainLimit(
                    model2D.Member.AllReinforcements.First(r => r == reinf2.Value.First().DRDElement as IReinforcement2D), calcModel,
                    out eleDiag2);
                resultFunc = (pos) => eleDiag2[element.ID].GetStressRatio(pos.Stress);
                valueName = "σs / σs,lim";
                break;
              // The yield check is computed as a stress ratio against the yield diagram limits.
              case ReinforcementUlsResultType.CheckYieldStress:
                results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
                converter = new CheckValueConverter();
                  var reinf3 = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag3;
                  ResultElement1DTools.GetYieldStressStrain(
                    model2D.Member.AllReinforcements.First(r => r == reinf3.Value.First().DRDElement as IReinforcement2D), calcModel,
                    out eleDiag3);
                resultFunc = (pos) => eleDiag3[element.ID].GetStressRatio(pos.Stress);
                valueName = "σs / σs,yield";
                break;
              // The plain stress and strain cases need no limit diagrams and return the raw value
              // at the position.
              case ReinforcementUlsResultType.StressX:
                results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
                converter = new StressConverter();
                resultFunc = (node) => node.Stress;
                valueName = "σs";
                break;
              case ReinforcementUlsResultType.EpsX:
                results = calcModel.GetResult1D(ResultType.EpsX, element.ID, actualIncrementIndex);
                converter = new StrainConverter();
                resultFunc = (node) => node.Strain;
                valueName = "εs";
                break;
            }

          // Same tooltip and chart assembly as for concrete, with a result position in place of
          // the matched node.
          if (results != null)
          {
            if (tooltip)
            {
              ResultElement1DBase elementResult = results.FirstOrDefault();
              // Only the first result position of the element is used, not the one nearest to (x,
              // y).
              ResultElement1DPosition resultNode = elementResult.ResultPosition.FirstOrDefault();
               
              if (resultNode != null)
              {
                var res = new ResultTooltipData(this.myWsData.HeaderData.DesignCode);
                res.X = x;
                res.Z = y;
                res.Converter = converter;
                res.ValueName = valueName;
                var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                res.Value = new ChartDataValue()
                {
                  SubCaseType = coeff.SubCase,
                  Coefficient = coeff.Coefficient,
                  Value = resultFunc(resultNode)
                };
                return res;
              }
            }
            else
            {
              var res = new ResultChartData(this.myWsData.HeaderData.DesignCode);
              res.X = x;
              res.Z = y;
              res.Converter = converter;
              res.ValueName = valueName;
              res.Values = new List<ChartDataValue>();
              res.SelectedIndex = this.GetActualIncrementIndexFromSetup(calcModel, dRDDrawingSetup);
              // Same ordering by load number as the concrete chart. Increments whose element
              // result has no position are skipped.
              foreach (var elementResult in results.OrderBy(r => calcModel.IncrementCoefficients.ElementAt(r.Increment).LoadNumber))
              {
                ResultElement1DPosition resultNode = elementResult.ResultPosition.FirstOrDefault();
                if (resultNode != null)
                {
                  var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                  var resItem = new ChartDataValue()
                  {
                    SubCaseType = coeff.SubCase,
                    Coefficient = coeff.Coefficient,
                    Value = resultFunc(resultNode)
                  };
                  res.Values.Add(resItem);
                }
              }
              return res;
            }
          }
        }
      }
      else if (ulsStrength.Tendon != null)
      {
        ValueFuncPos resultFunc = null;
        // Tendons use the same ReinforcementUlsResultType switch, labels and ratio logic as
        // reinforcement; only the element lookup and the model collection searched differ.
        var element = calcModel.ResultMap.GetTendonElement(x, y);
        if (element is not null)
        {
          IEnumerable<ResultElement1DBase> results = null;
          string valueName = string.Empty; 
          switch (dRDDrawingSetup.ReinforcementUlsResultType) 
          {
            case ReinforcementUlsResultType.CheckStrain:
              results = calcModel.GetResult1D(ResultType.EpsX, element.ID, actualIncrementIndex);
              converter = new CheckValueConverter(); 
                  // Same ID-to-key mapping by integer division as for reinforcement, but the
                  // matching element is searched for in Member.Tendons and compared as ITendon2D.
                  var reinf5 = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag5;
                  ResultElement1DTools.GetStressStrainLimit(
                    model2D.Member.Tendons.First(r => r == reinf5.Value.First().DRDElement as ITendon2D), calcModel,
                    out eleDiag5);
                resultFunc = (pos) => eleDiag5[element.ID].GetStrainRatio(pos.Strain);
              valueName = "εs / εs,lim";
              break;
            case ReinforcementUlsResultType.CheckStress:
              results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
              converter = new CheckValueConverter(); 
                  var reinf6 = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag6;
                  ResultElement1DTools.GetStressStrainLimit(
                    model2D.Member.Tendons.First(r => r == reinf6.Value.First().DRDElement as ITendon2D), calcModel,
                    out eleDiag6);
                resultFunc = (pos) => eleDiag6[element.ID].GetStressRatio(pos.Stress);
              valueName = "σs / σs,lim";
              break;
            // As for reinforcement, the yield check is computed as a stress ratio against the
            // yield limits.
            case ReinforcementUlsResultType.CheckYieldStress:
              results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
              converter = new CheckValueConverter();
                  var reinf7 = calcModel.AnalysisModel.MapStructuralElem1D.First(
                    e => e.Key == element.ID / 10);
                  IDictionary<int, MinMaxStrainStress> eleDiag7;
                  ResultElement1DTools.GetYieldStressStrain(
                    model2D.Member.Tendons.First(r => r == reinf7.Value.First().DRDElement as ITendon2D), calcModel,
                    out eleDiag7);
                resultFunc = (pos) => eleDiag7[element.ID].GetStressRatio(pos.Stress);
              valueName = "σs / σs,yield";
              break;
            case ReinforcementUlsResultType.StressX:
              results = calcModel.GetResult1D(ResultType.SigmaX, element.ID, actualIncrementIndex);
              converter = new StressConverter();
              resultFunc = (node) => node.Stress;
              valueName = "σs";
              break;
            case ReinforcementUlsResultType.EpsX:
              results = calcModel.GetResult1D(ResultType.EpsX, element.ID, actualIncrementIndex);
              converter = new StrainConverter();
              resultFunc = (node) => node.Strain;
              valueName = "εs";
              break;
          }

          if (results != null)
          {
            if (tooltip)
            {
              ResultElement1DBase elementResult = results.FirstOrDefault();
              // As for reinforcement, the tooltip shows the first position of the first returned
              // element result.
              ResultElement1DPosition resultNode = elementResult.ResultPosition.FirstOrDefault();

              if (resultNode != null)
              {
                var res = new ResultTooltipData(this.myWsData.HeaderData.DesignCode);
                res.X = x;
                res.Z = y;
                res.Converter = converter;
                res.ValueName = valueName;
                var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                res.Value = new ChartDataValue()
                {
                  SubCaseType = coeff.SubCase,
                  Coefficient = coeff.Coefficient,
                  Value = resultFunc(resultNode)
                };
                return res;
              }
            }
            else
            {
              var res = new ResultChartData(this.myWsData.HeaderData.DesignCode);
              res.X = x;
              res.Z = y;
              res.Converter = converter;
              res.ValueName = valueName;
              res.Values = new List<ChartDataValue>();
              res.SelectedIndex = this.GetActualIncrementIndexFromSetup(calcModel, dRDDrawingSetup);
              // Chart values are ordered by increment load number, and increments without a
              // position are left out.
              foreach (var elementResult in results.OrderBy(r => calcModel.IncrementCoefficients.ElementAt(r.Increment).LoadNumber))
              {
                ResultElement1DPosition resultNode = elementResult.ResultPosition.FirstOrDefault();
                if (resultNode != null)
                {
                  var coeff = calcModel.IncrementCoefficients.ElementAt(elementResult.Increment);
                  var resItem = new ChartDataValue()
                  {
                    SubCaseType = coeff.SubCase,
                    Coefficient = coeff.Coefficient,
                    Value = resultFunc(resultNode)
                  };
                  res.Values.Add(resItem);
                }
              }
              return res;
            }
          }
        }
      }
      // Reached when no element lies at the point, when the result type matched no case, or when a
      // tooltip found no value at the probed node or position.
      return null;
    }
  }
}
