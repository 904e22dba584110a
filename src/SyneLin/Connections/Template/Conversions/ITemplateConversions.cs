/*
 * Pairs a replaceable collection of template conversions with a country code string.
 */
using System.Collections.Generic;

namespace SyneLin.Connections.Template.Conversions
{
  public interface ITemplateConversions
  {
    ICollection<ITemplateConversion> Conversions { get; set; }

    string CountryCode { get; set; }
  }
}
