using PrideZa.BimApi;
using PrideZa.Diagnostics;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrideZa.TeklaStructuresPlugin.BimApi;

namespace PrideZa.TeklaStructuresPlugin.Importers
{
  /// <summary>
  /// Rebuilds a ConnectionPoint from persistence tokens, routing each to the node or to one of its
  /// item lists by its resolved type.
  /// </summary>
  internal class ConnectionPointImporter : IImporter
  {
    private readonly IImportContext context;

    public ConnectionPointImporter(IImportContext context)
    {
      this.context = context;
    }

    /// <summary>
    /// The ideaLogger.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger = (IIdeaLogger) LogManager.GetLogger("ConnectionPointImporter", new LoggerCreationOptions());

    private IIdeaObject GetIdeaObject(PersistenceToken persistenceToken)
    {
      Type type = this.GetType(persistenceToken);
      return type == (Type) null ? (IIdeaObject) null : this.context.GetIdeaObject(type, persistenceToken.Value);
    }

    private Type GetType(PersistenceToken persistenceToken)
    {
      if (string.IsNullOrEmpty(persistenceToken.ClrTypeName) || persistenceToken.Value == null)
        return (Type) null;
      // Lookup is limited to the IIdeaObject assembly; unknown names return null and the token is
      // skipped.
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
      // JSON arrays become a token list so deserialized and live input share one path.
      if (no is JArray jarray)
        no = (object) ((JToken) jarray).ToObject<List<PersistenceToken>>();
      if (no is IEnumerable<IIdeaPersistenceToken> ideaPersistenceTokens)
      {
        ConnectionPoint ideaObject = new ConnectionPoint();
        foreach (IIdeaPersistenceToken token in ideaPersistenceTokens)
        {
          PersistenceToken obj = token as PersistenceToken;
          // Tokens of other IIdeaPersistenceToken implementations are skipped silently.
          if (obj != null)
          {
            // Unlike the member importer there is no try block, so an exception from resolution or
            // the context propagates to the caller.
            Type type = this.GetType(obj);
            if (type == typeof (IIdeaNode))
              ideaObject.Node = this.GetIdeaObject(obj) as IIdeaNode;
            else if (type == typeof (IIdeaConnectedMember))
              ConnectionPoint.AddIfNotExists<IIdeaConnectedMember>(ideaObject.ConnectedMembers as IList<IIdeaConnectedMember>, this.GetIdeaObject(obj) as IIdeaConnectedMember);
            else if (type == typeof (IIdeaPlate))
            {
              IIdeaPlate ideaObject2 = this.GetIdeaObject(obj) as IIdeaPlate;
              if (ideaObject2 != null)
                ConnectionPoint.AddIfNotExists<IIdeaPlate>(ideaObject.Plates as IList<IIdeaPlate>, ideaObject2);
            }
            else if (type == typeof (IIdeaWeld))
            {
              IIdeaWeld ideaObject3 = this.GetIdeaObject(obj) as IIdeaWeld;
              if (ideaObject3 != null)
                ConnectionPoint.AddIfNotExists<IIdeaWeld>(ideaObject.Welds as IList<IIdeaWeld>, ideaObject3);
            }
            else if (type == typeof (IIdeaBoltGrid))
            {
              IIdeaBoltGrid ideaObject4 = this.GetIdeaObject(obj) as IIdeaBoltGrid;
              if (ideaObject4 != null)
                ConnectionPoint.AddIfNotExists<IIdeaBoltGrid>(ideaObject.BoltGrids as IList<IIdeaBoltGrid>, ideaObject4);
            }
            else if (type == typeof (IIdeaFoldedPlate))
            {
              IIdeaFoldedPlate ideaObject5 = this.GetIdeaObject(obj) as IIdeaFoldedPlate;
              if (ideaObject5 != null)
                ConnectionPoint.AddIfNotExists<IIdeaFoldedPlate>(ideaObject.FoldedPlates as IList<IIdeaFoldedPlate>, ideaObject5);
            }
            else if (type == typeof (IIdeaCut))
            {
              IIdeaCut ideaObject6 = this.GetIdeaObject(obj) as IIdeaCut;
              if (ideaObject6 != null)
                ConnectionPoint.AddIfNotExists<IIdeaCut>(ideaObject.Cuts as IList<IIdeaCut>, ideaObject6);
            }
          }
        }
        // Tokens with unmatched types are ignored, and AddIfNotExists keeps duplicates out of each
        // list.
        return (IIdeaObject) ideaObject;
      }
      ConnectionPointImporter.ideaLogger.Error($"Cannot import {no} - unexpected event", (Exception) null);
      return (IIdeaObject) null;
    }
  }
}
