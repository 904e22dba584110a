/*
 * Applies the values of named connection parameters to a connection's data contract and queues the
 * changes as workspace data records, as a WPF command. ApplyParameters walks every
 * parameter-to-model link and decodes its target: a cross section, material, bolt assembly, beam
 * or operation. It evaluates expression values with NCalc through GetExpressionInstance, then
 * writes the result into the target's LibItemData through SetParamValue, SetValueInToProperty and
 * the cross-section, material and fastener setters. All setters share the ApplyParametersCmdParam
 * instance, updating its Data and filling its New/Modified dictionaries, which ApplyParameters
 * then turns into insert or update records. Expressions that read the regenerated model are
 * deferred to a second pass, and most per-link failures come back as (status, message) pairs
 * collected as OperationWarning entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Ci.Drawing;
using CI.Loading;
using CI.ResultsStorage;
using GALVENO.Services.NonConformity;
using GALVENO.StructModel.Detailing;
using GALVENO.StructModel.Detailing.Welding.Support;
using GALVENO.StructModel.Sync;
using GALVENO.UI.Common;
using ConModeler.ConnectionPlugIn;
using SyneLin.Common;
using SyneLin.Common.Parameters;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.Connections.NonConformity;
using SyneLin.Connections.ViewLoadAdapters;
using SyneLin.ConnectionPresenter.Weld.Data;
using SyneLin.ConResultsServices.NonConformity;
using SyneLin.IdeaProject.BridgeFace.Calculation;
using SyneLin.MprlModel;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Parameters;
using SyneLin.WsLib;
using SyneLin.WsLib.PlugIn;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.Gcss.Service;
using PrideZa.Diagnostics;
using ConModeler.ConnectionPlugIn.Export;
using CI.Common;
using NCalc;
using Newtonsoft.Json;
using SyneLin.OpenModel.Connection;
using BeamData = ConModeler.ConnectionPlugIn.BeamData;
using PrideZa.Translation;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	/// <summary>
	/// Exposes ApplyParameters to WPF bindings; CanExecute returns true for any argument, so the
	/// command never disables itself.
	/// </summary>
	public class ApplyParametersCommand : System.Windows.Input.ICommand
	{
		/// <summary>
		/// Builder handed to every ConItemModel that ApplyParameters constructs for regenerating
		/// the connection.
		/// </summary>
		private readonly IConnectionBuilder ConnectionBuilder;

		public ApplyParametersCommand(IConnectionBuilder connectionBuilder)
		{
			ConnectionBuilder = connectionBuilder;
		}

		/// <summary>
		/// Shared static logger; records skipped links and failed evaluations of deferred
		/// expressions.
		/// </summary>
		private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("conmodeler.connectionplugin.service.tools.ApplyParametersCmdParam");

		/// <summary>
		/// Splits beam object ids such as "Beam~3" into ["Beam", "3"]; the second element is parsed
		/// as the beam id.
		/// </summary>
		private static readonly char[] beamObjIdSeparators = new[] { '~' };

		public bool CanExecute(object parameter)
		{
			return true;
		}

		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// The argument is cast with as, so an argument of another type reaches ApplyParameters as
		/// null and fails on its first member access. CanExecuteChanged is raised after every run
		/// with null sender and args, prompting bound controls to requery.
		/// </summary>
		public void Execute(object arg)
		{
			ApplyParametersCmdParam ApplyParamsParam = arg as ApplyParametersCmdParam;

			ApplyParameters(ApplyParamsParam);

			if (CanExecuteChanged != null)
				CanExecuteChanged(null, null);
		}

		/// <summary>
		/// Applies given parameters to the existing model
		/// </summary>
		internal bool ApplyParameters(ApplyParametersCmdParam parameter)
		{
			// The link dictionary maps link ids to links; each link names a parameter id in
			// connectionData.Parameters and an encoded model property id.
			ConnectionDataContract connectionData = parameter.Data;
			CodeType designCode = connectionData.HeaderData.DesignCode;
			Dictionary<int, ParameterModelLink> parametersLink = connectionData.ParamModelLinks;

			// Without links there is nothing to apply; the method reports success and adds no
			// records.
			if (parametersLink == null)
				return true;

			var operationCommandData = new Dictionary<int, OpCommandData>();

			// The model is fully regenerated before the loop so that expression functions
			// evaluated against conItemModel see a built connection.
			var scriptContext = new ConnEditorScriptContext(parameter.ConnItemPersitence, parameter.PreDesignService);

			ConItemModel conItemModel = new ConItemModel(parameter.ConnItemPersitence, ConnectionBuilder, scriptContext);
				conItemModel.FullRegenerateConnection();

			bool operationPropsRegenarationNeeded = false;

			foreach (var link in parametersLink.Values)
			{
				//skip Expression for now, it will be processed next
				ModelPropDescriptor desc = ModelPropDescriptor.CreateFromPropId(link.PropertyId);

				// Indexing throws KeyNotFoundException when a link refers to a parameter id
				// missing from the dictionary, which aborts the whole call.
				var param = connectionData.Parameters[link.ParameterId];
				// Expressions calling GetBoltDiameter, GetBeamPlateThickness or GetValue are found
				// by a plain substring search and skipped here; the flag triggers the second pass
				// after the records are built.
				if (param.ParameterType == "Expression")
				{
					if (param.Value.ToString().Contains("GetBoltDiameter") || param.Value.ToString().Contains("GetBeamPlateThickness") || param.Value.ToString().Contains("GetValue"))
					{
						operationPropsRegenarationNeeded = true;
						continue;
					}
				}
				
				// Starts as a failure with an empty message; each branch below replaces it.
				var resultStatus = (status: false, message: string.Empty);

				// Int32.MinValue marks a warning tied to no beam or operation; the beam and
				// operation branches overwrite it.
				OperationWarning nonConformity = new OperationWarning();
				nonConformity.OperationId = Int32.MinValue;

				// Cross-section branch: Css parameters carry a JSON section and replace it through
				// SetCssParamValue, while Expression parameters on an "_Css" object set one
				// property of the section through SetCssParametricParamValue.
				if (param.ParameterType == "Css" ||
					(param.ParameterType == "Expression" && desc.ObjectId.Contains("_Css")))
				{
					// E.g. "333_Css" gives 333; see GetProjectItemId.
					int cssId = GetProjectItemId(desc.ObjectId);

					if (param.ParameterType == "Expression")
					{
						resultStatus = SetCssParametricParamValue(parameter, param, cssId, desc.PropertyId, conItemModel);
					}
					else
					{
						resultStatus = SetCssParamValue(parameter, param, cssId);
					}
				}
				/*material*/
				else if (param.ParameterType == "Css" ||
					(param.ParameterType == "Expression" && desc.ObjectId.Contains("_Material")))
				{
					int materialid = GetProjectItemId(desc.ObjectId);

					(bool Status, string Message, MaterialData materialData) matparameter = SetMaterialParamValue(parameter, param.ValueToString(), materialid, conItemModel);
					if (!matparameter.Status)                                                      
					{
						resultStatus = (false, matparameter.Message);                              
					}                                                                                                            
					else                                                                                                         
					{                                                                                                            
						resultStatus = (true, string.Empty);                                       
					}                                                                            
				}
				else if (param.ParameterType == "Material")
				{
					continue; //global material modification is not suported
				}
				else if (param.ParameterType == "Bolt" ||
					(param.ParameterType == "Expression" && desc.ObjectId.Contains("_Bolt")))
				{
					int boltId = GetProjectItemId(desc.ObjectId);
					
					resultStatus = SetBoltAssemblyParametricParamValue(parameter, param, boltId, desc.PropertyId, conItemModel);
				}
				else if (desc.ObjectId.StartsWith("Beam"))
				{
					// values[1] must exist; an object id starting with "Beam" but lacking '~'
					// throws IndexOutOfRangeException here.
					string[] values = desc.ObjectId.Split(beamObjIdSeparators);
					if (int.TryParse(values[1], NumberStyles.Any, CultureInfo.InvariantCulture, out int beamId))
					{
						// Beam warnings carry the negated beam id, e.g. "Beam~3" gives -3.
						nonConformity.OperationId = -beamId;

						BeamData beam = connectionData.Beams[beamId];
						var libItemData = beam.Data;

						// A segment command is created only to obtain its property definition
						// list, which SetValueInToProperty needs to resolve enum values by name.
						SegmentLibCmd definitionlibCmd = new SegmentLibCmd(null);
						LibItemDefine segmentDefine = LibItemDefine.Empty;
						definitionlibCmd.CreateMyDefine(segmentDefine);

						bool isActive = false;
						// IsActive is stored inverted in Deactive, so "true" sets Deactive to
						// false.
						if (desc.PropertyId == "IsActive")
						{
							if (bool.TryParse(param.ValueToString(), out isActive))
							{
								beam.Deactive = !isActive;
								parameter.ModifiedBeams[beamId] = beam;
								resultStatus = (true, string.Empty);
							}
							else
							{
								resultStatus = (false, param.ValueToString() + " " + Resources.ParamNotBool);
							}
						}
						else if (Int32.TryParse(desc.PropertyId, NumberStyles.Any, CultureInfo.InvariantCulture, out int beamPropId))
						{
							resultStatus = SetParamValue(libItemData, param, beamPropId, designCode, connectionData,
								parameter, conItemModel, segmentDefine.Define);
							if (resultStatus.status)
							{
								parameter.ModifiedBeams[beamId] = beam;
							}
						}
						else
						{
							resultStatus = (false, desc.PropertyId + " " + Resources.ParamNotPropertyId);
						}
					}
					else
					{
						resultStatus = (false, values[1] + " " + Resources.ParamNotBeamId);
					}
				}
				else if (int.TryParse(desc.ObjectId, NumberStyles.Any, CultureInfo.InvariantCulture, out int operationId)
					&& connectionData.OpCommands.ContainsKey(operationId))
				{
					nonConformity.OperationId = operationId;
					OpCommandData opCommandData = connectionData.OpCommands[operationId];

					var libItemData = opCommandData.Data;
					// The command type's definition supplies the enum definitions that
					// SetParamValue passes on.
					ILibCmdItem libCmd = parameter.LibCommandFactory.CreateType(opCommandData.CommandId);
					var definitionlibCmd = libCmd.CreateDefine();
					
					if (desc.PropertyId == "IsActive")
					{
						// IsActive may come from an expression; if evaluation throws, the raw text
						// is kept and must itself read as a bool, and bool.TryParse accepts "True"
						// or "false" in any letter case.
						object value = param.Value;
						if (param.ParameterType == "Expression")
						{
							string expr = (string)(param.ValueToString());
							try
							{
								value = GetExpressionInstance(expr, connectionData.Parameters, null, null, null, conItemModel).Evaluate();
							}
							catch
							{
								value = expr;
							}
						}

						bool isActive;
						if (bool.TryParse(value.ToString(), out isActive))
						{
							opCommandData.IsActive = isActive;
							// The command is queued for an update record only after a successful
							// change.
							operationCommandData[operationId] = opCommandData;
							resultStatus = (true, string.Empty);
						}
						else
						{
							resultStatus = (false, param.ValueToString() + " " + Resources.ParamNotBool);
						}
					}
					else
					{
						// Bolt and Anchor values are JSON fastener layouts written straight into
						// the operation's LibItemData; SetParamValue would only answer "Special
						// parameter" for them.
						if (param.ParameterType == "Bolt" || param.ParameterType == "Anchor")
						{
							if (Int32.TryParse(desc.PropertyId, NumberStyles.Any, CultureInfo.InvariantCulture, out int opPropId))
							{
								resultStatus = SetFastenerParamValue(connectionData, parameter.NewBoltAssemblies, libItemData, param, opPropId);
							}
							else
							{
								resultStatus = (false, desc.PropertyId + " " + Resources.ParamNotPropertyId);
							}
						}
						else
						{
							// desc.PropertyId is passed as a string, so a suffix such as ";Size"
							// reaches SetValueInToProperty, which uses it for weld sub-fields.
							resultStatus = SetParamValue(libItemData, param, desc.PropertyId, designCode, connectionData, 
								parameter, conItemModel, definitionlibCmd.Define);
						}

						if (resultStatus.status)
						{
							operationCommandData[operationId] = opCommandData;
						}
					}
				}
				else
				{
					// When ObjectId is not an integer, TryParse leaves operationId at 0, so the
					// log shows 0. The link is then skipped without adding its warning to
					// ParamsApplylNonconformity.
					ideaLogger.LogInformation(string.Format("skip parameter '{0}' operation Id {1} not found", desc.PropIdentifier, operationId));
					resultStatus = (false, desc.ObjectId + " " + Resources.ParamNotOperarionId);

					nonConformity.NonConformityDescription = resultStatus.message;
					nonConformity.OperationId = operationId;
					continue;
				}

				// Every processed link gets a description, but its warning is collected only on
				// failure; a success carrying the same-value message is not reported.
				nonConformity.NonConformityDescription = $"{Resources.ParamModelLinkId} {link.Id} {Resources.ParamApplyFailed}";
				nonConformity.Details = resultStatus.message;
				if (!resultStatus.status)
				{
					parameter.ParamsApplylNonconformity.Add(nonConformity);
				}
			}

			// Records are appended in a fixed order: new bolt assemblies as inserts, then modified
			// bolt assemblies, operations, beams and cross sections as updates, new materials as
			// inserts, modified materials as updates.
			foreach (var boltAssembly in parameter.NewBoltAssemblies)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Insert,
					Id = boltAssembly.Key,
					Value = boltAssembly.Value,
					Type = TypeIdent.cnBoltAssembly.ToString()
				});
			}

			foreach (var boltAssembly in parameter.ModifiedBoltAssemblies)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Update,
					Id = boltAssembly.Key,
					Value = boltAssembly.Value,
					Type = TypeIdent.cnBoltAssembly.ToString()
				});
			}

			foreach (var opCmd in operationCommandData)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Update,
					Id = opCmd.Key,
					Value = opCmd.Value,
					Type = TypeIdent.cnOpCommand.ToString()
				});
			}

			foreach (var beam in parameter.ModifiedBeams)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Update,
					Id = beam.Key,
					Value = beam.Value,
					Type = TypeIdent.cnBeam.ToString()
				});
			}

			foreach (var css in parameter.ModifiedCss)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Update,
					Id = css.Key,
					Value = css.Value,
					Type = TypeIdent.cnCss.ToString()
				});
			}

			foreach (var mat in parameter.NewMaterials)
			{
				// New materials are also added to Data.Materials; Dictionary.Add throws
				// ArgumentException if the id is already present.
				parameter.Data.Materials.Add(mat.Key, mat.Value);
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Insert,
					Id = mat.Key,
					Value = mat.Value,
					Type = TypeIdent.Material.ToString()
				});
			}

			foreach (var mat in parameter.ModifiedMaterials)
			{
				parameter.DataRecords.Add(new WsDataRecord()
				{
					Action = WsDataRecordAction.Update,
					Id = mat.Key,
					Value = mat.Value,
					Type = TypeIdent.Material.ToString()
				});
			}

			// Second pass: a fresh script context and model are built, and only the deferred
			// expressions are applied.
			if (operationPropsRegenarationNeeded)
			{
				// Reset so that the operation records appended above are not repeated at the end
				// of this pass.
				operationCommandData = new Dictionary<int, OpCommandData>();

				scriptContext = new ConnEditorScriptContext(parameter.ConnItemPersitence, parameter.PreDesignService);

				conItemModel = new ConItemModel(parameter.ConnItemPersitence, ConnectionBuilder, scriptContext);
				conItemModel.FullRegenerateConnection();

				foreach (var link in parametersLink.Values)
				{
					ModelPropDescriptor desc = ModelPropDescriptor.CreateFromPropId(link.PropertyId);

					var param = connectionData.Parameters[link.ParameterId];

					var resultStatus = (status: false, message: string.Empty);

					OperationWarning nonConformity = new OperationWarning();
					nonConformity.OperationId = Int32.MinValue;

					// Only deferred expressions pass the same substring test as in the first pass;
					// every other link was handled there.
					if (param.ParameterType == "Expression")
					{
						if (param.Value.ToString().Contains("GetBoltDiameter") || param.Value.ToString().Contains("GetBeamPlateThickness") || param.Value.ToString().Contains("GetValue"))
						{
							// Inside this block the type is always Expression, so the branch is
							// chosen by "_Css" in the object id.
							if (param.ParameterType == "Css" ||
								(param.ParameterType == "Expression" && desc.ObjectId.Contains("_Css")))
							{
								// For cross sections the expression is evaluated with parameter,
								// param and desc supplied, which enables the ProfileBuilder hook
								// in GetExpressionInstance; the result is discarded and the link
								// counts as done.
								try
								{
									Expression expr = GetExpressionInstance(param.Value.ToString(), connectionData.Parameters, parameter, param, desc, conItemModel);
									var expr_result = expr.Evaluate();
									continue;
								}
								catch(Exception ex)
								{									
									// After a failed evaluation, execution falls through to the
									// warning code with the default failed status, so a warning is
									// collected.
									ideaLogger.LogDebug($"Get instance from expesion '{param.Value}' failed", ex);
								}
							}
							else if (int.TryParse(desc.ObjectId, NumberStyles.Any, CultureInfo.InvariantCulture, out int operationId) && connectionData.OpCommands.ContainsKey(operationId))
							{
								OpCommandData opCommandData = connectionData.OpCommands[operationId];

								if (desc.PropertyId == "IsActive")
								{
									// This evaluation has no try around it; an exception from a
									// function such as GetValue leaves ApplyParameters and
									// Execute.
									Expression instance = GetExpressionInstance(param.ValueToString(), connectionData.Parameters, parameter, param, desc, conItemModel);
									bool isActive;
									if (bool.TryParse(instance.Evaluate().ToString(), out isActive))
									{
										opCommandData.IsActive = isActive;
										operationCommandData[operationId] = opCommandData;
										resultStatus = (true, string.Empty);
									}
									else
									{
										// Evaluate runs a second time to build the message.
										resultStatus = (false, instance.Evaluate().ToString() + " " + Resources.ParamNotBool);
									}
								}
								else
								{
									var libItemData = opCommandData.Data;
									int opPropId;
									if (Int32.TryParse(desc.PropertyId, NumberStyles.Any, CultureInfo.InvariantCulture, out opPropId))
									{
										// Here the property id must be purely numeric; an id with
										// a ";" suffix fails TryParse and is reported as not a
										// property id.
										resultStatus = SetParamValue(libItemData, param, opPropId, designCode,
											connectionData, parameter, conItemModel,
											parameter.LibCommandFactory.CreateType(opCommandData.CommandId).CreateDefine().Define);
									}
									else
									{
										resultStatus = (false, desc.PropertyId + " " + Resources.ParamNotPropertyId);
									}
								}

								if (resultStatus.status)
								{
									operationCommandData[operationId] = opCommandData;
								}
							}
							else
							{
								ideaLogger.LogInformation(string.Format("skip parameter '{0}' operation Id {1} not found", desc.PropIdentifier, operationId));
								resultStatus = (false, desc.ObjectId + " " + Resources.ParamNotOperarionId);

								nonConformity.NonConformityDescription = resultStatus.message;
								nonConformity.OperationId = operationId;
								continue;
							}

							// The description is fixed English text, unlike the translated
							// resources used in the first pass.
							nonConformity.NonConformityDescription = string.Format("Parameter model link Id {0} failed for applying in to model.", link.Id);
							nonConformity.Details = resultStatus.message;
							if (!resultStatus.status)
							{
								parameter.ParamsApplylNonconformity.Add(nonConformity);
							}
						}
					}
				}

				foreach (var opCmd in operationCommandData)
				{
					parameter.DataRecords.Add(new WsDataRecord()
					{
						Action = WsDataRecordAction.Update,
						Id = opCmd.Key,
						Value = opCmd.Value,
						Type = TypeIdent.cnOpCommand.ToString()
					});
				}
			}

			// Always returns true; per-link outcomes are visible only through
			// ParamsApplylNonconformity and DataRecords.
			return true;
		}

		/// <summary>
		/// Sets bolt assembly parameter to new value
		/// </summary>
		/// <param name="parameter">parameter to be modified</param>
		/// <param name="boltAssemblyId">id of the bolt assembly</param>
		/// <returns>operation success status with a message</returns>
		private static (bool status, string message) SetBoltAssemblyParametricParamValue(
			ApplyParametersCmdParam parameter, ParameterData param, int boltAssemblyId,
			string propertyId, IConItemModel conItemModel)
		{
			// The lookup sits outside the try, so a missing id throws to the caller.
			var boltAssembly = parameter.Data.BoltAssembly[boltAssemblyId];

			try
			{
				var value = param.ValueToString();

				object expr_result = null;
				// Doubles are formatted with "G" and the invariant culture, e.g. 8.8 becomes "8.8"
				// even under a comma-decimal culture; on failure the raw text serves as both value
				// and result.
				try
				{
					expr_result = GetExpressionInstance(value, parameter.Data.Parameters, parameter, null, null, conItemModel).Evaluate();
					if (expr_result is Double)
					{
						value = ((double) expr_result).ToString("G", CultureInfo.InvariantCulture);
					}
					else 
						value = expr_result.ToString();
				}
				catch
				{
					expr_result = value;
				}

				// BoltAssemblySteel replaces the whole assembly with the library assembly named by
				// the evaluated value, keeping the project id.
				if (propertyId == "BoltAssemblySteel" )
				{
					ConversionTableAdapter conversion =
						new ConversionTableAdapter(parameter.Data.Materials);
					var bassemb = ConnectionModelHelper.GetBoltAssemblyDataByName(parameter.ConnItemPersitence.Container,
						(string) value, parameter.Data.HeaderData.DesignCode, conversion);
					
					var assemblyData = bassemb.Item1;

					assemblyData.Id = boltAssemblyId;
					parameter.Data.BoltAssembly[boltAssemblyId] = assemblyData;

					parameter.ModifiedBoltAssemblies[boltAssemblyId] = assemblyData;
				}
				else
				{
					// Other properties are numeric ids into the assembly's LibData; the evaluated
					// object is passed unformatted and no definition list is supplied, so enum
					// properties fail with the unknown-property message.
					var resultStatus = SetValueInToProperty(int.Parse(propertyId, CultureInfo.InvariantCulture),
						expr_result, boltAssembly.LibData, null, parameter);

					if (resultStatus.status)
					{
						parameter.Data.BoltAssembly[boltAssemblyId] = boltAssembly;
						parameter.ModifiedBoltAssemblies[boltAssemblyId] = boltAssembly;
					}

					return resultStatus;
				}
			}
			catch (Exception ex)
			{
				return (false, ex.Message);
			}

			// Reached only by the BoltAssemblySteel path.
			return (true, string.Empty);
		}

		/// <summary>
		/// Sets cross section parameter to new value
		/// </summary>
		/// <param name="parameter">parameter to be modified</param>
		/// <param name="cssId">id of cross section in cssStorage</param>
		/// <returns>operation success status with a message</returns>
		private static (bool status, string message) SetCssParametricParamValue(ApplyParametersCmdParam parameter, ParameterData param, int cssId, string propertyId, IConItemModel conItemModel)
		{
			CrossSectionData css = parameter.Data.CrossSections[cssId];

			try
			{
				css.ReadFullName();
				// The section's library data is edited as a copy and written back with WriteData
				// only when the change succeeds.
				var libItemData = css.ReadData();

				var value = (param.ValueToString());

				object val = null;
				try
				{
					val = GetExpressionInstance(value, parameter.Data.Parameters, parameter, null, null, conItemModel).Evaluate();
				}
				catch
				{
					val = value;
				}

				int prorpId = 0;
				// The "BeamCss" property maps to id 0; any other property id must be integer text,
				// or int.Parse throws and the catch below returns the message.
				if ("BeamCss" != propertyId)
				{
					prorpId = int.Parse(propertyId, CultureInfo.InvariantCulture);
				}

				var resultStatus = SetValueInToProperty(prorpId, val, libItemData, null, parameter);

				if (resultStatus.status)
				{
					// The updated section is stored both in Data.CrossSections and in ModifiedCss,
					// from which ApplyParameters emits an update record.
					css.WriteData(libItemData);

					parameter.Data.CrossSections[cssId] = css;
					parameter.ModifiedCss[cssId] = css;
				}

				return (resultStatus.status, resultStatus.message);
			}
			catch (Exception e)
			{
				return (false, e.Message);
			}
		}

		/// <summary>
		/// Sets any LibItemData property
		/// </summary>
		/// <param name="propertyIdentificator">property Id to be changed</param>
		/// <param name="value">value of the property</param>
		/// <param name="libItemData">libItemData to be on</param>
		private static (bool status, string message) SetValueInToProperty(object propertyIdentificator,
			object value, LibItemData libItemData, ConnectionDataContract connectionData = null, ApplyParametersCmdParam parameter = null, List<DefineRec> operationProperties = null)
		{
			// The identifier may carry a sub-field after ';', e.g. "12;Size" targets property 12
			// and the weld field Size.
			var propStr = propertyIdentificator.ToString().Split(';');
			var propertyId = int.Parse(propStr[0], CultureInfo.InvariantCulture);

			switch (libItemData.Data[propertyId].TypeValue)
			{
				// Every branch first compares with the stored value and, when nothing changes,
				// returns success with ParamSameValue without writing.
				case TypeValue.Double:
					double dblValue = 0;
					switch (value)
					{
						case double prop:
							dblValue = prop;
							break;
						default:
							// Non-double inputs are formatted and parsed with the invariant
							// culture, so "12.5" works but "12,5" throws FormatException to the
							// caller.
							dblValue = double.Parse(string.Format(CultureInfo.InvariantCulture, "{0}", value),
								CultureInfo.InvariantCulture);
							break;
					}

					double origDblValue = libItemData.ReadDouble(propertyId);
					if (dblValue == origDblValue)
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}
					else
					{
						libItemData.WriteDouble(propertyId, dblValue);
					}

					break;
				case TypeValue.Int:
					int intValue;
					// Doubles from expressions are rounded with Math.Round's default to-even rule:
					// 2.5 gives 2 and 3.5 gives 4. Other values must be integer text.
					if (value.GetType() == typeof(Double))
					{
						intValue = (int) Math.Round((Double) value);
					}
					else
					{
						intValue = int.Parse(value.ToString(),
							CultureInfo.InvariantCulture);
					}

					int origIntValue = libItemData.ReadInt(propertyId);
					if (intValue == origIntValue)
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}
					else
					{
						libItemData.WriteInt(propertyId, intValue);
					}

					break;
				case TypeValue.String:
					string strValue = libItemData.ReadString(propertyId);
					// Object.Equals compares the boxed value, so a non-string value never matches
					// and the (string) cast below then throws InvalidCastException.
					if (Object.Equals(value, strValue))
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}
					else
					{
						libItemData.WriteString(propertyId, (string) value);
					}

					break;
				case TypeValue.Bool:
					// bool.Parse accepts only true/false text in any letter case; "1" throws
					// FormatException.
					bool boolValue = bool.Parse(value.ToString());
					bool origBoolValue = libItemData.ReadBool(propertyId);
					if (boolValue == origBoolValue)
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}
					else
					{
						libItemData.WriteBool(propertyId, boolValue);
					}

					break;
				case TypeValue.Enum:
					// Enum values need the definition list; a value is accepted when it matches an
					// entry's Value or Description ignoring case, and the entry's Value is stored.
					DefineRec tempParam = operationProperties?.Find(p => p.Id == propertyId);
					string enumValue;
					if (tempParam != null)
					{
						EnumRec<string> enumRec = tempParam.EnumDef.Find(
							en => en.Value.Equals(value.ToString(), StringComparison.OrdinalIgnoreCase) 
							|| en.Description.Equals(value.ToString(), StringComparison.OrdinalIgnoreCase));
						if (enumRec != null)
						{
							enumValue = enumRec.Value;
						}
						else
						{
							// The failure message lists the allowed entries in the form "[ A | B
							// ]" through GenerateEnumDefinition.
							return (false,
								Resources.ParamUnknowEnum + " \"" + value.ToString() + "\". "
								+ Resources.ParamAcceptableValue + " "
								+ GenerateEnumDefinition(tempParam.EnumDef));
						}
					}
					else
					{
						return (false, Resources.ParamUnknowOperationProperty + " " + libItemData.ShortName);
					}
					string origEnum = libItemData.ReadEnum(propertyId);
					if (enumValue == origEnum)
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}
					else
					{
						libItemData.WriteEnum(propertyId, enumValue);
					}
					break;
				case TypeValue.LibItemData:
					if (libItemData.Data[propertyId].Type == nameof(BoltAssemblyOpCmdProp))
					{
						// An AnchorParam built by AnchorPolar, AnchorOrthogonal or Bolts is
						// serialized to JSON and written through SetFastenerParamValue, the same
						// path that Anchor parameters take.
						if (value is AnchorParam a)
						{		
							var param = new ParameterData();
							param.Value = JsonConvert.SerializeObject(a);
							return SetFastenerParamValue(connectionData, parameter.NewBoltAssemblies, libItemData, param, propertyId);
						}
						else
						{
							int boltAssemblyId = -1;
							if (!String.IsNullOrEmpty(value.ToString()))
							{
								// Otherwise the value is matched against the ToString text of each
								// bolt assembly; an empty value leaves the id at -1 and fails
								// below.
								var mat = connectionData.BoltAssembly.FirstOrDefault(p => p.Value.ToString() == value.ToString());
								if (mat.Value != null)
								{
									boltAssemblyId = mat.Key;
								}
								else
								{
									return (false, Resources.ParamBoltNotFound + ": " + value.ToString());
								}
							}

							if (boltAssemblyId > 0)
							{
								// The chosen id is written to key 401 and, when the item defines
								// them, to keys 1401, 2401 and 3401.
								libItemData.WriteObject(401, new BoltAssemblyOpCmdProp() { Id = boltAssemblyId });
								if (libItemData.Data.ContainsKey(1401))
								{
									libItemData.WriteObject(1401, new BoltAssemblyOpCmdProp() { Id = boltAssemblyId });
								}
								if (libItemData.Data.ContainsKey(2401))
								{
									libItemData.WriteObject(2401, new BoltAssemblyOpCmdProp() { Id = boltAssemblyId });
								}
								if (libItemData.Data.ContainsKey(3401))
								{
									libItemData.WriteObject(3401, new BoltAssemblyOpCmdProp() { Id = boltAssemblyId });
								}
							
							}
							else
							{
								return (false, Resources.ParamBoltNotFound + ": " + value.ToString());
							}
						}
					}
					else if (libItemData.Data[propertyId].Type == nameof(WeldDataCmdProp))
					{
						try
						{
							var weldDataCmdProp = libItemData.ReadObject<WeldDataCmdProp>(propertyId);
							// propStr[1] must exist; without a ';' suffix the index throws and the
							// catch returns the message.
							switch (propStr[1])
							{
								case "Size":
									if (value is double dblVal)
									{
										weldDataCmdProp.Size = dblVal;
									}
									else
									{
										weldDataCmdProp.Size =
											double.Parse(string.Format(CultureInfo.InvariantCulture, "{0}", value),
												CultureInfo.InvariantCulture);
									}

									break;
								case "WeldType":
									// Enum.Parse here is case-sensitive and needs a WeldTypeCode
									// name or numeric text.
									weldDataCmdProp.WeldType = (WeldTypeCode) Enum.Parse(typeof(WeldTypeCode), value.ToString());
									break;
								case "Material":
									(bool, string, MaterialData) materialData = GetMaterialData(parameter, value.ToString());
									if (materialData.Item1 && materialData.Item3 != null)
									{
										weldDataCmdProp.Material.Name = materialData.Item3.IdMprl.Name;
										weldDataCmdProp.Material.TableId = materialData.Item3.IdMprl.TableId;
										weldDataCmdProp.Material.Id = materialData.Item3.Id;
									}

									break;
							}


							libItemData.WriteObject(propertyId, weldDataCmdProp);
						}
						catch (Exception ex)
						{
							return (false, ex.Message);
						}
					}
					else if (libItemData.Data[propertyId].Type == nameof(PlateMprlData))
					{
						var plateMatProp = libItemData.ReadObject<PlateMprlData>(propertyId);
						double thickness;
						// The plate value is a thickness number; anything that does not parse
						// under the invariant culture is reported as not a double.
						if (!double.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}", value), NumberStyles.Any, CultureInfo.InvariantCulture,
							out thickness))
						{
							return (false, string.Format("{0} {1}", value, Resources.ParamNotDouble));
						}

						if (thickness == plateMatProp.Thickness)
						{
							return (true, Resources.ParamSameValue);
						}
						plateMatProp.Thickness = thickness;
						libItemData.WriteObject(propertyId, plateMatProp);
					}
					else if (libItemData.Data[propertyId].Type == nameof(NumberGroups))
					{
						// Numeric values become a single-value group; other text is parsed as a
						// number-group list by GetNewNumberGroupValue.
						NumberGroups oldVal = libItemData.ReadObject<NumberGroups>(propertyId);
						NumberGroups newVal;
						var result = GetNewNumberGroupValue(value, oldVal, out newVal);
						if (!result.Item1 || (newVal == null))
						{
							return result;
						}

						libItemData.WriteObject(propertyId, newVal);
					}
					else if (libItemData.Data[propertyId].Type == nameof(OffsetCmdProp))
					{
						// Same conversion as for NumberGroups, applied to the Value inside the
						// offset property.
						OffsetCmdProp offCmdProp = libItemData.ReadObject<OffsetCmdProp>(propertyId);
						NumberGroups oldVal = offCmdProp.Value;
						NumberGroups newVal;
						var result = GetNewNumberGroupValue(value, oldVal, out newVal);
						if (!result.Item1 || (newVal == null))
						{
							return result;
						}

						offCmdProp.Value = newVal;
						libItemData.WriteObject(propertyId, offCmdProp);
					}
					else if (libItemData.Data[propertyId].Type == nameof(Point3D))
					{
						Point3D oldVal = libItemData.ReadObject<Point3D>(propertyId);
						Point3D newVal = new Point3D();
						// Expects three space-separated coordinates, e.g. "0 10 -5"; repeated
						// spaces are ignored. The coordinates are parsed with the current culture,
						// unlike the invariant parsing used elsewhere in this method.
						string[] valueCoords = value.ToString().Split(new[] {' '},
							StringSplitOptions.RemoveEmptyEntries);
						if (valueCoords.Length != 3)
						{
							return (false, string.Format("{0} {1} : {2}", PrideZa.Translation.Resources.ParamRequierd3Val, valueCoords.Length, string.Join(", ", valueCoords)));
						}

						double x;
						if (double.TryParse(valueCoords[0], out x))
						{
							newVal.X = x;
						}
						else
						{
							return (false, PrideZa.Translation.Resources.ParamNotCoordZ + " " + valueCoords[0]);
						}

						double y;
						if (double.TryParse(valueCoords[1], out y))
						{
							newVal.Y = y;
						}
						else
						{
							return (false, PrideZa.Translation.Resources.ParamNotCoordZ + " " + valueCoords[1]);
						}

						double z;
						if (double.TryParse(valueCoords[2], out z))
						{
							newVal.Z = z;
						}
						else
						{
							return (false, PrideZa.Translation.Resources.ParamNotCoordZ + " " + valueCoords[2]);
						}

						libItemData.WriteObject(propertyId, newVal);
					}
					else if (libItemData.Data[propertyId].Type == nameof(CssMprlData))
					{
						CssMprlData oldVal = libItemData.ReadObject<CssMprlData>(propertyId);
						// The name is compared with the stored one first; otherwise the
						// cross-section library is searched, and name, table id and the item's
						// ShortName are updated.
						if (value.ToString() == oldVal.Name)
						{
							return (true, Resources.ParamSameValue);
						}
						else
						{
							var filter = new MprlFilter();
							filter.ContainerType = TableContainerType.Crosssections;
							var mprl = MprlSimpleService.MprlStorage.SearchElement(filter, value.ToString());
							if (mprl != null)
							{
								oldVal.Name = mprl.Name;
								oldVal.TableId = mprl.DatabaseTableUniqueId;

								libItemData.ShortName = mprl.Name;
								libItemData.WriteObject(propertyId, oldVal);
							}
							else
							{
								return (false, Resources.ParamCssNotFound + ": " + value.ToString());
							}
						}
					}
					else if (libItemData.Data[propertyId].Type == nameof(CssOpCmdProp))
					{
						var operationCssData = libItemData.ReadObject<CssOpCmdProp>(propertyId);

						// The value may be a section's ToString text, its full name, or a numeric
						// key in Data.CrossSections; choosing the section already in use returns
						// the same not-found message.
						var crossSection = parameter.Data.CrossSections.FirstOrDefault(m => m.Value.ToString() == value.ToString() || m.Value.ReadFullName() == value.ToString()).Value;
						int newCssId;
						if (crossSection == null && int.TryParse(value.ToString(), out newCssId))
						{
							if (parameter.Data.CrossSections.ContainsKey(newCssId))
							{
								crossSection = parameter.Data.CrossSections[newCssId];
							}
						}

						if (crossSection == null || crossSection.Id == operationCssData.CssId)
						{
							return (false, Resources.ParamCssNotFound + ": " + value.ToString());
						}

						operationCssData.CssId = crossSection.Id;
					
						libItemData.WriteObject(propertyId, operationCssData);
					}
					else if (libItemData.Data[propertyId].Type == nameof(MaterialMprlData))
					{
						try
						{
							MaterialMprlData oldVal = libItemData.ReadObject<MaterialMprlData>(propertyId);
							if (value.ToString() == oldVal.Name)
							{
								return (true, Resources.ParamSameValue);
							}
							else
							{
								// GetMaterialData finds a project material by library name or
								// creates one, so a new material may be registered as a side
								// effect.
								var matResult = GetMaterialData(parameter, value.ToString());
								if (matResult.status)
								{
									oldVal.Name = matResult.materialData.IdMprl.Name;
									oldVal.TableId = matResult.materialData.IdMprl.TableId;
									oldVal.Id = matResult.materialData.Id;

									libItemData.WriteObject(propertyId, oldVal);
								}
								else
								{
									return (false, matResult.message);								 
								}

							}
						}
						catch (Exception ex)
						{
							return (false, ex.Message);
						}
					}
					else if (libItemData.Data[propertyId].Type == nameof(MatOpCmdProp))
					{
						MatOpCmdProp matCmdProp = libItemData.ReadObject<MatOpCmdProp>(propertyId);

						var matResult = GetMaterialData(parameter, value.ToString());
						if (matResult.status)
						{
							matCmdProp.MatId = matResult.materialData.Id;
						}
						else
						{
							return (false, matResult.message);
						}

						libItemData.WriteObject(propertyId, matCmdProp);
					}
					else if (libItemData.Data[propertyId].Type == nameof(PointClass))
					{
						try
						{
							PointClass oldVal = libItemData.ReadObject<PointClass>(propertyId);
							// Expects exactly two values split on single spaces, e.g. "25 40"; a
							// double space yields an empty token, which fails the count check or
							// the parse.
							string[] valueCoords = string.Format(CultureInfo.InvariantCulture, "{0}", value).Split(' ');
							if (valueCoords.Length != 2)
							{
								return (false, Resources.ParamPointValueNotCorrect + ": " + value.ToString());
							}

							double x = double.Parse(valueCoords[0], CultureInfo.InvariantCulture);
							double y = double.Parse(valueCoords[1], CultureInfo.InvariantCulture);
							if (oldVal.X == x && oldVal.Y == y)
								return (true, Resources.ParamSameValue);
							oldVal.X = x;
							oldVal.Y = y;
							libItemData.WriteObject(propertyId, oldVal);
						}
						catch (Exception ex)
						{
							return (false, ex.Message);
						}
					}
					else if (libItemData.Data[propertyId].Type == nameof(Integers))
					{
						try
						{
							Integers oldVal = libItemData.ReadObject<Integers>(propertyId);
							// Values split on single spaces must all be integers, e.g. "1 2 3";
							// the list is replaced in place only when it differs.
							string[] valueCoords = string.Format(CultureInfo.InvariantCulture, "{0}", value).Split(' ');

							List<int> valueList = new List<int>();
							foreach (string valueCoord in valueCoords)
							{
								int coordVal;
								if (int.TryParse(valueCoord, out coordVal))
								{
									valueList.Add(coordVal);
								}
								else
								{
									return (false, Resources.ParamsIntFormatFail + ": " + value.ToString());
								}
							}

							if (oldVal.SequenceEqual(valueList))
								return (true, Resources.ParamSameValue);
							oldVal.Clear();
							oldVal.AddRange(valueList);
							libItemData.WriteObject(propertyId, oldVal);
						}
						catch (Exception ex)
						{
							return (false, ex.Message);
						}
					}
					break;
				// Value types not listed above are reported as unknown together with their
				// TypeValue.
				default:
					return (false, string.Format("{0} {1}", Resources.ParamUnknowType,
						libItemData.Data[propertyId].TypeValue));
			}


			return (true, string.Empty);
		}

		/// <summary>
		/// Converts a parameter value into a NumberGroups. A number such as 50 yields
		/// NumberGroups.Create(50), unless the check on the stored group finds the same single
		/// value; then newVal stays null with ParamSameValue and the caller writes nothing. Other
		/// text goes to ConnectorsSubLibCmd2.ParseToNumberGroups; an empty result from non-blank
		/// text is an error, and blank text passes through with whatever the parser returns.
		/// </summary>
		private static (bool, string) GetNewNumberGroupValue(object value, NumberGroups oldVal, out NumberGroups newVal)
		{
			double dblValue = 0;
			newVal = null;
			double val;
			if (double.TryParse(string.Format(CultureInfo.InvariantCulture, "{0}", value), NumberStyles.Any, CultureInfo.InvariantCulture, out val))
			{
				dblValue = val;
				if (oldVal.Capacity == 1 && oldVal[0].Capacity == 1 && oldVal[0][0].Value == dblValue)
				{
					return (true, Resources.ParamSameValue);
				}

				newVal = NumberGroups.Create(dblValue);
			}
			else
			{
				newVal = ConnectorsSubLibCmd2.ParseToNumberGroups(value.ToString());
				if (newVal.Count == 0 && !String.IsNullOrWhiteSpace(value.ToString()))
				{
					return (false, Resources.ParamNotNumGroup + " " + value.ToString());
				}
			}

			return (true, "");
		}

		/// <summary>
		/// Formats the entries as "[ a | b | c ]" using each EnumRec's ToString; a null or empty
		/// list gives an empty string.
		/// </summary>
		private static string GenerateEnumDefinition(List<EnumRec<string>> enumValues)
		{
			if (enumValues?.Count > 0)
			{
				var enums = "[ " + string.Join(" | ", enumValues) + " ]";
				return (enums);
			}

			return "";
		}

		/// <summary>
		/// Finds a project material by its library name; when none matches, it creates one under
		/// the next free id, e.g. keys 1, 2, 5 give 6. Max throws InvalidOperationException when
		/// the project has no materials.
		/// </summary>
		private static (bool status, string message, MaterialData materialData)
			GetMaterialData(ApplyParametersCmdParam parameter, string materialName)
		{
			var materials = parameter.Data.Materials;
			MaterialData mat = materials.FirstOrDefault(m => m.Value.IdMprl.MprlName == materialName).Value;

			int matId = 0;
			if (mat == null)
			{
				matId = parameter.Data.Materials.Keys.Max() + 1;
				return SetMaterialParamValue(parameter, materialName, matId, null);
			}
			
			return (true, string.Empty, mat);
		}

		/// <summary>
		/// Sets material matId from either a JSON MaterialParam or a name, optionally an
		/// expression, looked up among steels of the design code's country. The material goes into
		/// NewMaterials when matId is not yet in Data.Materials, otherwise into ModifiedMaterials;
		/// ApplyParameters turns both into records.
		/// </summary>
		private static (bool, string, MaterialData) SetMaterialParamValue(ApplyParametersCmdParam parameter,
			string value, int matId, IConItemModel conItemModel)
		{
			MaterialData mat;
			if (!parameter.Data.Materials.ContainsKey(matId))
			{
				mat = new MaterialData();
			}
			else
			{
				mat = parameter.Data.Materials[matId];
			}

			MaterialMprlData oldData = new MaterialMprlData() { Id = matId };
			SyneLin.MprlModel.Material.IMprlMaterial prlMat;

			MaterialParam materialParam;
			if (value.TryParseJson(out materialParam))
			{
				string nodeName = mat.ReadName();
				// When the current material already carries the requested name, the method returns
				// a failure with the unknown-material message.
				if (!String.IsNullOrEmpty(nodeName) && (nodeName.Equals(materialParam.Name)))
				{
					return (false, PrideZa.Translation.Resources.QuickCheckWindow_MaterialText_Text + " " + nodeName + " " + Resources.ParamUnknowMaterial, null);
				}

				prlMat = MprlSimpleService.GetMprlElement(materialParam.TableId, materialParam.ItemId) as SyneLin.MprlModel.Material.IMprlMaterial;

				if (prlMat == null)
				{
					return (false, PrideZa.Translation.Resources.QuickCheckWindow_MaterialText_Text + " " + materialParam.Name + " " + Resources.ParamUnknowMaterial, null);
				}

				oldData.Name = materialParam.Name;
				oldData.TableId = materialParam.TableId;
			}
			else
			{
				string expresion = "";
				try
				{
					// A value that is not a valid expression, such as a plain grade name, falls
					// back to its literal text.
					var expr_result = GetExpressionInstance(value, parameter.Data.Parameters, parameter, null, null, conItemModel).Evaluate();
					if (expr_result is Double)
					{
						expresion = ((double) expr_result).ToString("G", CultureInfo.InvariantCulture);
					}
					else 
						expresion = expr_result.ToString();
				}
				catch (Exception ex)
				{
					expresion = value;
				}

				// The search is limited to steel tables of the design code's country.
				var filter = new MprlFilter()
				{
					ContainerType = TableContainerType.Steels,
					CountryCodeFilter = parameter.Data.HeaderData.DesignCode.GetCountryCode()
				};
				var mprl = MprlSimpleService.MprlStorage.SearchElement(filter, expresion);
				if (mprl == null)
				{
					return (false, PrideZa.Translation.Resources.QuickCheckWindow_MaterialText_Text + " " + expresion + " " + Resources.ParamUnknowMaterial, null);
				}

				prlMat = MprlSimpleService.GetMprlElement(mprl.DatabaseTableUniqueId, mprl.UniqueElementId) as SyneLin.MprlModel.Material.IMprlMaterial;
				if (prlMat != null)
				{
					oldData.Name = mprl.Name;
					oldData.TableId = mprl.DatabaseTableUniqueId;
				}
				else
				{
					return (false, PrideZa.Translation.Resources.QuickCheckWindow_MaterialText_Text + " " + expresion + " " + Resources.ParamUnknowMaterial, null);
				}
			}

			oldData.CountryCode = prlMat.CountryCode.GetCodeType();
			// The library material type is converted by name; a name missing from MaterialType
			// throws ArgumentException.
			oldData.Type = (MaterialType)Enum.Parse(typeof(MaterialType), prlMat.MaterialType.ToString());

			mat.IdMprl = oldData;

			if (!parameter.Data.Materials.ContainsKey(matId))
			{
				parameter.NewMaterials[matId] = mat;
			}
			else
			{
				parameter.ModifiedMaterials[matId] = mat;
			}

			return (true, string.Empty, mat);
		}

		/// <summary>
		/// Sets css parameter to new value
		/// </summary>
		/// <param name="parameter">parameter to be modified</param>
		/// <param name="cssId">id of cross section in cssStorage</param>
		/// <returns>operation success status with a message</returns>
		private static (bool status, string message) SetCssParamValue(ApplyParametersCmdParam parameter, SyneLin.Common.Parameters.ParameterData param, int cssId)
		{
			CrossSectionData css = parameter.Data.CrossSections[cssId];

			try
			{
				// The value is a JSON CrossSectionParam carrying Name, TableId and ItemId.
				CrossSectionParam crossSectionParam = JsonConvert.DeserializeObject<CrossSectionParam>(param.ValueToString());

				string fullname = css.ReadFullName();
				var libItemData = css.ReadData();

				MaterialMprlData materialMprlData = null;
				int matPropKey = -1, matId = -1;
				string matName = String.Empty;
				// Only the first MaterialMprlData entry in the section's data is used; matId stays
				// -1 when there is none.
				foreach (var lib in libItemData.Data)
				{
					if (lib.Value.TypeValue == TypeValue.LibItemData && lib.Value.Type == nameof(MaterialMprlData))
					{
						materialMprlData = libItemData.ReadObject<MaterialMprlData>(lib.Key);
						matPropKey = lib.Key;
						matName = materialMprlData.MprlName;
						matId = materialMprlData.Id;
						break;
					}
				}

				// TryGetValue runs only when the name matches and a material exists, so newMatData
				// is non-null only for an unchanged section whose material is pending modification
				// in this call.
				MaterialData newMatData = null;

				/*True only if there is same css in model and in problist stays the same.*/
				if (!String.IsNullOrEmpty(fullname) 
				    && fullname.Equals(crossSectionParam.Name) 
				    && materialMprlData != null
				    && !parameter.ModifiedMaterials.TryGetValue(matId, out newMatData))
				{
					return (true, Resources.ParamSameValue);
				}
				else
				{
					if (newMatData != null)
						matName = newMatData.ReadName();
				}

				CrossSectionData newCss = css;
				// A different name builds a new simple rolled section from the library item with
				// the material under key matId; with matId -1 that lookup throws and the catch
				// returns the message.
				if (!String.IsNullOrEmpty(fullname) && !fullname.Equals(crossSectionParam.Name))
				{
					var mprlEl = MprlSimpleService.GetMprlElement(crossSectionParam.TableId, crossSectionParam.ItemId);
					var mat = parameter.Data.Materials[matId];
					var csType = mprlEl as SyneLin.MprlModel.CrossSections.IMprlCrossSection;
					newCss = CrossSectionData.SimpleRolled(crossSectionParam.TableId, crossSectionParam.Name,
						csType.CrossSectionType.ToString(), mat.IdMprl, null);
					newCss.Id = cssId;
				}

				/*Correction only - Eg. css and material are same, but material Settings was changed. That mean the mprl id is same.
				 We want to find the css in the static model and correct it wit actual Settings*/
				if (newMatData != null)
				{
					// Writes the pending material identity into the section's material property
					// and keeps the section itself.
					libItemData = newCss.ReadData();					
					libItemData.WriteObject(matPropKey, newMatData.IdMprl);
					newCss.WriteData(libItemData);
				}

				parameter.Data.CrossSections[cssId] = newCss;
				parameter.ModifiedCss[cssId] = newCss;
			}
			catch (Exception e)
			{
				return (false, e.Message);
			}


			return (true, string.Empty);
		}

		/// <summary>
		/// Gets database id of the project item from string Id.
		/// e.g. 333_Css -> return 333
		/// </summary>
		private static int GetProjectItemId(string objIdString)
		{
			// With no underscore, or one at index 0, the whole string goes to Int32.Parse, so "12"
			// gives 12 and "_Css" throws FormatException.
			int index = objIdString.IndexOf('_');
			if (index > 0)
			{
				objIdString = objIdString.Substring(0, index);
			}

			return Int32.Parse(objIdString, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Writes a JSON AnchorParam layout into an operation's LibItemData under fixed property
		/// keys. The bolt assembly is matched by library name; without a match, key 401 keeps its
		/// old assembly while the layout is still written. Object-valued fields are written only
		/// when non-null, enums and scalars always, and key 424 is always set to true.
		/// Deserialization and write errors come back as the message.
		/// </summary>
		private static (bool status, string message) SetFastenerParamValue(
			ConnectionDataContract connectionData, 
			Dictionary<int, BoltAssemblyData> newBoltAssemblies,
			LibItemData operationLibItemData, ParameterData param, int propId)
		{
			try
			{
				AnchorParam anchorParam = Newtonsoft.Json.JsonConvert.DeserializeObject<AnchorParam>(param.ValueToString());

				int boltAssemblyId = -1;
				if (!string.IsNullOrEmpty(anchorParam.Name))
				{
					var mat = connectionData.BoltAssembly.FirstOrDefault(p => p.Value.MprlId.Name == anchorParam.Name);
					if (mat.Value != null)
					{
						boltAssemblyId = mat.Key;
					}
				}
				
				if (boltAssemblyId > 0)
				{
					operationLibItemData.WriteObject(401, new BoltAssemblyOpCmdProp() { Id = boltAssemblyId });
				}

				operationLibItemData.WriteEnum(403, anchorParam.CoordinateSystem);
				WriteObjectIfNotNull(404, anchorParam.Rows, operationLibItemData);
				WriteObjectIfNotNull(409, anchorParam.Cols, operationLibItemData);
				WriteObjectIfNotNull(425, anchorParam.RowsNegative, operationLibItemData);
				WriteObjectIfNotNull(426, anchorParam.ColsNegative, operationLibItemData);
				operationLibItemData.WriteEnum(406, anchorParam.RowsSymmetry);
				operationLibItemData.WriteEnum(411, anchorParam.ColsSymmetry);
				operationLibItemData.WriteEnum(407, anchorParam.RowsPosition);
				operationLibItemData.WriteEnum(412, anchorParam.ColsPosition);
				operationLibItemData.WriteEnum(414, anchorParam.PolarInput);
				WriteObjectIfNotNull(415, anchorParam.Radii, operationLibItemData);
				WriteObjectIfNotNull(416, anchorParam.Counts != null ? new Integers(anchorParam.Counts) : null, operationLibItemData);
				WriteObjectIfNotNull(417, anchorParam.Angles, operationLibItemData);
				operationLibItemData.WriteEnum(418, anchorParam.PolarPosition);
				operationLibItemData.WriteEnum(408, anchorParam.RowsGridType);
				operationLibItemData.WriteEnum(413, anchorParam.ColsGridType);
				operationLibItemData.WriteBool(422, anchorParam.ShearInThread);
				operationLibItemData.WriteEnum(423, ConvertEnum<SyneLin.OpenModel.Parameters.BoltShearType, SyneLin.OpenModel.Parameters.BoltShearType>(anchorParam.BoltInteraction));
				operationLibItemData.WriteDouble(419, anchorParam.Length);
				// ConvertEnum maps between the two AnchorType enums by member name.
				operationLibItemData.WriteEnum(420, ConvertEnum<SyneLin.OpenModel.Parameters.AnchorType, SyneLin.Connections.Data.AnchorType>(anchorParam.AnchorTypeData));
				operationLibItemData.WriteDouble(421, anchorParam.AnchorTypeSize);
				operationLibItemData.WriteBool(424, true);
			}
			catch (Exception e)
			{
				return (false, e.Message);
			}

			return (true, String.Empty);
		}

		/// <summary>
		/// Skipping null lets a layout that omits a group keep the stored one.
		/// </summary>
		private static void WriteObjectIfNotNull<T>(int id, T value, LibItemData libItemData) where T : class, new()
		{
			if ( value != null )
			{
				libItemData.WriteObject(id, value);
			}
		}

		/// <summary>
		/// Converts through the member name; when TryParse fails, the result is default(TTo), the
		/// zero member.
		/// </summary>
		private static TTo ConvertEnum<TFrom, TTo>(TFrom from) where TFrom : struct where TTo : struct
		{
			TTo to;
			Enum.TryParse<TTo>(from.ToString(), out to);
			return to;	
		}

		/// <summary>
		/// Dispatches on the parameter type. Plain types go straight to SetValueInToProperty
		/// without definitions, expressions are evaluated first, and welds and enums are written
		/// directly; Bolt and Anchor are left to SetFastenerParamValue. Unsupported types return
		/// success with an explanatory message, so no warning is raised for them.
		/// </summary>
		private static (bool status, string message) SetParamValue(
			LibItemData operationLibItemData,
			ParameterData param, object propertyId, 
			CodeType designCode, ConnectionDataContract connectionData,
			ApplyParametersCmdParam parameter,
			ConItemModel conItemModel = null,
			List<DefineRec> operationProperties = null)
		{
			// Only the part before ';' is the numeric key used by the Weld and Enum cases; the
			// full id is forwarded to SetValueInToProperty.
			int propertyIdInt = Int32.Parse(propertyId.ToString().Split(';')[0], CultureInfo.InvariantCulture);

			Dictionary<int, ParameterData> parameters = connectionData.Parameters;
			switch (param.ParameterType)
			{
				case "Int":
				case "Float":
				case "Bool":
				case "String":
				case "Vector":
					// Plain values are passed without connection data, command parameter or
					// definitions, so enum and bolt-assembly properties cannot be resolved on this
					// path.
					return SetValueInToProperty(propertyId, param.Value, operationLibItemData);
				case "Expression":
					string expr = (string)(param.ValueToString());
					object val;
					try
					{
						// Evaluation runs without desc or param, so the ProfileBuilder hook stays
						// off; a throwing expression falls back to its text.
						val = GetExpressionInstance(expr, parameters, null, null, null, conItemModel).Evaluate();
					}
					catch 
					{
						val = expr;
					}
					return SetValueInToProperty(propertyId, val, operationLibItemData, connectionData, parameter, operationProperties);
				case "Weld":
					try
					{
						// A weld with a table id and a name gets a material reference; otherwise
						// only size and type are set. Both paths replace the whole weld object.
						WeldParam weldParam = Newtonsoft.Json.JsonConvert.DeserializeObject<WeldParam>(param.Value.ToString());

						if (weldParam.TableId != Guid.Empty && !String.IsNullOrEmpty(weldParam.Name) )
						{
							var material = new MaterialMprlData();
							material.Type = MaterialType.Bolt;
							material.TableId = weldParam.TableId;
							material.Name = weldParam.Name;

							var opDefLayout = new WeldDataCmdProp()
							{
								Size = weldParam.Size,
								WeldType = ConvertWeldType(weldParam.WeldType),
								Material = material
							};

							operationLibItemData.WriteObject(propertyIdInt, opDefLayout);
						}
						else
						{
							var opDefLayout = new WeldDataCmdProp()
							{
								Size = weldParam.Size,
								WeldType = ConvertWeldType(weldParam.WeldType)
							};

							operationLibItemData.WriteObject(propertyIdInt, opDefLayout);
						}

					}
					catch (Exception e)
					{
						return (false, e.Message);
					}
					return (true, string.Empty);
				case "Enum":
					// The value has the form "<n> <TypeName>"; the number is compared with the
					// stored enum and written when different. Text without a space throws
					// IndexOutOfRangeException to the caller.
					string[] enumInfo = param.ValueToString().Split(' ');
					int value = GetEnumValue(enumInfo[0]);
					Type type = GetEnumType(enumInfo[1]);

					int origValue = (int) operationLibItemData.ReadEnum(propertyIdInt, type);
					if (value == origValue)
					{
						return (true, PrideZa.Translation.Resources.ParamSameValue);
					}

					operationLibItemData.WriteEnum(propertyIdInt, value, type);
					return (true, string.Empty);
				case "Bolt":
				case "Anchor":
					//bolt can be anchor,... 
					return (true, "Special parameter");
				default:
					return (true, PrideZa.Translation.Resources.ParamUnsupported + " " + param.ParameterType);
			}
		}

		/// <summary>
		/// Formats doubles with the invariant culture for the ToString expression function, e.g.
		/// 2.5 becomes "2.5"; other values use their own ToString.
		/// </summary>
		private static string GetStringValue(object value)
		{
			if (value.GetType().Name == nameof(Double))
			{
				double getDouble;
				if (double.TryParse(value.ToString(), out getDouble))
				{
					return getDouble.ToString(CultureInfo.InvariantCulture);
				}
			}
			return value.ToString();
		}

		/// <summary>
		/// Builds an NCalc expression with the invariant culture, registers the custom functions
		/// through EvaluateFunction, and binds project parameters by Identifier. One handler tests
		/// each function name in turn. desc, paramValue and parameter together enable the
		/// ProfileBuilder hook; conItemModel is needed by the functions that read the model.
		/// </summary>
		public static Expression GetExpressionInstance(string expr, Dictionary<int, ParameterData> Parameters, ApplyParametersCmdParam parameter = null, ParameterData paramValue = null, ModelPropDescriptor desc = null, IConItemModel conItemModel = null)
		{
			Expression result = new Expression(expr, CultureInfo.InvariantCulture);
			result.EvaluateFunction += (name, args) =>
			{
				if (name == nameof(GenericFunctions.AnchorPolar))
				{
					// AnchorPolar(material, length, count, anchorType, values...): values before
					// "#" go to radii and values after it to angles, e.g. 100, "#", 0, 90 gives
					// radii [100] and angles [0, 90].
					var material = (string) args.Parameters[0].Evaluate();

					double length = 0;
					// A non-numeric length leaves 0.
					double.TryParse((args.Parameters[1].Evaluate()).ToString(), out length);
					List<double> angles = new List<double>();
					List<double> radii = new List<double>();
					bool isInRadii = false;
					for (int i = 4; i < args.Parameters.Count(); i++)
					{
						object brad = args.Parameters[i].Evaluate();
						double rad;
						// Parsing uses the current culture; non-numeric entries other than "#" are
						// ignored.
						if (Double.TryParse(brad.ToString(), out rad))
						{
							if (isInRadii)
							{
								angles.Add(rad);
							}
							else
							{
								radii.Add(rad);
							}
						}
						else if ((string) brad == "#")
						{
							isInRadii = true;
						}
					}

					var boltParam = new AnchorParam();
					boltParam.Name = material;
					boltParam.Length = length;
					
					var filter = new MprlFilter()
					{
						ContainerType = TableContainerType.BoltAssemblies,
					};
					// When the bolt assembly name is found in the library, its item and table ids
					// are set; otherwise only Name is set.
					var mprl = MprlSimpleService.MprlStorage.SearchElement(filter, material);
					if (mprl != null)
					{
						boltParam.ItemId =  mprl.UniqueElementId;
						boltParam.TableId = mprl.DatabaseTableUniqueId;
					}

					/*washer plate*/
					var anchorType = (string) args.Parameters[3].Evaluate();
					// Any other anchor type text becomes Plain.
					switch (anchorType)
					{
						case nameof(SyneLin.OpenModel.Parameters.AnchorType.WasherPlateCircular):
							boltParam.AnchorTypeData = SyneLin.OpenModel.Parameters.AnchorType.WasherPlateCircular;
							break;
						case nameof(SyneLin.OpenModel.Parameters.AnchorType.WasherPlateRectangular):
							boltParam.AnchorTypeData = SyneLin.OpenModel.Parameters.AnchorType.WasherPlateRectangular;
							break;
						default:
							boltParam.AnchorTypeData = SyneLin.OpenModel.Parameters.AnchorType.Plain;
							break;
					}

					/*Polar*/
					boltParam.ShearInThread = true;                    //Shear plane in threads
					boltParam.CoordinateSystem = CoordinateSystemMethod.Polar;
					boltParam.BoltInteraction = SyneLin.OpenModel.Parameters.BoltShearType.FrictionBearing;
					boltParam.PolarPosition = PositionRelatedTo.MemberAxis;
					boltParam.Angles = NumberGroups.Create(angles);
					boltParam.Radii = NumberGroups.Create(radii);

					// The count becomes a single-entry list when it is integer text; otherwise
					// Counts stays unset.
					if (int.TryParse(args.Parameters[2].Evaluate().ToString(), out var cnt))
					{
						boltParam.Counts = new List<int>() {cnt};
					}

					args.Result = boltParam;
				}


				// ToString concatenates all its arguments, with doubles in invariant form.
				if (name == nameof(GenericFunctions.ToString))
				{
					string text = "";
					foreach (Expression arg in args.Parameters)
					{
						text += ApplyParametersCommand.GetStringValue(arg.Evaluate());
					}

					args.Result = text;
				}

				if (name == nameof(GenericFunctions.AnchorOrthogonal))
				{
					// AnchorOrthogonal(material, colSymmetry, values...): the second argument must
					// evaluate to a bool. Values before "#" are rows and values after it are
					// columns; each may be a ValueCount or a plain number, which becomes a single
					// ValueCount.
					string material = (string) args.Parameters[0].Evaluate();
					bool colSymmetry = (bool) args.Parameters[1].Evaluate();
					List<ValueCount> rows = new List<ValueCount>();
					List<ValueCount> cols = new List<ValueCount>();

					bool inCols = false;
					for (int i = 2; i < args.Parameters.Length; i++)
					{
						object brad = args.Parameters[i].Evaluate();
						// Null entries, such as a ValueCount whose count is 0 or less, are
						// dropped.
						if (brad != null)
						{
							ValueCount valueCount = brad as ValueCount;
							if (valueCount != null)
							{
								if (inCols)
								{
									cols.Add(valueCount);
								}
								else
								{
									rows.Add(valueCount);
								}
							}
							else
							{
								double val;
								if (double.TryParse(brad.ToString(), out val) )
								{
									if (inCols)
									{
										cols.Add(ValueCount.Create(val));
									}
									else
									{
										rows.Add(ValueCount.Create(val));
									}
								}
								else if ((string) brad == "#")
								{
									inCols = true;
								}
							}
						}
					}
					
					var boltParam = new AnchorParam();
					boltParam.Name = material;
					
					var filter = new MprlFilter()
					{
						ContainerType = TableContainerType.BoltAssemblies,
					};
					var mprl = MprlSimpleService.MprlStorage.SearchElement(filter, material);
					if (mprl != null)
					{
						boltParam.ItemId =  mprl.UniqueElementId;
						boltParam.TableId = mprl.DatabaseTableUniqueId;
					}

					/*Orthogonal*/
					if (colSymmetry)
					{
						boltParam.ColsSymmetry = Symmetry.Double;
					}
					else
					{
						boltParam.ColsSymmetry = Symmetry.None;
					}

					boltParam.ShearInThread = true;                //Shear plane in threads
					boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
					boltParam.BoltInteraction = SyneLin.OpenModel.Parameters.BoltShearType.FrictionBearing;
					boltParam.PolarPosition = PositionRelatedTo.MemberAxis;
					boltParam.Rows = NumberGroups.Create(rows);
					boltParam.Cols = NumberGroups.Create(cols);

					args.Result = boltParam;
				}

				if (name == nameof(GenericFunctions.Bolts))
				{
					// Bolts(material, style, values...): each "#" advances through four groups in
					// the order rows, columns, negative rows, negative columns; values after a
					// fourth "#" are ignored.
					string material = (string) args.Parameters[0].Evaluate();
					string boltStyle = (string) args.Parameters[1].Evaluate();
					List<ValueCount> rows = new List<ValueCount>();
					List<ValueCount> colls = new List<ValueCount>();
					List<ValueCount> rowsNeg = new List<ValueCount>();
					List<ValueCount> collsNeg = new List<ValueCount>();

					int ind = 0;
					for (int i = 2; i < args.Parameters.Length; i++)
					{
						object brad = args.Parameters[i].Evaluate();
						if (brad != null)
						{
							ValueCount valueCount = brad as ValueCount;
							if (valueCount != null)
							{
								switch (ind)
								{
									case 0:
										rows.Add(valueCount);
										break;
									case 1:
										colls.Add(valueCount);
										break;
									case 2:
										rowsNeg.Add(valueCount);
										break;
									case 3:
										collsNeg.Add(valueCount);
										break;
								}
							}
							else
							{
								double val;
								if (double.TryParse(brad.ToString(), out val) )
								{
									switch (ind)
									{
										case 0:
											rows.Add(ValueCount.Create(val));
											break;
										case 1:
											colls.Add(ValueCount.Create(val));
											break;
										case 2:
											rowsNeg.Add(ValueCount.Create(val));
											break;
										case 3:
											collsNeg.Add(ValueCount.Create(val));
											break;
									}
								}
								else if ((string) brad == "#")
								{
									ind++;
								}
							}
						}
					}
					
					var boltParam = new AnchorParam();
					boltParam.Name = material;
					
					var filter = new MprlFilter()
					{
						ContainerType = TableContainerType.BoltAssemblies,
					};
					var mprl = MprlSimpleService.MprlStorage.SearchElement(filter, material);
					if (mprl != null)
					{
						boltParam.ItemId =  mprl.UniqueElementId;
						boltParam.TableId = mprl.DatabaseTableUniqueId;
					}

					/*Orthogonal*/
					switch (boltStyle)
					{
						// The style picks reference positions and symmetry; unknown styles use the
						// member axis without symmetry. Every case sets Orthogonal, which is set
						// again after the switch.
						case "ToProfileSymmetrical":
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.BottomFlange;
							boltParam.ColsPosition = PositionRelatedTo.BottomFlange;
							boltParam.RowsSymmetry = Symmetry.Double;
							boltParam.ColsSymmetry = Symmetry.Double;
							break;
						case "ToProfile":
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.BottomFlange;
							boltParam.ColsPosition = PositionRelatedTo.BottomFlange;
							boltParam.RowsSymmetry = Symmetry.None;
							boltParam.ColsSymmetry = Symmetry.None;
							break;
						case "RectangleSymmetrical":
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.MemberAxis;
							boltParam.ColsPosition = PositionRelatedTo.MemberAxis;
							boltParam.RowsSymmetry = Symmetry.Double;
							boltParam.ColsSymmetry = Symmetry.Double;
							break;
						case "Rectangle":
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.MemberAxis;
							boltParam.ColsPosition = PositionRelatedTo.MemberAxis;
							boltParam.RowsSymmetry = Symmetry.None;
							boltParam.ColsSymmetry = Symmetry.None;
							break;
						case "TopOfSteel":
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.TopFlange;
							boltParam.ColsPosition = PositionRelatedTo.MemberAxis;
							boltParam.RowsSymmetry = Symmetry.None;
							boltParam.ColsSymmetry = Symmetry.Double;
							break;
						default:
							boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
							boltParam.RowsPosition = PositionRelatedTo.MemberAxis;
							boltParam.ColsPosition = PositionRelatedTo.MemberAxis;
							boltParam.RowsSymmetry = Symmetry.None;
							boltParam.ColsSymmetry = Symmetry.None;
							break;
					}
					
					boltParam.ShearInThread = true;                //Shear plane in threads
					boltParam.CoordinateSystem = CoordinateSystemMethod.Orthogonal;
					boltParam.BoltInteraction = SyneLin.OpenModel.Parameters.BoltShearType.FrictionBearing;
					boltParam.PolarPosition = PositionRelatedTo.MemberAxis;
					boltParam.Rows = NumberGroups.Create(rows);
					boltParam.Cols = NumberGroups.Create(colls);
					boltParam.RowsNegative = NumberGroups.Create(rowsNeg);
					boltParam.ColsNegative = NumberGroups.Create(collsNeg);
					
					args.Result = boltParam;
				}

				if (name == nameof(GenericFunctions.ValueCount))
				{
					double value;
					double count;
					// ValueCount(value, count) rounds the count away from zero, e.g. 2.5 gives 3.
					// A count of 0 or below yields null, and non-numeric arguments leave the
					// result unset.
					if (double.TryParse(((args.Parameters[0].Evaluate()).ToString()), out value) &&
					    double.TryParse(((args.Parameters[1].Evaluate()).ToString()), out count))
					{
						if (count > 0)
							args.Result = ValueCount.Create(value, (int) Math.Round(count, MidpointRounding.AwayFromZero));
						else
							args.Result = null;
					}
				}

				if (name == nameof(GenericFunctions.GetBoltDiameter))
				{
					// Returns int 0 unless an operation's Fastening.FastenerName names a known
					// connector. Operations are scanned from the last, so the latest fastener
					// wins; the properties are read by reflection, so any operation type with
					// those property names qualifies.
					args.Result = (int) 0;

					IEnumerable<KeyValuePair<int, ConnectionCmdData>> reversed =
	                      conItemModel.ConnectionOperations.ConnectionData.Properties.Items.AsEnumerable().Reverse();
					foreach (var op in reversed)
					{
						var fastProp = op.Value.GetType()?.GetProperty("Fastening")?.GetValue(op.Value, null);
						if (fastProp != null)
						{
							var fastName = fastProp.GetType()?.GetProperty("FastenerName")?.GetValue(fastProp, null);
							if (fastName != null)
							{
								var connBolt =
									conItemModel.ScriptContext.GetConnectorByName(fastName.ToString());
								if (connBolt != null)
								{
									args.Result = connBolt.Diameter;
									break;
								}
							}
						}
					}
				}
				
				if (name == nameof(GenericFunctions.GetBeamPlateThickness))
				{
					var bExist = false;
					// GetBeamPlateThickness(beam, plate): the beam is found by name, or by
					// operation reference when the text has that form.
					var beamName = (string) args.Parameters[0].Evaluate();
					var plateName = (string) args.Parameters[1].Evaluate();

					//we need to find beam by name and then find plate by plate name (string Id)
					var beam = conItemModel.ConnectionModel.GetBeamByName(beamName);
					if (beam == null && TemplatesTools.IsBeamByOperationArg(beamName))
					{
						beam = conItemModel.ConnectionModel.BeamByOperationId(TemplatesTools.ParseBeamOperationId(beamName));
						if (beam == null)
						{
							//not exist yet. do not add nonconformity here
							bExist = true;
							args.Result = null;
							// A referenced beam that does not exist yet makes Evaluate throw
							// InvalidOperationException.
							throw new InvalidOperationException("BeamByOperationID not found");
						}
					}

					if (beam != null)
					{
						foreach (var plate in beam.Plates)
						{
							// Plates are matched on their PartType name ignoring case; with no
							// match the first plate's thickness is used, and a beam without plates
							// gives 0.
							if (plate.Value.PartType.ToString().Equals(plateName,
								StringComparison.InvariantCultureIgnoreCase))
							{
								bExist = true;
								args.Result = plate.Value.Thickness;
								break;
							}
						}

						if (!bExist && beam.Plates.Count > 0)
						{
							args.Result = beam.Plates.First().Value.Thickness;
						}
						else if (!bExist )
						{
							args.Result = 0;
						}
					}
					else
					{
						args.Result = 0;
					}
				}

				if (name == nameof(GenericFunctions.GetValue))
				{
					bool bExist = false;
					// GetValue(element, "A.B"): the dotted path is resolved with FindProperty on
					// the first element found, trying in order a beam by name, a beam by operation
					// reference, a part by name, a model parameter by its Name property, then a
					// beam-property operation by Name.
					var element = (string) args.Parameters[0].Evaluate();
					var sProperty = (string) args.Parameters[1].Evaluate();
					var properties = sProperty.Split('.');

					if (conItemModel == null || conItemModel.ConnectionModel == null)
					{
						args.Result = null;
					}
					else
					{
						//we need to find by name
						var beam = conItemModel.ConnectionModel.GetBeamByName(element);
						if (beam != null)
						{
							bExist = FindProperty(args, new Queue(properties), beam);
						}
						
						//we need to find by id
						if (TemplatesTools.IsBeamByOperationArg(element))
						{
							beam = conItemModel.ConnectionModel.BeamByOperationId(TemplatesTools.ParseBeamOperationId(element));
							if (beam != null)
							{
								bExist = FindProperty(args, new Queue(properties), beam);
							}
							else
							{
								bExist = true;
								args.Result = null;
								throw new InvalidOperationException("BeamByOperationID not found");
							}
						}

						//we need to find part by name
						if (!bExist)
						{
							IConnectionPart part = conItemModel.ConnectionModel.GetPartByName(element);
							if (part != null)
							{
								bExist = FindProperty(args, new Queue(properties), part);
							}
						}

						//we need to find parameter by name
						if (!bExist)
						{
							foreach (KeyValuePair<int, object> param in conItemModel.ConnectionModel.Parameters)
							{
								// Each model parameter must expose a non-null Name property, or
								// reflection throws NullReferenceException.
								object paramName = param.Value.GetType().GetProperty("Name").GetValue(param.Value, null);
								
								bExist = element.Equals(paramName.ToString(), StringComparison.InvariantCultureIgnoreCase) ? FindProperty(args, new Queue(properties), param.Value) : false;
							
								if (bExist)
									break;
							}
						}

						if (!bExist)
						{
							foreach (KeyValuePair<int, ConnectionCmdData> opData in conItemModel.ConnectionOperations.ConnectionData.BeamProperties.Items)
							{
								bExist = element.Equals(opData.Value.Name, StringComparison.InvariantCultureIgnoreCase) ? FindProperty(args, new Queue(properties), opData.Value) : false;

								if (bExist)
									break;
							}
						}

						if (!bExist)
						{
							args.Result = null;
						}
					}
				}

				// With desc, paramValue and parameter all supplied, a function name matching a
				// public ProfileBuilder method invokes that method with the raw argument
				// expressions and sets the result to true.
				if (desc != null && paramValue != null && parameter != null)
				{
					ProfileBuilder pb = new ProfileBuilder();
					pb.desc = desc;
					pb.paramValue = paramValue;
					pb.parameter = parameter;
					var method = typeof(ProfileBuilder).GetMethod(name);
					if (method is object)
					{
						method.Invoke(pb, new object[] { args.Parameters });
						args.Result = true;
					}
				}
			};

			foreach (KeyValuePair<int, ParameterData> paramItem in Parameters)
			{
				// Parameters without an identifier cannot be referenced and are skipped.
				if (string.IsNullOrWhiteSpace(paramItem.Value.Identifier))
				{
					continue;
				}

				switch (paramItem.Value.ParameterType)
				{
					case nameof(GALVENO.StructModel.Detailing.Parameters.ParameterType.Expression):
						// A blank expression parameter is skipped unless expr itself is blank;
						// otherwise it is bound as a nested Expression over its text, which NCalc
						// evaluates when it is referenced.
						if (string.IsNullOrWhiteSpace(paramItem.Value.Value.ToString()) &&  (!string.IsNullOrWhiteSpace(paramItem.Value.Value.ToString()) || !(string.IsNullOrWhiteSpace(expr))))
						{
							continue;
						}

						result.Parameters[paramItem.Value.Identifier] = new Expression(string.Format(CultureInfo.InvariantCulture, "{0}", paramItem.Value.Value));
						break;
					case nameof(GALVENO.StructModel.Detailing.Parameters.ParameterType.Bool):
						bool b;
						// Bool and Int values that do not parse stay unbound, so referencing them
						// fails at evaluation; Int parses with the current culture and Float with
						// the invariant one.
						if (!bool.TryParse(paramItem.Value.ValueToString(), out b))
						{
							continue;
						}
						result.Parameters[paramItem.Value.Identifier] = b;
						break;
					case nameof(GALVENO.StructModel.Detailing.Parameters.ParameterType.Int):
						int i;
						if (!int.TryParse(paramItem.Value.ValueToString(), out i))
						{
							continue;
						}
						result.Parameters[paramItem.Value.Identifier] = i;
						break;
					case nameof(GALVENO.StructModel.Detailing.Parameters.ParameterType.Float):
						double d;
						if (!double.TryParse(paramItem.Value.ValueToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						{
							continue;
						}
						result.Parameters[paramItem.Value.Identifier] = d;
						break;
					case nameof(GALVENO.StructModel.Detailing.Parameters.ParameterType.String):
						// Strings are bound as they are.
						result.Parameters[paramItem.Value.Identifier] = paramItem.Value.ValueToString();
						break;
				}
			}

			return result;
		}

		/// <summary>
		/// Follows a queue of property names one level per call, matching public property names
		/// ignoring case, e.g. ["Cross", "Name"] reads item.Cross.Name into args.Result. Returns
		/// false when the queue is empty or a name is missing; a null intermediate value throws
		/// NullReferenceException.
		/// </summary>
		private static bool FindProperty(FunctionArgs args, Queue findProperty, object item)
		{
			if (findProperty.Count == 0)
			{
				return false;
			}
			string propName = (string)findProperty.Dequeue();

			foreach (PropertyInfo property in item.GetType().GetProperties())
			{
				//case insensitive compare
				if (property.Name.Equals(propName, StringComparison.InvariantCultureIgnoreCase))
				{
					if (findProperty.Count == 0)
					{
						args.Result = property.GetValue(item);
						return true;
					}
					else
						return FindProperty(args, findProperty, property.GetValue(item));
				}
			}
			return false;
		}

		private static int GetEnumValue(string s)
		{
			// Parses with the current culture; non-integer text throws FormatException.
			return Int32.Parse(s);
		}

		/// <summary>
		/// Dotted names go to Type.GetType, which returns null for types it cannot find. Bare names
		/// are looked up in the namespace and assembly of ConnectionCmdData and throw
		/// NotImplementedException when missing.
		/// </summary>
		private static Type GetEnumType(string typeName)
		{
			if (typeName.Contains('.'))
			{
				return Type.GetType(typeName);
			}

			var assemblyNamespace = typeof(ConnectionCmdData).Assembly;
			var namespaceName = typeof(ConnectionCmdData).Namespace;
			Type derivedType = assemblyNamespace.GetType(
				String.Format("{0}.{1}", namespaceName, typeName), false);
			if (derivedType == null) { throw new NotImplementedException("Can't find enum type"); }

			return derivedType;
		}

		/// <summary>
		/// Maps WeldType to WeldTypeCode member by member, with Butt becoming ButtWeld. Any other
		/// value throws NotImplementedException, which the Weld case of SetParamValue turns into a
		/// failure message.
		/// </summary>
		private static WeldTypeCode ConvertWeldType(WeldType weldType)
		{
			switch (weldType)
			{
				case WeldType.Fillet:
					return WeldTypeCode.Fillet;
				case WeldType.FilletAdvanced:
					return WeldTypeCode.FilletAdvanced;
				case WeldType.FilletConcave:
					return WeldTypeCode.FilletConcave;
				case WeldType.Butt:
					return WeldTypeCode.ButtWeld;
				case WeldType.PartialPenetration:
					return WeldTypeCode.PartialPenetration;
				default:
					throw new NotImplementedException();
			}
		}
	}
}
