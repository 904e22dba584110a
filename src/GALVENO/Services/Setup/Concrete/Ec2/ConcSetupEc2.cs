using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.NonConformity;

namespace GALVENO.Services.Setup.Concrete.Ec2
{
	/// <summary>
	/// Concrete calculation setup to EN 1992-1-1: one value per <see cref="SetupValue"/> (its Id
	/// is the enumeration value) and the national annex in use.
	/// </summary>
	public class ConcSetupEc2 : ICalculationSetup
	{
		/// <summary>Ids of the setup values; the national-annex values share this enumeration.</summary>
		public enum SetupValue
		{
			GammaConcrete,
			GammaSteel,
			FcConcrete,
			EcConcrete,
			Fyk,
			FsK,
			Fp01K,
			AlphaCC,
			AlphaCT,
			ESalpha,
			Epsilon02,
			Epsilon2,
			Epsilonc2_Un,
			Epsiloncu_a,
			Epsiloncu_un,
			Epsilons,
			EpsilonLE,
			K1_a,
			K1_un,
			K3,
			K4,
			KE,
			KFi,
			ShearCutStrutInclination,
			TorsionCutStrutInclination,
			ShearCompressionStrutInclination,
			AlphaFcm,
			Alpha2T,
			CuttedStirrups,
			AlphaCw,
			AlphaBeta,
			ShearCuttedStrutRatio,
			TorsionCuttedStrutRatio,
			KFAi_cr,
			ND_LatereneRuzneUhlyII_AnalMNk,
			ND_LatereneRuzneUhlyII_DiagMNk,
			ND_LatereneRuzneUhlyII_Epsc2_un,
			ND_LatereneRuzneUhlyII_Epscu_a,
			ND_LatereneRuzneUhlyII_Epscu_un,
			ND_M0zTestovania,
			ND_RankineKinkINapatieSNasOhyOnd,
			ND_RankineKinkINapatieSNasOhy,
			ND_NOSK_KapsaRandxALfaR,
			ND_NOSK_KapsaRandyALfaR,
			ND_NOSK_KapsaRandxBetaR,
			ND_NOSK_KapsaRandyBetaR,
			ND_NOSK_RovinaOhybuxRatioALfaR,
			ND_NOSK_RovinaOhybuyRatioALfaR,
			ND_NOSK_RovinaOhybuxRatioBetaR,
			ND_NOSK_RovinaOhybuyRatioBetaR,
			ND_NOSK_UhlovaDeformaciaAnal,
			ND_NOSK_UhlovaDeformaciaDiag,
			ND_NDCZ_Gamma_Inf,
			ND_NDCZ_J_ot,
			ND_NDCZ_J_tk,
			ND_NDCZ_R___50_tk,
			ND_NDCZ_R___tcube_tk,
			ND_NDCZ_K1_fcm,
			ND_NDCZ_SureqkFk,
			ND_NDCZ_SureqkFyk,
			ND_NDCZ_K1_ladzaHlohy,
			ND_NDDE_NDP_7,
			ND_NDDE_NDP_9,
			ND_NDDE_NDP_E_105_5,
			ND_NDDE_NDP_E_109_1,
			ND_NDDE_NDP_E_109_2_a,
			ND_NDDE_NDP_E_109_2_b,
			ND_NDDE_NDP_E_109_3_1,
			ND_NDDE_NDP_E_109_3_2a_1,
			ND_NDDE_NDP_E_109_3_2a_2,
			ND_NDDE_NDP_E_109_3_2b,
			ND_NDDE_NDP_E_109_4,
			ND_NDDE_NDP_E_109_5,
			ND_NDDE_NDP_E_109_6,
			ND_NDDE_NDP_E_109_7_a,
			ND_NDDE_NDP_E_109_7_b,
			ND_NDDE_NDP_E_109_8,
			ND_NDDE_NDP_E_109_9,
			ND_NDDE_NDP_E_109_10,
			ND_NDDE_NDP_E_109_11_a,
			ND_NDDE_NDP_E_109_11_b,
			ND_NDDE_NDP_NA_NA_E_2,
			ND_NDDE_NDP_NA_NA_E_3,
			ND_NDNO_DefaultNad,
			ND_NDAT_eta_lcc,
			ND_NDAT_eta_lct,
			ND_NDAT_k1,
			ND_NDAT_RO,
			ND_NDAT_RP,
			ND_NDAT_PC,
			ND_NDAT_PK,
			ND_NDAT_Pmc,
			ND_NDAT_Pmt,
			ND_NDAT_cM,
			ND_NDAT_cREP,
			ND_NDAT_Pv,
			ND_NDAT_kv,
			ND_NDAT_Pr,
			ND_NDAT_kr,
			ND_NDAT_PcsA,
			ND_NDAT_PctA,
			ND_NDAT_PctC,
			ND_NDAT_PctT,
			ND_NDAT_sus_fcd,
			ND_NDAT_sus_fsd,
			ND_NDAT_sus_Ka,
			ND_NDAT_PH2_CtPA_fsd,
			ND_NDAT_PH2_CtPA_fpd,
			ND_NDAT_PH2_CtPA_k1s,
			ND_NOSK_DefaultInternet,
			ND_NDAT_CheckCrossSection,
			ND_NDAT_MaxMLimitReached,
			ND_NDAT_ScsQkDecreasedQkpost,
			ND_NDHU_gamma_c,
			ND_NDHU_gamma_s,
			ND_NDHU_gamma_cE,
			ND_NDHU_alfacc,
			ND_NDHU_alfact,
			ND_NDHU_epsilon_c2,
			ND_NDHU_epsilon_c2un,
			ND_NDHU_epsilon_c3un,
			ND_NDHU_epsilon_cu2,
			ND_NDHU_epsilon_cu2un,
			ND_NDHU_epsilon_cu3un,
			ND_NDHU_alfa_k5,
			ND_NDHU_alfa_k6,
			ND_NDHU_epsilon_csmean,
			ND_NDHU_epsilon_uk,
			ND_NDHU_k1,
			ND_NDHU_k3,
			ND_NDHU_k4,
			ND_NDHU_k_coef,
			ND_NDHU_KFi,
			ND_NDHU_cot_theta,
			ND_NDHU_gamma,
			ND_NDHU_gamma1,
			ND_NDHU_gamma2,
			ND_NDHU_gamma3,
			ND_NDHU_gamma_d1,
			ND_NDHU_gamma_d2,
			ND_NDHU_gamma_d3,
			ND_NDHU_lambda,
			ND_NDHU_tau_rd1,
			ND_NDHU_tau_rd2,
			ND_NDHU_tau_rd3,
			ND_NDHU_k1_fcm,
			ND_NDHU_k_flange1,
			ND_NDHU_k_flange2,
			ND_NDHU_xi,
			ND_NDHU_f1,
			ND_NDHU_f2,
			ND_NDHU_f3,
			ND_NDHU_f4,
			ND_NDHU_f5,
			ND_NDHU_f6,
			ND_NDHU_x1,
			ND_NDHU_x2,
			ND_NDHU_NchFtk1,
			ND_NDHU_NchFtk2,
			ND_NDHU_NchFtk3,
			ND_NDHU_NchFtk4,
			ND_NDHU_NchFck1,
			ND_NDHU_NchFck2,
			ND_NDHU_NchFck3,
			ND_NDHU_NchFck4,
			ND_NDHU_NchSigma1,
			ND_NDHU_NchSigma2,
			ND_NDHU_NchSigma3,
			ND_NDHU_NchSigma4,
			ND_NDHU_NchSigma5,
			ND_NDHU_NchSigma6,
			ND_NDHU_K1,
			ND_NDHU_K2,
			ND_NDHU_K3,
			ND_NDHU_rohw_min,
			ND_NDHU_Long_k,
			ND_GENERAL_NDP_8_EXPOSURE_CLASSES,
			ND_GENERAL_NDP_3_CONCRETE_COVER,
			ND_GENERAL_alpha_cc,
			ND_GENERAL_gamma_I,
			ND_GENERAL_k1,
			ND_GENERAL_k2,
			ND_GENERAL_kR,
			ND_GENERAL_NDP_B5,
			ND_GENERAL_NDP_6_10_MIN_CAMBER,
			ND_GENERAL_NDP_7_4_ELECTRIC_PARAMETRES,
			ND_GENERAL_DEFAULT_NAD,
			ND_SL_k1,
			ND_SL_k2,
			ND_GENERAL_NDP_F1,
			ND_GENERAL_NDP_F2,
			ND_GENERAL_NDP_F3,
			ND_GENERAL_NDP_F4,
			ND_GENERAL_NDP_F5,
			ND_GENERAL_NDP_G1,
			ND_GENERAL_NDP_G2,
			ND_GENERAL_NDP_G3,
			ND_GENERAL_NDP_G4,
			ND_GENERAL_NDP_G5,
			ND_GENERAL_NDP_G6,
			ND_GENERAL_nMaxCycle,
			ND_GENERAL_RatioMinLimit,
			ND_GENERAL_RatioMaxLimit,
			ND_GENERAL_VariableLoading,
			ND_GENERAL_NDP_G5_4,
			ND_GENERAL_SUSPENSIONSTRAND_fpkII,
			ND_GENERAL_SUSPENSIONSTRAND_fpkIII,
			ND_GENERAL_SUSPENSIONSTRAND_SigmaMaxkIII,
			ND_GENERAL_SUSPENSIONSTRAND_Klambda,
			ND_GENERAL_SUSPENSIONSTRAND_alphaP,
			ND_GENERAL_NDP_EN_199911_Annex_6_6,
			ND_GENERAL_NDP_EN_199911_Annex_6_7,
			ND_GENERAL_NDP_EN_199911_Annex_6_8,
			ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflManual,
			ND_GENERAL_NDP_EN_199911_Annex_7_4_DeflReferToEN1990,
			ND_GENERAL_NDP_Json,
		}

