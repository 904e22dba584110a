/*
 * Assembles a connection point from a list of persistence tokens, which may arrive as a raw JSON
 * array. Each token's ClrTypeName is resolved to a type in the assembly that declares IIdeaObject.
 * That type is matched against one interface: node, connected member, plate, weld, bolt grid,
 * folded plate or cut. The matched object is then fetched from the shared import context and
 * stored on the point. Tokens with no matching type are ignored. The finished ConnectionPoint is
 * returned, or null is returned after an error is logged.
 */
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
  internal class ConnectionPointImporter : IImporter
  {
    /// <summary>
    /// Supplied by the caller and shared with the other importers that are built on the same
    /// context; it performs every object lookup made here.
    /// </summary>
    private readonly IImportContext context;

    public ConnectionPointImporter(IImportContext context)
    {
      this.context = context;
    }

    /// <summary>
    /// The ideaLogger.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger = (IIdeaLogger) LogManager.GetLogger("ConnectionPointImporter", new LoggerCreationOptions());

    /// <summary>
    /// Returns null when the token names no known type; otherwise the context resolves the raw
    /// Value as that type.
    /// </summary>
    private IIdeaObject GetIdeaObject(PersistenceToken persistenceToken)
    {
      Type type = this.GetType(persistenceToken);
      return type == null ? null : this.context.GetIdeaObject(type, persistenceToken.Value);
    }

    private Type GetType(PersistenceToken persistenceToken)
    {
      // An empty type name or a null value leaves nothing to resolve, so the token counts as
      // untyped.
      if (string.IsNullOrEmpty(persistenceToken.ClrTypeName) || persistenceToken.Value == null)
        return null;
      // Passing false makes an unknown name return null instead of throwing.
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
      // JSON input is deserialized into PersistenceToken objects first, so that the sequence test
      // below can accept it.
      if (no is JArray jarray)
        no = jarray.ToObject<List<PersistenceToken>>();
      if (no is IEnumerable<IIdeaPersistenceToken> ideaPersistenceTokens)
      {
        ConnectionPoint ideaObject = new ConnectionPoint();
        foreach (IIdeaPersistenceToken token in ideaPersistenceTokens)
        {
          PersistenceToken persistenceToken = token as PersistenceToken;
          // Tokens that are not PersistenceToken instances are skipped without notice.
          if (persistenceToken != null)
          {
            // Dispatch uses exact type equality, so a token that names a concrete class instead of
            // one of these interfaces falls through and adds nothing. There is no catch here, so
            // an exception during resolution propagates to the caller.
            Type type = this.GetType(persistenceToken);
            // Each node token overwrites Node, so when there are several node tokens the last one
            // wins.
            if (type == typeof (IIdeaNode))
              ideaObject.Node = this.GetIdeaObject(persistenceToken) as IIdeaNode;
            else if (type == typeof (IIdeaConnectedMember))
              ConnectionPoint.AddIfNotExists<IIdeaConnectedMember>(ideaObject.ConnectedMembers as IList<IIdeaConnectedMember>, this.GetIdeaObject(persistenceToken) as IIdeaConnectedMember);
            else if (type == typeof (IIdeaPlate))
            {
              // This branch and the ones after it store only non-null results. A token that the
              // context cannot resolve, or that resolves to an object not implementing the
              // expected interface, adds nothing.
              IIdeaPlate plate = this.GetIdeaObject(persistenceToken) as IIdeaPlate;
              if (plate != null)
                ConnectionPoint.AddIfNotExists<IIdeaPlate>(ideaObject.Plates as IList<IIdeaPlate>, plate);
            }
            else if (type == typeof (IIdeaWeld))
            {
              IIdeaWeld weld = this.GetIdeaObject(persistenceToken) as IIdeaWeld;
              if (weld != null)
                ConnectionPoint.AddIfNotExists<IIdeaWeld>(ideaObject.Welds as IList<IIdeaWeld>, weld);
            }
            else if (type == typeof (IIdeaBoltGrid))
            {
              IIdeaBoltGrid boltGrid = this.GetIdeaObject(persistenceToken) as IIdeaBoltGrid;
              if (boltGrid != null)
                ConnectionPoint.AddIfNotExists<IIdeaBoltGrid>(ideaObject.BoltGrids as IList<IIdeaBoltGrid>, boltGrid);
            }
            else if (type == typeof (IIdeaFoldedPlate))
            {
              IIdeaFoldedPlate foldedPlate = this.GetIdeaObject(persistenceToken) as IIdeaFoldedPlate;
              if (foldedPlate != null)
                ConnectionPoint.AddIfNotExists<IIdeaFoldedPlate>(ideaObject.FoldedPlates as IList<IIdeaFoldedPlate>, foldedPlate);
            }
            else if (type == typeof (IIdeaCut))
            {
              IIdeaCut cut = this.GetIdeaObject(persistenceToken) as IIdeaCut;
              if (cut != null)
                ConnectionPoint.AddIfNotExists<IIdeaCut>(ideaObject.Cuts as IList<IIdeaCut>, cut);
            }
          }
        }
        // Collections stay empty when no matching tokens were present. The point is still
        // returned.
        return ideaObject;
      }
      // Input that is neither a JArray nor a token sequence is logged and yields null instead of
      // throwing.
      ConnectionPointImporter.ideaLogger.Error($"Cannot import {no} - unexpected event", (Exception) null);
      return null;
    }
  }
}
