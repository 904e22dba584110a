/*
 * Nested predicate holders for DRDResult, each storing a key (an int or a model object) and
 * exposing instance methods that test one result or model item against that key. A caller assigns
 * the public fields first and can then pass a method such as MatchesNodeValue as a Func predicate.
 * Each test reads the item's value through a Singletons holder on every call, and it reads the
 * stored field at call time, so changing a field changes later results. Most tests compare with
 * ==, but BondTypeFilter hands both values to a Matches call. Instances share no state apart from
 * the Singletons holders.
 */
using AnalysisModel;
using SyneLin.DRDesign;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	public abstract partial class DRDResult : IDisposable
	{
		/// <summary>
		/// Reads the node's value through InstanceHolder153 and compares it with ExpectedValue on
		/// every call. For example, with ExpectedValue 7 a node reading 7 passes and one reading 8
		/// fails. An int field defaults to 0, so a filter whose ExpectedValue was never set passes
		/// nodes that read 0.
		/// </summary>
		private sealed class NodeValueFilter2
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// Makes the same InstanceHolder153 comparison as NodeValueFilter2, against this instance's
		/// own ExpectedValue.
		/// </summary>
		private sealed class NodeValueMatcher
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// Makes the same InstanceHolder153 comparison as NodeValueFilter2, against this instance's
		/// own ExpectedValue.
		/// </summary>
		private sealed class NodeValueFinder
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// Makes the same InstanceHolder153 comparison as NodeValueFilter2, against this instance's
		/// own ExpectedValue.
		/// </summary>
		private sealed class NodeValueChecker
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// MatchesNodeDepth reads the node through InstanceHolder153.ReadId, the same read the
		/// value filters use, and compares it with ExpectedValue.
		/// </summary>
		private sealed class NodeDepthFilter
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeDepth(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		private sealed class NodeDepthMatcher
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeDepth(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// Both methods read through the same holder and compare with the one ExpectedValue, so for
		/// any node they return the same answer.
		/// </summary>
		private sealed class NodeTwoTestFilter
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> SecondNodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}

			internal bool MatchesSecondNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		private sealed class NodeMatchFilter
		{
			public int ExpectedValue;
			public Func<ResultNode, bool> NodeTest;

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}
		}

		/// <summary>
		/// The value read from the rbe is the first argument to InstanceHolder0388.Matches and
		/// BondType is the second, so that call decides what counts as a match.
		/// </summary>
		private sealed class BondTypeFilter
		{
			public int BondType;

			internal bool MatchesBondType(IRbe3 rbe)
			{
				return Singletons.InstanceHolder0388.Matches(Singletons.SingletonHolder0564.ReadValue(rbe), BondType);
			}
		}

		private sealed class Element1DValueFilter
		{
			public int ExpectedValue;
			public Func<ResultElement1D, bool> Element1DTest;

			internal bool MatchesElement1DValue(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// Both sides are read on each call: the shell's id through ShellIdHolder and the id from
		/// Element2D through Sentinel63. Element2D must be assigned before the first test.
		/// </summary>
		private sealed class Element2DShellFilter
		{
			public IFemElement2D Element2D;

			internal bool MatchesShellElement2D(Pshell shell)
			{
				return Singletons.ShellIdHolder.ReadId(shell) == Singletons.Sentinel63.ReadShellId(Element2D);
			}
		}

		/// <summary>
		/// Compares the material's id read through InstanceHolder803 with the id read from Shell
		/// through InstanceHolder0647. Shell must be set before use.
		/// </summary>
		private sealed class AnisotropicShellFilter
		{
			public Pshell Shell;

			internal bool MatchesAnisotropicShell(IMaterialAnisotropic material)
			{
				return Singletons.InstanceHolder803.ReadId(material) == Singletons.InstanceHolder0647.ReadId(Shell);
			}
		}

		private sealed class Element1DMatchFilter
		{
			public int ExpectedValue;
			public Func<ResultElement1D, bool> Element1DTest;

			internal bool MatchesElement1DValue(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// Groups several keys, and each method reads only one of them: ElementCode for the 1D and
		/// bush code tests, BaseElement for ContainsElementGroup, Element2D for the shell test, and
		/// ExpectedValue for the result-base test. Only the field that a method reads needs to be
		/// set.
		/// </summary>
		private sealed class Element1DSelectionFilter
		{
			public int ElementCode;
			public IAnalysisElemBase BaseElement;
			public IFemElement2D Element2D;
			public int ExpectedValue;

			internal bool MatchesElement1DCode(IFemElement1D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesBushElementCode(IConcreteReinforcementBushElement bushElement)
			{
				return Singletons.InstanceHolder803.ReadId(bushElement) == ElementCode;
			}

			/// <summary>
			/// The pair is a struct copy, so passing it by ref to GetValue cannot change the
			/// caller's entry. The list is searched through Enumerable.Contains, typed as
			/// IAnalysisElemBase, with the default equality comparer. For example, a group holding
			/// [a, b] returns true when BaseElement is b.
			/// </summary>
			internal bool ContainsElementGroup(KeyValuePair<int, IList<IFemElement1D>> pair)
			{
				return Singletons.InstanceHolder0034.GetValue(ref pair).Contains<IAnalysisElemBase>(BaseElement);
			}

			internal bool MatchesShellElement2D(Pshell shell)
			{
				return Singletons.ShellIdHolder.ReadId(shell) == Singletons.Sentinel63.ReadShellId(Element2D);
			}

			internal bool MatchesElement1DCodeAlternate(IFemElement1D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesElement1DBaseValue(ResultElement1DBase element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// ElementCode is compared with the GetTendonModel result for a reinforcement. Shell is
		/// used only by the anisotropic material test.
		/// </summary>
		private sealed class ReinforcementShellFilter
		{
			public int ElementCode;
			public Pshell Shell;

			internal bool MatchesReinforcement2D(IReinforcement2D reinforcement)
			{
				return Singletons.InstanceHolder0675.GetTendonModel(reinforcement) == ElementCode;
			}

			internal bool MatchesAnisotropicShell(IMaterialAnisotropic material)
			{
				return Singletons.InstanceHolder803.ReadId(material) == Singletons.InstanceHolder0647.ReadId(Shell);
			}
		}

		/// <summary>
		/// Both methods read through SingletonHolder0356 and compare with the same ExpectedValue,
		/// so they give identical answers.
		/// </summary>
		private sealed class Element2DPairFilter
		{
			public int ExpectedValue;
			public Func<ResultElement2D, bool> Element2DTest;
			public Func<ResultElement2D, bool> SecondElement2DTest;

			internal bool MatchesElement2DValue(ResultElement2D element)
			{
				return Singletons.SingletonHolder0356.ReadId(element) == ExpectedValue;
			}

			internal bool MatchesSecondElement2DValue(ResultElement2D element)
			{
				return Singletons.SingletonHolder0356.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// ElementCode serves the tests on model elements, both the poly and the plain 2D kinds.
		/// ExpectedValue serves the two result-element tests, which are identical.
		/// </summary>
		private sealed class Element2DPolyFilter
		{
			public int ElementCode;
			public int ExpectedValue;

			internal bool MatchesPolyElement2D(IFemElement2DPoly element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesElement2DValue(ResultElement2D element)
			{
				return Singletons.SingletonHolder0356.ReadId(element) == ExpectedValue;
			}

			internal bool MatchesFemElement2DCode(IFemElement2D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesElement2DValueAlternate(ResultElement2D element)
			{
				return Singletons.SingletonHolder0356.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// Compares the result element's value, read through Element3DIdHolder, with ExpectedValue.
		/// </summary>
		private sealed class Element3DValueFilter
		{
			public int ExpectedValue;
			public Func<ResultElement3D, bool> Element3DTest;

			internal bool MatchesElement3DValue(ResultElement3D element)
			{
				return Singletons.Element3DIdHolder.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// ElementCode applies to the 3D model elements, read through InstanceHolder803.
		/// ExpectedValue applies to the 3D result elements.
		/// </summary>
		private sealed class Element3DSelectionFilter
		{
			public int ElementCode;
			public int ExpectedValue;

			internal bool MatchesElement3DCode(IFemElement3D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesElement3DValue(ResultElement3D element)
			{
				return Singletons.Element3DIdHolder.ReadId(element) == ExpectedValue;
			}
		}

		private sealed class Element3DMatchFilter
		{
			public int ExpectedValue;
			public Func<ResultElement3D, bool> Element3DTest;

			internal bool MatchesElement3DValue(ResultElement3D element)
			{
				return Singletons.Element3DIdHolder.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// Compares a 3D element node's value, read through Holder36, with Code3D. Code3D is 0 if
		/// never assigned.
		/// </summary>
		private sealed class Node3DValueFilter
		{
			public int Code3D;

			internal bool MatchesNode3DCode(ResultElement3DNode node)
			{
				return Singletons.Holder36.ReadId(node) == Code3D;
			}
		}

		/// <summary>
		/// Keeps separate keys so that one instance can test three kinds of item. For example, with
		/// ElementCode 4 and Element3DCode 9, a 2D element reading 9 fails while a 3D element
		/// reading 9 passes.
		/// </summary>
		private sealed class Element3DCombinedFilter
		{
			public int ElementCode;
			public int Element3DCode;
			public int ExpectedValue;

			internal bool MatchesElement2DCode(IFemElement2D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == ElementCode;
			}

			internal bool MatchesElement3DCode(IFemElement3D element)
			{
				return Singletons.InstanceHolder803.ReadId(element) == Element3DCode;
			}

			internal bool MatchesElement3DValue(ResultElement3D element)
			{
				return Singletons.Element3DIdHolder.ReadId(element) == ExpectedValue;
			}
		}

		private sealed class Node3DMatchFilter
		{
			public int Code3D;

			internal bool MatchesNode3DCode(ResultElement3DNode node)
			{
				return Singletons.Holder36.ReadId(node) == Code3D;
			}
		}

		/// <summary>
		/// One ExpectedValue is shared by all five checks, even though the reads differ. Nodes go
		/// through InstanceHolder153, 1D elements through SelfInstanceHolder072, and bonds and 2D
		/// elements through SingletonHolder0356.
		/// </summary>
		private sealed class ResultFilter
		{
			public int ExpectedValue;
			public Func<ResultElement1D, bool> Element1DTest;
			public Func<ResultNode, bool> NodeTestFirst;
			public Func<ResultNode, bool> NodeTestSecond;
			public Func<ResultBondElement2D, bool> BondTest;
			public Func<ResultElement2D, bool> Element2DTest;

			internal bool MatchesElement1DValue(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == ExpectedValue;
			}

			internal bool MatchesNodeValue(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}

			internal bool MatchesNodeValueAlternate(ResultNode node)
			{
				return Singletons.InstanceHolder153.ReadId(node) == ExpectedValue;
			}

			internal bool MatchesBondValue(ResultBondElement2D bond)
			{
				return Singletons.SingletonHolder0356.ReadId(bond) == ExpectedValue;
			}

			internal bool MatchesElement2DValue(ResultElement2D element)
			{
				return Singletons.SingletonHolder0356.ReadId(element) == ExpectedValue;
			}
		}

		/// <summary>
		/// The same Code is compared through a different holder for each type: InstanceHolder0965
		/// for bush elements and SingletonHolder1383 for 1D elements.
		/// </summary>
		private sealed class BushElementFilter2
		{
			public int Code;

			internal bool MatchesBushElementCode(IConcreteReinforcementBushElement bushElement)
			{
				return Singletons.InstanceHolder0965.ReadId(bushElement) == Code;
			}

			internal bool MatchesElement1DCode(IFemElement1D element)
			{
				return Singletons.SingletonHolder1383.ReadId(element) == Code;
			}
		}

		/// <summary>
		/// Every method reads the bound element's id again on each call instead of keeping it, so
		/// reassigning Element1D changes what later calls match. Matching is by id, so a different
		/// object with the same id also passes.
		/// </summary>
		private sealed class Element1DBinding
		{
			public ResultElement1D Element1D;

			internal bool MatchesElement1DReference(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == Singletons.SelfInstanceHolder072.ReadId(Element1D);
			}

			internal bool MatchesElement1DReferenceAlternate(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == Singletons.SelfInstanceHolder072.ReadId(Element1D);
			}

			internal bool MatchesElement1DReferenceSecond(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == Singletons.SelfInstanceHolder072.ReadId(Element1D);
			}

			internal bool MatchesElement1DReferenceThird(ResultElement1D element)
			{
				return Singletons.SelfInstanceHolder072.ReadId(element) == Singletons.SelfInstanceHolder072.ReadId(Element1D);
			}
		}

		private sealed partial class Element2DBinding
		{
			/// <summary>
			/// System.Tuple is immutable, so changing either node means assigning a new tuple.
			/// </summary>
			public Tuple<ResultNode, ResultNode> NodePair;
		}
	}
}
