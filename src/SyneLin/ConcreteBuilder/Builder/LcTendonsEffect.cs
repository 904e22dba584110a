/*
 * Collects prestressing effects per construction stage and turns them into internal forces per
 * load case. Each stage is mapped to its first load case of subtype Axial. Tendon stresses go into
 * one LcEffect per such load case, and manually supplied permanent forces are kept in a separate
 * dictionary. LcEffect sums the primary forces of each tendon bar whose tendon has a recorded
 * stress, and it caches that total until another stress is added. Both add methods silently ignore
 * a stage that has no Axial load case.
 */
using CI;
using CI.Common;
using CI.Common.Prestress;
using static GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ReinforcedSection.Prestress.PrestressSetup;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.StructModel.Libraries.ConstructionStage;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.ConcreteBuilder.Builder
{
	/// <summary>
	/// Vycisleni a prirazeni reakci na sipky natahovani
	/// </summary>
	internal class LcTendonsEffect
	{
		/// <summary>
		/// Pairs one tendon with the stress most recently recorded for it in a load case.
		/// </summary>
		private class TendonEffect
		{
			private ITendon tendon;
			private double stress;
			public TendonEffect(ITendon tendon, double effect)
			{
				this.tendon = tendon;
				this.stress = effect;
			}

			internal ITendon Tendon => tendon;

			internal double Stress
			{
				get => stress;
				set { stress = value; }
			}
		}

		/// <summary>
		/// Holds the tendon stresses for one load case and the cached sum of their primary forces;
		/// a null totalEffect means the sum must be rebuilt.
		/// </summary>
		private class LcEffect
		{
			private ILoadCase loadCase;
			private IList<TendonEffect> tendonEffects;
			private InternalForce totalEffect;
			private IDictionary<ITendonBar, ITendonPosition> tendons;

			public LcEffect(ILoadCase loadCase, IDictionary<ITendonBar, ITendonPosition> tendons)
			{
				this.tendons = tendons;
				this.loadCase = loadCase;
				this.tendonEffects = new List<TendonEffect>(); //geometry of one tendon member can be splited -> multiple tendons effect values
				this.totalEffect = null;
			}

			internal void AddTendonEffect(ITendon tendon, double effect)
			{

				// A second stress for the same tendon replaces the first instead of being added,
				// so the last call wins.
				var tsl = tendonEffects.FirstOrDefault(te => te.Tendon == tendon);
				if (tsl == null)
				{
					tsl = new TendonEffect(tendon, effect);
					tendonEffects.Add(tsl);
				}
				else
					tsl.Stress = effect;
				// Clears the cache so the next GetTotalEffect includes the new stress.
				totalEffect = null;
			}

			/// <summary>
			/// Vraci efekt od predpeti na lc - totalni vnitrni sily      
			/// </summary>
			/// <returns></returns>
			internal InternalForce GetTotalEffect()
			{
				if (totalEffect == null)
					Calculate();
				return totalEffect;
			}


			/// <summary>
			/// Walks every tendon bar rather than every recorded stress. A tendon split into
			/// several bars therefore contributes its stress through each bar, and bars whose
			/// tendon has no stress add nothing. If no stresses match, the result is an
			/// InternalForce with nothing added.
			/// </summary>
			private void Calculate()
			{
				totalEffect = new InternalForce();

				foreach (var td in tendons)
				{
					var ri = td.Key;
					var tnd = td.Value.Tendon;
					var tsl = tendonEffects.FirstOrDefault(te => te.Tendon == tnd);
					if (tsl != null)
					{
						var intForce = PrimaryForcesSupport.PrimaryForces(ri as ITendonBar, tsl.Stress);
						totalEffect.AddAssign(intForce);
					}
				}
			}

		}

		/// <summary>
		/// Every LcEffect created here receives this same bar-to-position dictionary.
		/// </summary>
		private IDictionary<ITendonBar, ITendonPosition> tendons;
		private System.Collections.Generic.IEnumerable<IConstructionStage> stages;
		private IDictionary<ILoadCase, LcEffect> lcEffects;
		private IDictionary<ILoadCase, InternalForce> lcTendonForcesPermLoad;

		//constructor
		public LcTendonsEffect(
				IDictionary<ITendonBar, GALVENO.Concrete.SingleCheckProject.Builder.RcsSectionBuilder.ITendonPosition> tendons
				, System.Collections.Generic.IEnumerable<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> stages)
		{
			this.tendons = tendons;
			this.stages = stages;


			this.lcEffects = new Dictionary<ILoadCase, LcEffect>();
			this.lcTendonForcesPermLoad = new Dictionary<ILoadCase, InternalForce>();
		}

		/// <summary>
		/// 1 tendon a 2 stages
		/// </summary>
		/// <param name="stage"></param>
		/// <param name="tendon"></param>
		/// <param name="effect"></param>
		internal void AddTendonEffect(IConstructionStage stage, ITendon tendon, double effect)
		{
			var lc = GetLc(LoadCaseSubType.Axial, stage);
			if (lc == null)
				return;

			LcEffect eff = GetEffect(lc);
			eff.AddTendonEffect(tendon, effect);
		}

		/// <summary>
		/// manual load from InternalForces of CS
		/// 1 tendon a 2 stages
		/// </summary>
		/// <param name="stage"></param>
		/// <param name="load"></param>
		internal void AddTendonForcesPermLoad(IConstructionStage stage, InternalForce load)
		{
			var lc = GetLc(LoadCaseSubType.Axial, stage);
			if (lc == null)
				return;


			// A later call for a stage with the same Axial load case overwrites the earlier load.
			if (lcTendonForcesPermLoad.ContainsKey(lc))
				lcTendonForcesPermLoad[lc] = load;
			else
				lcTendonForcesPermLoad.Add(lc, load);
		}

		/// <summary>
		/// Vraci efekt od predpeti na lc - totalni vnitrni sily      
		/// </summary>
		/// <param name="loadCase"></param>
		/// <returns></returns>
		internal InternalForce GetTotalLcEffect(ILoadCase loadCase)
		{
			// An unknown load case gets an empty LcEffect, which is created and cached, so it
			// yields a new InternalForce with nothing added.
			var eff = GetEffect(loadCase);
			if (eff == null)
				return new InternalForce();
			return eff.GetTotalEffect();
		}

		/// <summary>
		/// vraci manualni zatizeni z tendonu
		/// </summary>
		/// <param name="loadCase"></param>
		/// <returns></returns>
		internal InternalForce GetTendonForcesPermLoad(ILoadCase loadCase)
		{
			// Unlike GetTotalLcEffect, this returns null for a missing entry instead of an empty
			// force, so callers must check the result.
			if (loadCase == null)
				return null;
			if (lcTendonForcesPermLoad.TryGetValue(loadCase, out InternalForce f))
				return f;
			return null;
		}

		/// <summary>
		/// Returns null when the stage has no load case of this subtype.
		/// </summary>
		private ILoadCase GetLc(LoadCaseSubType subType, IConstructionStage stage)
		{
			return stage.LoadCases.FirstOrDefault(lc => lc.Type == subType);
		}


		private LcEffect GetEffect(ILoadCase loadCase)
		{
			if (!lcEffects.TryGetValue(loadCase, out LcEffect e))
			{
				e = new LcEffect(loadCase, tendons);
				lcEffects.Add(loadCase, e);
			}
			return e;
		}
	}
}
