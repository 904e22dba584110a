/*
 * Runs one auto-design calculation and reports the messages it raises. GetAutoDesignData checks
 * the input parameter's type, hands the command data to the subclass's CalculateAutoDesign, and
 * packs the result with the collected issues into AutoDesignData. While calculating, a subclass
 * records text through AddWarningNonConformity and AddInfoNonConformity. Each list that is not
 * empty becomes one OperationWarning, stamped with the operation id taken from the command data.
 */
using CI.ApplicationSettings.PreDesign;
using GALVENO.Services.NonConformity;
using ConModeler.Properties;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.NonConformity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.ConnectionChecks.Service.AutoDesign
{
	public abstract class AutoDesignStrategyBase<TData, TParam> : IAutoDesignStrategy
		where TData : class, IConnectionCmdData
		where TParam : class
	{
		protected readonly IAutoDesignSettings autoDesignSettings;
		protected readonly IAutoDesignInput autoDesignInput;

		private IList<string> WarningNonConformities { get; set; } = new List<string>();
		private IList<string> InfoNonConformities { get; set; } = new List<string>();
		/// <summary>
		/// Stays int.MinValue when the parameter is not an ICommandData&lt;TData&gt;, and any
		/// issues then carry that id.
		/// </summary>
		private int OperationID { get; set; } = int.MinValue;

		protected AutoDesignStrategyBase(IAutoDesignSettings autoDesignSettings, IAutoDesignInput autoDesignInput)
		{
			this.autoDesignSettings = autoDesignSettings;
			this.autoDesignInput = autoDesignInput;
		}

		public IAutoDesignData GetAutoDesignData(IAutoDesignInput autoDesignInput)
		{
			try
			{
				// Uses the method's parameter, not the stored autoDesignInput field. A Parameter
				// that is not a TParam, including null, fails here before any calculation runs.
				if (!(autoDesignInput.Parameter is TParam))
				{
					throw new InvalidOperationException(SyneLin.Connections.Properties.Resources.PreDesign_UknownParam);
				}

				var data = CalculateDataInternal(autoDesignInput);
				// Must run after the calculation, because the subclass adds its messages and
				// OperationID is set there. Swapping the two would drop those messages.
				var nonConformities = GetNonConformityIssues();

				return new AutoDesignData(data, nonConformities);
			}
			catch (Exception)
			{
				throw;
			}
		}

		private IList<INonConformityIssue> GetNonConformityIssues()
		{
			IList<INonConformityIssue> nonConformityIssues = new List<INonConformityIssue>();

			OperationWarning warningNonConformityIssue = GetWarningNonConformityIssue();
			OperationWarning infoNonConformityIssue = GetInfoNonConformityIssue();

			if (warningNonConformityIssue != null)
			{
				nonConformityIssues.Add(warningNonConformityIssue);
			}

			if (infoNonConformityIssue != null)
			{
				nonConformityIssues.Add(infoNonConformityIssue);
			}

			return nonConformityIssues;
		}

		protected void AddWarningNonConformity(string message)
		{
			WarningNonConformities.Add(message);
		}

		protected void AddInfoNonConformity(string message)
		{
			InfoNonConformities.Add(message);
		}

		private TData CalculateDataInternal(IAutoDesignInput autoDesignInput)
		{
			TData result = null;

			// A parameter that passes the TParam check but is not an ICommandData<TData> skips the
			// calculation and yields null data.
			if (autoDesignInput.Parameter is ICommandData<TData> autoDesignParameter)
			{
				OperationID = autoDesignParameter.MyData.OperationId;
				result = CalculateAutoDesign(autoDesignParameter.MyData);
			}

			return result;
		}

		#region NonConformityIssue

		private OperationWarning GetWarningNonConformityIssue()
		{
			if (!WarningNonConformities.Any())
			{
				return null;
			}

			return CreateWarningNonConformityIssue();
		}

		private OperationWarning GetInfoNonConformityIssue()
		{
			if (!InfoNonConformities.Any())
			{
				return null;
			}

			return CreateInfoNonConformityIssue();
		}

		private OperationWarning CreateWarningNonConformityIssue()
		{
			OperationWarning nonConformity = new OperationWarning(Resources.AD_AutomaticDesignIsNotPossible)
			{
				OperationId = OperationID,
				Details = string.Join(Environment.NewLine, WarningNonConformities)
			};
			return nonConformity;
		}

		private OperationWarning CreateInfoNonConformityIssue()
		{
			OperationWarning nonConformity = new OperationWarning(Resources.AD_AutomaticDesignCanHaveBadResults)
			{
				OperationId = OperationID,
				Details = string.Join(Environment.NewLine, InfoNonConformities)
			};
			return nonConformity;
		}

		#endregion NonConformityIssue

		protected abstract TData CalculateAutoDesign(TData commandData);
	}
}
