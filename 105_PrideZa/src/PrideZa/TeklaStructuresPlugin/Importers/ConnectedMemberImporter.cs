using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrideZa.BimApi;
using PrideZa.Diagnostics;
using PrideZa.TeklaStructuresPlugin.BimApi;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
  /// <summary>
  /// Rebuilds a ConnectedMemberTS from a list of persistence tokens, each token setting one
  /// property by its CLR type name.
  /// </summary>
  internal class ConnectedMemberImporter : IImporter
  {
    private readonly IImportContext context;

    public ConnectedMemberImporter(IImportContext context)
    {
      this.context = context;
    }

    /// <summary>
    /// The ideaLogger.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger = (IIdeaLogger) LogManager.GetLogger("ConnectedMemberImporter", new LoggerCreationOptions());

    private IIdeaObject GetIdeaObject(PersistenceToken persistenceToken)
    {
      Type type = this.GetType(persistenceToken);
      // A token whose type cannot be resolved yields null instead of a context lookup.
      return type == (Type) null ? (IIdeaObject) null : this.context.GetIdeaObject(type, persistenceToken.Value);
    }

    private Type GetType(PersistenceToken persistenceToken)
    {
      // An empty type name or a null value is treated as unresolvable, so such tokens fall through
      // to the flag checks below.
      if (string.IsNullOrEmpty(persistenceToken.ClrTypeName) || persistenceToken.Value == null)
        return (Type) null;
      // Only types from the assembly that defines IIdeaObject are found; the false argument
      // returns null rather than throwing for unknown names.
      Type type = typeof (IIdeaObject).Assembly.GetType(persistenceToken.ClrTypeName, false);
      return (Type) null == type ? (Type) null : type;
    }

    /// <summary>
    /// The GetIdeaObject.
    /// </summary>
    /// <param name="no">The no<see cref="object"/>.</param>
    /// <returns>The <see cref="IIdeaObject"/>The ideaObject.</returns>
    public IIdeaObject GetIdeaObject(object no)
    {
      // A JArray from JSON is converted to a token list first, so both live token lists and
      // deserialized JSON reach the same loop.
      if (no is JArray jarray)
        no = (object) ((JToken) jarray).ToObject<List<PersistenceToken>>();
      if (no is IEnumerable<IIdeaPersistenceToken> ideaPersistenceTokens)
      {
        ConnectedMemberTS ideaObject1 = new ConnectedMemberTS();
        foreach (IIdeaPersistenceToken token in ideaPersistenceTokens)
        {
          PersistenceToken objectOb = token as PersistenceToken;
          if (objectOb != null)
          {
            try
            {
              Type type = this.GetType(objectOb);
              // Enum values are parsed from the value's string form, so an unknown name throws and
              // lands in the catch below.
              if (type == typeof (IdeaGeometricalType))
                ideaObject1.GeometricalType = (IdeaGeometricalType) System.Enum.Parse(typeof (IdeaGeometricalType), objectOb.Value.ToString());
              else if (type == typeof (IIdeaMember1D))
                ideaObject1.Member1D = this.GetIdeaObject(objectOb) as IIdeaMember1D;
              else if (type == typeof (IdeaConnectedMemberType))
                ideaObject1.Type = (IdeaConnectedMemberType) System.Enum.Parse(typeof (IdeaConnectedMemberType), objectOb.Value.ToString());
              else if (type == typeof (IdeaForcesIn))
                ideaObject1.IdeaForcesOut = (IdeaForcesIn) System.Enum.Parse(typeof (IdeaForcesIn), objectOb.Value.ToString());
              else if (type == typeof (IdeaBeamSegmentModelType))
                ideaObject1.BeamSegmentModelType = (IdeaBeamSegmentModelType) System.Enum.Parse(typeof (IdeaBeamSegmentModelType), objectOb.Value.ToString());
              else if (type == typeof (bool) || type == (Type) null)
              {
                // Reached when the type name is not a CLR type, as with "p_BeamRefStart", which
                // resolves to null.
                if (objectOb.ClrTypeName == "p_BeamRefStart")
                  ideaObject1.BeamRefStart = (bool) objectOb.Value;
                else if (objectOb.ClrTypeName == "p_BeamRefEnd")
                  ideaObject1.BeamRefEnd = (bool) objectOb.Value;
              }
            }
            catch
            {
              // Retries the two reference flags if resolution threw; any other failing token
              // rethrows and aborts the whole import.
              if (objectOb.ClrTypeName == "p_BeamRefStart")
                ideaObject1.BeamRefStart = (bool) objectOb.Value;
              else if (objectOb.ClrTypeName == "p_BeamRefEnd")
                ideaObject1.BeamRefEnd = (bool) objectOb.Value;
              else
                throw;
            }
          }
        }
        // Properties with no matching token keep their defaults; a later duplicate token
        // overwrites an earlier one.
        return (IIdeaObject) ideaObject1;
      }
      // Input that is neither a JArray nor a token sequence is logged and gives null.
      ConnectedMemberImporter.ideaLogger.Error($"Cannot import {no} - unexpected event", (Exception) null);
      return (IIdeaObject) null;
    }
  }
}
