/*
 * Adds to the scene the rebars of each member whose rebar group or stirrup group, matched by rebar
 * Id, is active. ExecuteTask flushes the shared cache into InteractiveAreaConnections, then takes
 * the first representation of every member in the substructure as its connected beam and checks
 * each of its rebars through FindReinMember. Matched, active rebars go into both the scene and the
 * cache; a model that is not an ISteelStructureModel adds nothing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Markup;

using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

using PrideZa.Diagnostics;
using PrideZa.SMember.GUI.UI;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;

using SyneLin.Connections.Model;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Model;
using SyneLin.Presentation.Scene3D;
using SyneLin.WsLibCssService;

namespace PrideZa.SMember
{
	/// <summary>
	/// Builder from source stream to target data model
	/// </summary>
	internal class StreamSettings :
		ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
	{
		#region Private Fields

		/// <summary>
		/// The logger
		/// </summary>
		private static readonly IIdeaLogger Logger = LogManager
.GetLogger(typeof(StreamSettings));
		#endregion Private Fields

		#region Public Methods

		/// <summary>
		/// Adds the rebars of active reinforcement groups of the members to the scene.
		/// </summary>
		/// <param name="source"></param>
		/// <param name="setup"></param>
		/// <param name="target">Scene container</param>
		/// <param name="cache">Object cache for stream structure</param>
		public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
		{
			Logger.Trace("");

			// Leftover cache items are linked to the target and cleared before this run adds its
			// own rebars to the list.
			if (cache.Any())
			{
				InteractiveAreaConnections.Add(target, cache);
				cache.Clear();
			}
            
            ISteelStructureModel storage_model = source.Model as ISteelStructureModel;

            if (storage_model != null)
            {
                foreach (var smember in storage_model.Geometry.MembersInSubstructure)
                {
                    // Only the first representation is used, so rebars held by any other
                    // representation are not drawn.
                    IConnectedBeam connectedBeam = smember.MemberRepresentations.FirstOrDefault();
                
                    if(connectedBeam == null)
                    {
                        // Skips only this member; later members in the substructure still add
                        // their rebars.
                        continue;
                    }


                    foreach (var rebar in connectedBeam.Rebars)
                    {
                        var member = FindReinMember(smember.MemberDef, rebar.Value);

                        if(member != null)
                        {
                            // Rebars with no matching group, or whose group is inactive, are left
                            // out of the scene.
                            if (member.IsActive)
                            {
                                target.ModelItems.Add(rebar.Value as IModelItem);
                                cache.Add(rebar.Value as IModelItem);
                            }
                           
                        }
                    }
                }
            }
        }

		/// <summary>
		/// Returns the entry of the member's rebar groups or stirrup groups whose key equals the
		/// rebar's Id, choosing the collection by the rebar's runtime type; a null member, a rebar
		/// of neither type, or an Id with no match gives null.
		/// </summary>
		private IRebarBaseGroup FindReinMember(IReinforcedDesignMember member, IRebar rebar)
		{
			Logger.Trace("");

			if (member != null)
			{
				if (rebar is RebarGroup)
				{
					// With no matching key, FirstOrDefault yields a default pair whose Value is
					// null, which the check below treats as not found.
					var group = member.RebarGroups.FirstOrDefault(item => item.Key == rebar.Id);
					if (group.Value != null)
					{
						Logger.Debug(string.Format("", group.Value.GroupName, member.Member.Name, group.Value.IsActive ? "" : ""));
						return group.Value;
					}
				}

				// A RebarGroup with no match also reaches this check, but it succeeds only if the
				// rebar is a RebarStirrup as well.
				if (rebar is RebarStirrup)
				{
					var stirrup = member.StirrupGroups.FirstOrDefault(item => item.Key == rebar.Id);
					if (stirrup.Value != null)
					{
						Logger.Debug(string.Format("", stirrup.Value.GroupName, member.Member.Name, stirrup.Value.IsActive ? "" : ""));
						return stirrup.Value;
					}
				}
			}

			Logger.Debug("");
            return null;
		}
		#endregion Public Methods
	}
}
