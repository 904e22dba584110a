/*
 * Looks up a template string by its Guid identifier.
 */
using System;

namespace PrideZa.SolutionRepository
{
	public interface ITemplateStorage
	{
		string GetTemplate(Guid temlateID);
	}

}
