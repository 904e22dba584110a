/*
 * Copies new parameter values onto existing parameter objects, matched by their Identifier.
 * UpdateParametersCommand exposes this as an ICommand. Execute casts its argument to
 * UpdateParametersCmdParam, calls UpdateParameters, and then raises CanExecuteChanged.
 */
using SyneLin.Common;
using SyneLin.Common.Parameters;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace ConModeler.ConnectionPlugIn.Service.Tools
{
	public class UpdateParametersCmdParam
    {
        public List<ParameterData> NewParamValues { get; set; }
        public IDictionary<int, ParameterData> Parameters { get; set; }
    }

    public class UpdateParametersCommand : ICommand
    {
        public bool CanExecute(object parameter)
        {
            return true;
        }

        public event EventHandler CanExecuteChanged;

        public void Execute(object arg)
        {
            var resPrmArg = arg as UpdateParametersCmdParam;

            UpdateParameters(resPrmArg);

            // The event is raised with a null sender and null args after every execution, even
            // when no value changed.
            CanExecuteChanged?.Invoke(null, null);
        }


        /// <summary>
        /// Returns true on every path that completes. A null Parameters or NewParamValues returns
        /// early with nothing changed, but arg itself must be non-null.
        /// </summary>
        public bool UpdateParameters(UpdateParametersCmdParam arg)
        {
            
            if (arg.Parameters == null)
            {
                // hm. No parameters initialized
                return true;
            }
            
            if (arg.NewParamValues == null)
            {
                // Without parameters there is nothing to change
                return true;
            }

            // ToDictionary throws if two parameters share an Identifier, so identifiers must be
            // unique across the dictionary's values.
            var userIdentablePrms = arg.Parameters.Values.ToDictionary(v => v.Identifier);

            foreach (var newParamValue in arg.NewParamValues)
            {
                // New values whose identifier has no match are skipped silently. Only Value is
                // copied, and the object held in arg.Parameters is changed directly.
                if (userIdentablePrms.TryGetValue(newParamValue.Identifier, out ParameterData paramPlg))
                {
                    paramPlg.Value = newParamValue.Value;
                }
             }
            return true;
        }
    }
}
