/*
 * Declares one lookup that turns a member label into a MemberInsertion value from the member
 * importer.
 */
using CSiLink.Services;
using PrideZa.BimApiLink;
using PrideZa.Plugin;
using System.Numerics;

namespace CSiLink.Utils
{
	internal interface IEccentricityHelper
	{
		PrideZa.CSiLink.Importers.MemberImporter.MemberInsertion GetAlignmentAndEccentricity(string memberLabel);
	}
}
