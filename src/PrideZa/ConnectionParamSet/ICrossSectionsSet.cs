/*
 * Declares five lookups, each taking an IStorage and returning a list of cross-section name
 * strings, one per section family.
 */
using System.Collections.Generic;
using SyneLin.MprlModel;

namespace PrideZa.ConnectionParamSet;

interface ICrossSectionsSet
{
	IList<string> CrossSectionNamesCHS(IStorage storage);

	IList<string> CrossSectionNamesL(IStorage storage);

	IList<string> CrossSectionNamesU(IStorage storage);

	IList<string> CrossSectionNamesRHS(IStorage storage);

	IList<string> CrossSectionNamesI(IStorage storage);
}
