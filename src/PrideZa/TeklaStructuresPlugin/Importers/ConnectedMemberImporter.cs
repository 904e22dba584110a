/*
 * Builds a connected-member object from a list of persistence tokens, which may arrive as a raw
 * JSON array. Each token's ClrTypeName is looked up as a type in the assembly that declares
 * IIdeaObject, and the type that is found decides which property the token's Value fills. Enum
 * properties are parsed from Value's text, and the 1D member is resolved through the shared import
 * context. Tokens whose name matches no type are read as the two beam-reference flags. The result
 * is returned as a ConnectedMemberTS, or null is returned after an error is logged.
 */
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
  internal class ConnectedMemberImporter : IImporter
  {
    /// <summary>
    /// Supplied by the caller; within this class it is used only to resolve the Member1D reference.
    /// </summary>
    private readonly IImportContext context;

    public ConnectedMemberImporter(IImportContext context)
    {
      this.context = context;
    }

    /// <summary>
    /// The ideaLogger.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger = (IIdeaLogger) LogManager.GetLogger("ConnectedMemberImporter", new LoggerCreationOptions());

    /// <summary>
    /// Resolves a token to a model object: it returns null when no type matches ClrTypeName, and
    /// otherwise passes the type and the raw Value to the context.
    /// </summary>
    private IIdeaObject GetIdeaObject(PersistenceToken persistenceToken)
    {
      Type type = this.GetType(persistenceToken);
      return type == null ? null : this.context.GetIdeaObject(type, persistenceToken.Value);
    }

    private Type GetType(PersistenceToken persistenceToken)
    {
      // An empty type name or a null value means the token cannot name a type, so callers treat it
      // as untyped.
      if (string.IsNullOrEmpty(persistenceToken.ClrTypeName) || persistenceToken.Value == null)
        return null;
      // The lookup searches only the assembly that declares IIdeaObject. Passing false makes an
      // unknown name return null instead of throwing, so marker names such as p_BeamRefStart come
      // back null.
      Type type = typeof (IIdeaObject).Assembly.GetType(persistenceToken.ClrTypeName, false);
      return null == type ? null : type;
    }

    /// <summary>
    /// The GetIdeaObject.
    /// </summary>
    /// <param name="no">The no<see cref="object"/>.</param>
    /// <returns>The <see cref="IIdeaObject"/>The ideaObject.</returns>
    public IIdeaObject GetIdeaObject(object no)
    {
      // JSON input is first deserialized into PersistenceToken objects so that the sequence check
      // below accepts it.
      if (no is JArray jarray)
        no = jarray.ToObject<List<PersistenceToken>>();
      if (no is IEnumerable<IIdeaPersistenceToken> ideaPersistenceTokens)
      {
        ConnectedMemberTS connectedMember = new ConnectedMemberTS();
        foreach (IIdeaPersistenceToken token in ideaPersistenceTokens)
        {
          // Tokens of any other IIdeaPersistenceToken implementation are skipped without notice.
          PersistenceToken persistenceToken = token as PersistenceToken;
          if (persistenceToken != null)
          {
            try
            {
              Type type = this.GetType(persistenceToken);
              // For enum-typed tokens, Value's string form must match a member name or number, or
              // Enum.Parse throws.
              if (type == typeof (IdeaGeometricalType))
                connectedMember.GeometricalType = (IdeaGeometricalType) System.Enum.Parse(typeof (IdeaGeometricalType), persistenceToken.Value.ToString());
              else if (type == typeof (IIdeaMember1D))
                connectedMember.Member1D = this.GetIdeaObject(persistenceToken) as IIdeaMember1D;
              else if (type == typeof (IdeaConnectedMemberType))
                connectedMember.Type = (IdeaConnectedMemberType) System.Enum.Parse(typeof (IdeaConnectedMemberType), persistenceToken.Value.ToString());
              else if (type == typeof (IdeaForcesIn))
                connectedMember.IdeaForcesOut = (IdeaForcesIn) System.Enum.Parse(typeof (IdeaForcesIn), persistenceToken.Value.ToString());
              else if (type == typeof (IdeaBeamSegmentModelType))
                connectedMember.BeamSegmentModelType = (IdeaBeamSegmentModelType) System.Enum.Parse(typeof (IdeaBeamSegmentModelType), persistenceToken.Value.ToString());
              else if (type == typeof (bool) || type == null)
              {
                // Flag tokens carry a marker name instead of a type name, so GetType gave null and
                // the name selects which flag to set.
                if (persistenceToken.ClrTypeName == "p_BeamRefStart")
                  connectedMember.BeamRefStart = (bool) persistenceToken.Value;
                else if (persistenceToken.ClrTypeName == "p_BeamRefEnd")
                  connectedMember.BeamRefEnd = (bool) persistenceToken.Value;
              }
            }
            catch
            {
              // Any failure is retried as a flag assignment. For every other token the exception
              // is rethrown, which aborts the whole import.
              if (persistenceToken.ClrTypeName == "p_BeamRefStart")
                connectedMember.BeamRefStart = (bool) persistenceToken.Value;
              else if (persistenceToken.ClrTypeName == "p_BeamRefEnd")
                connectedMember.BeamRefEnd = (bool) persistenceToken.Value;
              else
                throw;
            }
          }
        }
        return connectedMember;
      }
      // Input that is neither a JArray nor a token sequence is logged and yields null instead of
      // throwing.
      ConnectedMemberImporter.ideaLogger.Error($"Cannot import {no} - unexpected event", (Exception) null);
      return null;
    }
  }
}
