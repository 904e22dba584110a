using CI.BasicTypes;
using CI.DataModel;
using System;
using System.Runtime.InteropServices;

namespace SyneLin.Services.Concrete.ServiceOne
{
  /// <summary>
  /// The class contains the information connected with long-term and total loads applied to any RC design worksets.
  /// </summary>
  [Guid("11064940-A6F6-428B-8226-32D97FB1404E")]
  public class DeflectionLoading : PersistentBase, IDeflectionLoading
  {
    /// <summary>
    /// Long-term load cases on CSC model
    /// </summary>
    private IGeneratedLoadCases longTermLoadCases;
    /// <summary>
    /// Long-term load cases including losses on CSC model
    /// </summary>
    private IGeneratedLoadCases longTermWithLossesLoadCases;
    /// <summary>
    /// Total load cases on CSC model
    /// </summary>
    private IGeneratedLoadCases totalLoadCases;

    /// <inheritdoc />
    public DeflectionLoading()
    {
      // All three collections start empty and non-null, so readers can enumerate them on a new
      // object without checks.
      this.longTermLoadCases = new GeneratedLoadCases();
      this.longTermWithLossesLoadCases = new GeneratedLoadCases();
      this.totalLoadCases = new GeneratedLoadCases();
    }

    /// <summary>
    /// Long-term load cases on CSC model
    /// </summary>
    public IGeneratedLoadCases LongTermLoadCases
    {
      get { return this.longTermLoadCases; }
      set
      {
        // Comparison is by reference, so assigning the same instance again does nothing; an equal
        // but separate instance still replaces the field.
        if (this.longTermLoadCases != value)
        {
          // Null is accepted here, so after this setter the getter may return null despite the
          // constructor's empty default.
          this.longTermLoadCases = value;
        }
      }
    }

    /// <summary>
    /// Long-term load cases including losses on CSC model
    /// </summary>
    public IGeneratedLoadCases LongTermWithLossesLoadCases
    {
      get { return this.longTermWithLossesLoadCases; }
      set
      {
        // Same rule as the long-term setter: reference comparison only, and null passes through.
        if (this.longTermWithLossesLoadCases != value)
        {
          this.longTermWithLossesLoadCases = value;
        }
      }
    }

    /// <summary>
    /// Total load cases on CSC model
    /// </summary>
    public IGeneratedLoadCases TotalLoadCases
    {
      get { return this.totalLoadCases; }
      set
      {
        // Same rule as the long-term setter: reference comparison only, and null passes through.
        if (this.totalLoadCases != value)
        {
          this.totalLoadCases = value;
        }
      }
    }
  }
}
