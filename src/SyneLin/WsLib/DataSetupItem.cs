/*
 * Holds one setup value tagged with its kind: each typed constructor sets Type and fills only the
 * matching value property, leaving the others at their defaults.
 */
using System;
using CI.Common.UnitConverters;
using SyneLin.Common;

namespace SyneLin.WsLib
{
  public class DataSetupItem
  {
    /// <summary>
    /// Leaves every property, Type included, at its default for callers that set them afterwards.
    /// </summary>
    public DataSetupItem()
    {
    }

    /// <summary>
    /// Only the double form records a unit and a converter; the converter may be omitted, in which
    /// case it stays null.
    /// </summary>
    public DataSetupItem(int id, string clause, string name, string addName, double value, TypeUnit unit, StraightConverter converter = null)
    {
      Id = id;
      Type = SetupItemType.Double;
      Clause = clause;
      Name = name;
      AddName = addName;
      Value = value;
      Unit = unit;
      Converter = converter;
    }

    /// <summary>
    /// The bool, int and string forms leave Value at 0 and Unit and Converter at their defaults, so
    /// Type tells which value property is meaningful.
    /// </summary>
    public DataSetupItem(int id, string clause, string name, string addName, bool value)
    {
      Id = id;
      Type = SetupItemType.Bool;
      Clause = clause;
      Name = name;
      AddName = addName;
      ValueBool = value;
    }

    public DataSetupItem(int id, string clause, string name, string addName, int value)
    {
      Id = id;
      Type = SetupItemType.Int;
      Clause = clause;
      Name = name;
      AddName = addName;
      ValueInt = value;
    }

    public DataSetupItem(int id, string clause, string name, string addName, string value)
    {
      Id = id;
      Type = SetupItemType.String;
      Clause = clause;
      Name = name;
      AddName = addName;
      ValueString = value;
    }

    public int Id { get; set; }

    public SetupItemType Type { get; set; }

    public string Clause { get; set; }

    public string Name { get; set; }

    public string AddName { get; set; }

    public double Value { get; set; }

    public bool ValueBool { get; set; }

    public string ValueString { get; set; }

    public int ValueInt { get; set; }

    public TypeUnit Unit { get; set; }

    public StraightConverter Converter { get; set; }
  }
}
