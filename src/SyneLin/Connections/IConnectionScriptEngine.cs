/*
 * A disposable script engine that evaluates expressions and reads scalar or array values from the
 * model. It also runs action scripts in a supplied context and returns the resulting
 * IConnectionModel.
 */
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;

namespace SyneLin.Connections
{
    public interface IConnectionScriptEngine : IDisposable
    {

		IScriptExecutionContext Context { get; }

		object Evaluate(string script);

		IConnectionModel Execute(IScriptExecutionContext context, string actionScript);

		object GetValueFromModel(string script);

		IEnumerable<T> GetArrayFromModel<T>(string script);
	}
}
