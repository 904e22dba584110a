using GALVENO.Services.Concrete.ReinforcedSection;
namespace GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using CI.Common.UnitConverters;
  using CI.Geometry2D;
  using CI.Presentation2D.DisplayObj;
  using CI.Presentation2D.Font;
  using CI.Presentation2D.ObjModelView;
  using CI.Presentation2D.Pen;
  using CI.ReinfSectPresenter;
  using GALVENO.Services.Concrete.ReinforcedSection;
  using GALVENO.Services.Concrete.SectionModel;
  using GALVENO.Services.Presentation2D.SectionModel;
  using GALVENO.StructModel.Libraries.CrossSection;
  using GALVENO.StructModel.Libraries.Material;
  using GALVENO.UI.Services.Concrete.ReinforcedSection;

  /// <summary>
  /// Reinforced section model presenter.
  /// </summary>
  public static partial class ReinfSectionModelPresenter
  {
    /// <summary>
    ///  The section description info.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    /// <param name="reinfSectRes">
    /// The reinf sect res.
    /// </param>
    /// <returns>
    /// Returns section model description.
    /// </returns>
    private static IList<string> BuildSectionLabels(IReinforcedSectModel model, IReinforcedSection reinfSectRes)
    {
      // Null input gives null, not an empty list; callers must handle both.
      if (reinfSectRes == null || model == null)
      {
        return null;
      }

      IList<string> texts = new List<string>();
      PLConverter converter = PLConverter.CreateInstance();

      string info = string.Empty;

      int cntif = 0;

      foreach (var comp in model.SectComps.Where(el => el is PrestInjChanCssCompModel))
      {
        info = string.Empty;
        // A null component gives a null css and is skipped by the following type check.
        var css = comp != null ? comp.CssComponent : null;
        if (css is ICssComponent)
        {
          // Numbering is used only when more than one channel exists; a single channel gets no "1:
          // " prefix. cntif counts only components whose CssComponent is an ICssComponent.
          if (model.SectComps.Count(el => el is PrestInjChanCssCompModel) > 1)
          {
            info = (++cntif) + ": ";
          }

          var matc = (css as ICssComponent).CssComponentMatl as IMatConcrete;
          if (matc != null)
          {
            info += Res.ModelMatExtStrs.Exp_MatConc_Str1 + ": " + matc.ToString();
          }

          AddWrappedLines(info, ref texts);

          // Each channel gives two entries: the concrete line and the diameter line. Both go
          // through AddWrappedLines, so either may span several lines.
          info = Res.ReinfSectPNs.ReinfSectMdl_PrestInjChanSimpCirc + ": ";
          info = info +
                 (string)converter.Convert(comp.DiameterOfCssComponent, typeof(double), null, null) +
                 " " +
                 (string)converter.Convert(1d, typeof(double), "Unit", null);

          AddWrappedLines(info, ref texts);
        }
      }

      return texts;
    }

    /// <summary>
    /// Splits the string at spaces and appends the parts to the texts.
    /// </summary>
    /// <param name="str">
    /// The string.
    /// </param>
    /// <param name="texts">
    /// The texts.
    /// </param>
    private static void AddWrappedLines(string str, ref IList<string> texts)
    {
      // Text no longer than MinimumLength is added as a single line, unchanged, so an empty string
      // still yields one empty line.
      if (str.Length > MinimumLength)
      {
        // Each space is a break point; runs of spaces yield empty words, which are joined back
        // with single spaces.
        var sstrs = str.Split(' ');
        if (sstrs != null && sstrs.Length > 0)
        {
          var tempstr = 1;
          var twhole = sstrs[0];
          // Greedy wrap: a word joins the current line only while the joined line stays within
          // MinimumLength. A single word longer than the limit is never cut and forms its own
          // overlong line.
          for (int i = tempstr; i < sstrs.Length; i++)
          {
            string appstr = twhole + " " + sstrs[i];
            if (appstr.Length > MinimumLength)
            {
              texts.Add(twhole);
              twhole = sstrs[i];
            }
            else
            {
              twhole = appstr;
            }
          }

          // The last line is always added, so non-empty input yields at least one line.
          texts.Add(twhole);
        }
      }
      else
      {
        texts.Add(str);
      }
    }

    /// <summary>
    /// Builds the description lines of the reinforcement.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    /// <param name="reinfSectRes">
    /// The reinf sect res.
    /// </param>
    /// <param name="reinfsetupPresenter">
    /// The reinf setup presenter.
    /// </param>
    /// <param name="transZ">
    /// The trans z.
    /// </param>
    /// <returns>
    /// Returns section model description.
    /// </returns>
    private static IList<string> BuildReinforcementLines(IReinforcedSectModel model, IReinforcedSection reinfSectRes, SetupPresenter reinfsetupPresenter, double transZ)
    {
      //// if reinforcing model parameters are not set then reinforcing description is not invoked
      if (model == null || model.SectComps.Where(el => el is PrestInjChanCssCompModel).Count() < 1)
      {
        // Returns null when the model has no prestressing channel components, so nothing about the
        // reinforcement is described.
        return null;
      }

      string info = Res.ReinfSectPNs.ReinfSectMdl_PrestLabel + string.Empty;

      IList<string> texts = new List<string>();
      IMatReinforcement reinf = GetReinfMatFromComp(model);
      if (reinf is IMatReinforcement)
      {
        info += Res.ReinfSectPNs.ReinfSectMdl_PrestMatrlStr + (reinf as IMatReinforcement) + Res.ReinfSectPNs.ReinfSectMdl_PrestMatrlTitStr;
      }

      AddWrappedLines(info, ref texts);

      // The prestressing lines already built are dropped when the model has no ReinfCssCompModel,
      // so the caller gets null instead of a partial list.
      if (model.SectComps.Where(el => el is ReinfCssCompModel).Count() < 1)
      {
        return null;
      }

      bool isTop = reinfsetupPresenter.IsInTopQuander;

      // reinf != null tells AppendResultLines whether a reinforcement material was found in the
      // model.
      AppendResultLines(ReinfSectionModelPresenter.GetReinfComp(model, reinfSectRes, isTop, CssCompModelAttribute.ReinL), reinfSectRes, reinfsetupPresenter.IsInTopQuander, transZ, reinf != null, ref texts);

      PLConverter to2 = PLConverter.CreateInstance();
      PLLConverter to15 = PLLConverter.CreateInstance();

      foreach (var item in reinfSectRes.Reinforcement.ReinforcingBarsGroups.Where(el => el is IReinfBarsGroupUniformSlab))
      {
        // The material text is added to a group's line only when the model gives no reinforcement
        // material (reinf == null), so a material already named in the heading is not repeated.
        AddWrappedLines(DescribeBarsGroup(item as IReinfBarsGroupUniformSlab, reinf == null, isTop), ref texts);
      }

      return texts;
    }

    /// <summary>
    /// Gets the description of the reinforcing uniform bars group.
    /// </summary>
    /// <param name="reinfBarSlabs">
    /// The reinforcing bar slabs.
    /// </param>
    /// <param name="hasTopreinfCnstr">
    /// If set to <c>true</c> the material of the group is added.
    /// </param>
    /// <param name="isWithCnstrZone">
    /// If set to <c>true</c> the position of the first bar is added.
    /// </param>
    /// <returns>
    /// Returns string presentation of description of ReinfBarsGroupUniformSlab.
    /// </returns>
    private static string DescribeBarsGroup(IReinfBarsGroupUniformSlab reinfBarSlabs, bool hasTopreinfCnstr, bool isWithCnstrZone)
    {
      PLConverter to1 = PLConverter.CreateInstance();
      PLLConverter to15 = PLLConverter.CreateInstance();
      string txtLab = Res.ReinfSectPNs.ReinfSectMdl_ReinfLabel;

      txtLab = txtLab + (string)to1.Convert(reinfBarSlabs.BarDiameter, typeof(double), null, null);

      // When true, the group's own material is written between the diameter and the spacing.
      if (hasTopreinfCnstr)
      {
        txtLab = txtLab + Res.ModelMatExtStrs.TypeConst_MatReinf_Str + (reinfBarSlabs.UsedReinforcement as IMatReinforcement) + Res.ModelMatExtStrs.Exp_MatReinf_Str;
      }

      txtLab = txtLab + Res.ModelMatExtStrs.Exp_Dsh_Str + (string)to1.Convert(reinfBarSlabs.BarSpacing, typeof(double), null, null) + " " + (string)to1.Convert(1d, typeof(double), "Unit", null);

      // Area per length is the bar area divided by the spacing, e.g. diameter 0.012 and spacing
      // 0.15 give 0.0001131 / 0.15 = 0.000754. A spacing within 0.00001 of zero keeps the area of
      // a single bar, which avoids dividing by zero.
      double areainf = (System.Math.Abs(reinfBarSlabs.BarSpacing) > 0.00001) ? (System.Math.PI * System.Math.Pow(reinfBarSlabs.BarDiameter, 2.0)) / 4 / reinfBarSlabs.BarSpacing : (System.Math.PI * System.Math.Pow(reinfBarSlabs.BarDiameter, 2.0)) / 4;
      // The resource format receives four arguments in this order: label so far, area, unit text
      // and the closing text.
      txtLab = string.Format(Res.ModelMatExtStrs.Exp_All_Str_3, new object[] { txtLab, (string)to15.Convert(areainf, typeof(double), null, null), (string)to1.Convert(1d, typeof(double), "Unit", null), Res.ReinfSectPNs.ReinfSectMdl_LongiReinfCnstrPart2Str });
      // When true, the line ends with the first bar's Y position.
      if (isWithCnstrZone)
      {
        // Reads the first bar's Y centre; a group with no bars throws here.
        txtLab = txtLab + Res.ModelMatExtStrs.Exp_SlabR_Str + (string)to1.Convert(reinfBarSlabs.ReinforcingBars[0].Center.Y, typeof(double), null, null) + " " + (string)to1.Convert(1d, typeof(double), "Unit", null);
      }

      return txtLab;
    }

    /// <summary>
    /// Builds the description lines of the reinforcing components.
    /// </summary>
    /// <param name="model">
    /// The model.
    /// </param>
    /// <param name="reinfSectRes">
    /// The reinf sect res.
    /// </param>
    /// <param name="reinfsetupPresenter">
    /// The reinf setup presenter.
    /// </param>
    /// <param name="transZ">
    /// The trans z.
    /// </param>
    /// <returns>
    /// Returns the description lines, or null when the model has no such components.
    /// </returns>
    private static IList<string> BuildComponentNotes(IReinforcedSectModel model, IReinforcedSection reinfSectRes, SetupPresenter reinfsetupPresenter, double transZ)
    {
      // Unlike the other builders, a null model is not checked here and throws.
      if (!model.SectComps.Any(el => el is ReinfCssCompModel))
      {
        return null;
      }

      string info = Res.ReinfSectPNs.ReinfSectMdl_ComponentsLabel + string.Empty;
      IList<string> texts = new List<string>();
      AddWrappedLines(info, ref texts);

      IMatReinforcement reinf = GetReinfMatFromComp(model);
      bool isTop = reinfsetupPresenter.IsInTopQuander;

      // Same flow as the reinforcement lines, but it selects the components marked
      // ReinPrestressing.
      AppendResultLines(ReinfSectionModelPresenter.GetReinfComp(model, reinfSectRes, isTop, CssCompModelAttribute.ReinPrestressing), reinfSectRes, reinfsetupPresenter.IsInTopQuander, transZ, reinf != null, ref texts);

      return texts;
    }
  }
}
