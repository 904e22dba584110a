/*
 * Two static helpers for the builder with no shared state: one scales load-case factors throughout
 * a nested combination tree in place, the other writes an exception's message chain and its stack
 * trace as two error entries.
 */
using CI.ConcCalculations;
using CI.ServiceTypes;
using CI.ServicesCommon;
using CI.SingleCheckProject.Bridge;
using CI.StructuralElements.Section;
using GALVENO.StructModel.Loading;
using CI.TypeConformer;
using PrideZa.Diagnostics;
using Sentry;
using Sentry.Reflection;
using System;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
    public partial class RcsSectionBuilder
    {

        /// <summary>
        /// Scales factors in place: with factor 1.5, a load case at 2.0 becomes 3.0; nested
        /// combinations get the same factor, and locked load cases keep theirs.
        /// </summary>
        private static void RecursiveFactorize(ICombiInput combiInput, double factor)
        {
            foreach (ICombiItem ci in combiInput.CombiItems)
            {
                if (ci.CombiItemType == CombiItemType.Input)
                {
                    ICombiInput subCombiInput = ci as ICombiInput;
                    if (subCombiInput != null)
                    {
                        RecursiveFactorize(subCombiInput, factor);
                    }
                    // Input items never reach the load-case branch, even if the cast fails.
                    continue;
                }
                ILoadCase loadCase = ci as ILoadCase;
                if (ci.CombiItemType == CombiItemType.LoadCase && loadCase != null && !loadCase.IsActionLocked)
                {
                    ci.Factor = ci.Factor * factor;
                }
            }
        }

        private static void LogException(Exception e, string format)
        {
            Exception e2 = e;
            string exMessage = e.Message;
            // Walks the InnerException chain, folding each message into one string.
            while (e2 != null)
            {
                exMessage = string.Format(SyneLin.OpenModel.Resources.OpenModelStrings.SPACE, exMessage, e2.Message);
                e2 = e2.InnerException;
            }
            // The format gets an empty string or SHOW_DETAILS at index 0, and the text at index 1.
            cda4b1fff5f6daff4086eab24f9ed33f9.Error(string.Format(format, string.Empty, exMessage), null);
            cda4b1fff5f6daff4086eab24f9ed33f9.Error(string.Format(format, SyneLin.OpenModel.Resources.OpenModelStrings.SHOW_DETAILS, e.StackTrace), null);
        }

    }
}
