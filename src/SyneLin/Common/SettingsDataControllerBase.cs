/*
 * Holds one settings value, ActDir, marked for data-contract serialization such as JSON.
 */
using SyneLin.Common.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace SyneLin.Common
{
  [DataContract]
  internal class SettingsDataControllerBase
  {

    public SettingsDataControllerBase()
    {
    }

    [DataMember]
    public string ActDir { get; set; }
  }
}
