/*
 * Extends a min/max value node with a value name and its own dictionary of named doubles, copied
 * from the caller. GetValue and SetValue read and write that dictionary by name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
  [Serializable]
  public class CheckMinMaxValueNode : MinMaxValueNodeBase
  {
    #region Private Fields -------------------------------------------------------------

    private string valueName;

    private IDictionary<string, double> values;
    #endregion Private Fields

    #region Constructors -------------------------------------------------------------

    public CheckMinMaxValueNode(MemberPart2D part, MinMax minmax, Point point, double value, double tolerance, string valueName, IDictionary<string, double> values, int nodeId, bool isNode, int index)
      : base(part, minmax, point, value, tolerance, nodeId, isNode, index)
    {
      this.valueName = valueName;
      // Copies the caller's dictionary so later changes on either side stay separate; a null
      // argument throws here.
      this.values = new Dictionary<string, double>(values);
    }

    public CheckMinMaxValueNode(CheckMinMaxValueNode obj) : base(obj)
    {
      valueName = obj.valueName;
      // The copy gets its own dictionary, so SetValue on the copy leaves the source node
      // unchanged.
      values = new Dictionary<string, double>(obj.values);
    }
    #endregion Constructors
    #region Properties -------------------------------------------------------------

    public string ValueName
    {
      get { return valueName; }
    }
    #endregion Properties

    public double GetValue(string name)
    {
      if (values != null)
      {
        if (values.ContainsKey(name))
        {
          return values[name];
        }
      }

      // NaN marks a missing name; test it with double.IsNaN, since NaN never equals itself.
      return double.NaN;
    }

    public void SetValue(string name, double value)
    {
      if (values == null)
      {
        values = new Dictionary<string, double>();
      }
      // Assigning through the indexer adds a new name or overwrites an existing one, so a repeated
      // name never throws.
      values[name] = value;
    }
  }
}