		/// <summary>Defaults recommended by EN 1992-1-1 (2.4.2.4, 3.1.6); other values start empty.</summary>
		private static readonly Dictionary<SetupValue, object> Defaults = new Dictionary<SetupValue, object>
		{
			{ SetupValue.GammaConcrete, 1.5 },
			{ SetupValue.GammaSteel, 1.15 },
			{ SetupValue.AlphaCC, 1.0 },
			{ SetupValue.AlphaCT, 1.0 },
		};

		public ConcSetupEc2()
		{
			ValuesArray = Enum.GetValues(typeof(SetupValue)).Cast<SetupValue>()
				.Select(id => new SetupValueBase((int)id, Defaults.TryGetValue(id, out var value) ? value : null))
				.ToArray();
		}

		public SetupValueBase[] ValuesArray { get; }

		/// <summary>The national annex in use; null for none.</summary>
		public NadStrategy Nad { get; set; }

		/// <summary>The non-conformity issues the EN 1992 checks can raise.</summary>
		public INonConformitySetup NonConformity { get; set; }

		/// <summary>Puts every setup value back to its default.</summary>
		public void RestoreValues()
		{
			foreach (var value in ValuesArray)
				value.Restore();
		}

		/// <summary>Ids of the national values: the general ones and those whose name starts with one of the prefixes.</summary>
		internal static IEnumerable<int> NadValueIds(params string[] prefixes)
		{
			return Enum.GetValues(typeof(SetupValue)).Cast<SetupValue>()
				.Where(id => id.ToString().StartsWith("ND_GENERAL_", StringComparison.Ordinal) || prefixes.Any(p => id.ToString().StartsWith(p, StringComparison.Ordinal)))
				.Select(id => (int)id);
		}
	}
}
