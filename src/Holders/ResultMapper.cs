/*
 * Turns the concrete check results of one section into the output check-result model, and looks up
 * and converts non-conformity issues by id. BuildSectionResult walks the section's extremes, asks
 * the project for a result provider per extreme, and sorts each provided item by runtime type: a
 * check list is turned into one check result per list, with its combinations converted one by one.
 * The overloaded ConvertResult methods pick the target class for each result type, call FillBase
 * for the fields all results share, and then copy the fields of that type. The Fill helpers and
 * the Convert enum mappers are shared by every path, and most of them leave the target as it was
 * when the source is null.
 */
using System;
namespace Holders
{
    /// <summary>
    /// Stateless mapper: every method is static and builds or fills only the objects it is given,
    /// so calls may come in any order and share no state between them.
    /// </summary>
    static internal class ResultMapper
    {
        /// <summary>
        /// Builds one section result holding one check-results entry per extreme of the section.
        /// Within each extreme, every check list the provider yields becomes one check result, plus
        /// a matching overall item that is read from the first stored combination.
        /// </summary>
        static internal global::SyneLin.OpenModel.Concrete.CheckResult.SectionConcreteCheckResult BuildSectionResult(global::GALVENO.Concrete.SingleCheckProject.SingleCheckProject project, global::GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
        {
            // Created before the loop and returned at the end, so a section with no extremes still
            // yields an empty result rather than null.
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.SectionConcreteCheckResult();
            // A value read from the section is stored on the result before any extreme is
            // processed.
            SingletonHolder022.Invoke(result, Holder095.Invoke(section));
            // The extremes come from the section viewed as ISectionBase; the `as` cast gives null
            // when the section does not implement that interface.
            System.Collections.Generic.IEnumerator<global::GALVENO.Services.Concrete.ServicePoint.ISectionExtremeBase> extremes = Accessor01.Invoke(SingletonHolder096.Invoke(section as global::GALVENO.Services.Concrete.ServicePoint.ISectionBase));
            // The finally block below releases the extremes enumerator even when a conversion
            // throws part way through.
            try
            {
                // One pass per extreme. State is not carried between passes: each pass makes its
                // own provider, results container and overall object.
                while (InstanceHolder061.Invoke(extremes)) {
                    var extreme = Holder094.Invoke(extremes);
                    // The provider is looked up from the project for this extreme, with a false
                    // flag passed; a null provider is allowed and leaves this extreme's entry
                    // empty.
                    var provider = SingletonHolder069.Invoke(Accessor02.Invoke(project), extreme, false);
                    // The two containers are created for every extreme, even when no provider is
                    // found, so the call below always has an entry to attach.
                    var checkResults = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResults();
                    var overall = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultOverall();
                    // The overall object is linked to the container before any check is added, so
                    // later additions to the overall are seen through the container.
                    Holder0672.Invoke(checkResults, overall);
                    if (provider != null)
                    {
                        var items = Accessor03.Invoke(provider);
                        try
                        {
                            while (InstanceHolder061.Invoke(items)) {
                                var item = Accessor04.Invoke(items);
                                // Items are sorted by runtime type. A check list is tried first,
                                // and only an item that is not a check list is tried as a single
                                // combination.
                                var checkList = item as GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks;
                                if (checkList != null)
                                {
                                    // The list's concrete class decides the result type. Classes
                                    // with no mapping, such as deflection, give no value, and the
                                    // Call test below then decides whether a result is built.
                                    global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType? checkType = GetCheckResultType(checkList);
                                    if (InstanceHolder0622.Call(ref checkType))
                                    {
                                        // One check result stands for the whole list, and each
                                        // converted combination of the list is stored inside it.
                                        var checkResult = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResult();
                                        InstanceHolder0562.Invoke(checkResult, InstanceHolder0792.Call(ref checkType));
                                        // Combinations are walked in the order the list gives
                                        // them. That order is kept for all of them except the one
                                        // that matches the list's Holder0912 value.
                                        foreach (var combi in Holder1122.Invoke(checkList))
                                        {
                                            // A separate copy of the loop variable, used both for
                                            // converting and for comparing against the list's
                                            // Holder0912 value.
                                            var oneCombi = combi;
                                            // Combination types that ConvertResult does not
                                            // handle, and deflection results, convert to null and
                                            // are skipped without adding anything.
                                            var converted = ConvertResult(oneCombi);
                                            if (converted != null)
                                            {
                                                // Reference comparison against the list's Holder0912
                                                // value. The matching combination goes to Holder088
                                                // with index 0, and every other one goes to
                                                // InstanceHolder133, so the match can hold the slot
                                                // that the overall item reads at index 0 below.
                                                if (oneCombi == Holder0912.Invoke(checkList))
                                                {
                                                    Holder088.Invoke(Sentinel01.Invoke(checkResult), 0, converted);
                                                }
                                                else
                                                {
                                                    InstanceHolder133.Invoke(Sentinel01.Invoke(checkResult), converted);
                                                }
                                            }
                                        }

                                        // The overall item is built only after all combinations of
                                        // the list are stored, because its values come from the
                                        // stored collection.
                                        var overallItem = InstanceHolder0412.Call();
                                        // The overall item gets a value taken from the finished
                                        // check result.
                                        Holder1322.Invoke(overallItem, SingletonHolder049.Invoke(checkResult));
                                        // The count decides between two cases. A positive count
                                        // means the values are read from entry 0. A count of 0,
                                        // for example when every combination converted to null,
                                        // gives NaN and ExceptionOccurred.
                                        if (InstanceHolder1102.Invoke(Sentinel01.Invoke(checkResult)) > 0)
                                        {
                                            // Both the value and the check outcome come from the
                                            // same entry 0, so a change to what is stored first
                                            // changes the overall figures for the whole list.
                                            InstanceHolder0232.Invoke(overallItem, InstanceHolder058.Invoke(Holder110.Invoke(Sentinel01.Invoke(checkResult), 0)));
                                            Holder053.Invoke(overallItem, InstanceHolder071.Invoke(Holder110.Invoke(Sentinel01.Invoke(checkResult), 0)));
                                        }
                                        else
                                        {
                                            // NaN marks a missing value rather than a real 0, and
                                            // ExceptionOccurred marks the list as failed for that
                                            // reason.
                                            InstanceHolder0232.Invoke(overallItem, double.NaN);
                                            Holder053.Invoke(overallItem, global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ExceptionOccurred);
                                        }

                                        // The item is added to the overall object linked at the
                                        // start of this extreme, and the check result goes into
                                        // the container, so both grow by one per accepted list.
                                        SingletonHolder141.Invoke(Holder0322.Invoke(overall), overallItem);
                                        Sentinel78.Invoke(Holder092.Invoke(checkResults), checkResult);
                                    }

                                }
                                else
                                {
                                    // Reached only when the item is not a check list. Here one
                                    // combination stands on its own and produces its own check
                                    // result.
                                    var singleCombi = item as GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase;
                                    if (singleCombi != null)
                                    {
                                        // This overload of GetCheckResultType returns no type for
                                        // any input, so this branch builds a result only if
                                        // InstanceHolder0622 accepts that empty value.
                                        global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType? singleType = GetCheckResultType(singleCombi);
                                        if (InstanceHolder0622.Call(ref singleType))
                                        {
                                            var singleResult = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResult();
                                            InstanceHolder0562.Invoke(singleResult, InstanceHolder0792.Call(ref singleType));
                                            // Conversion uses the same type dispatch as list
                                            // members; a null conversion leaves this item without
                                            // any result or overall entry.
                                            var singleConverted = ConvertResult(singleCombi);
                                            if (singleConverted != null)
                                            {
                                                // The comparison uses the checkList variable, which
                                                // is null in this branch because the item failed the
                                                // check-list cast.
                                                if (singleCombi == Holder0912.Invoke(checkList))
                                                {
                                                    Holder088.Invoke(Sentinel01.Invoke(singleResult), 0, singleConverted);
                                                }
                                                else
                                                {
                                                    InstanceHolder133.Invoke(Sentinel01.Invoke(singleResult), singleConverted);
                                                }

                                                // Same overall rule as for lists: values come from
                                                // entry 0 when the count is positive, and otherwise
                                                // NaN and ExceptionOccurred are used.
                                                var singleOverallItem = InstanceHolder0412.Call();
                                                Holder1322.Invoke(singleOverallItem, SingletonHolder049.Invoke(singleResult));
                                                if (InstanceHolder1102.Invoke(Sentinel01.Invoke(singleResult)) > 0)
                                                {
                                                    InstanceHolder0232.Invoke(singleOverallItem, InstanceHolder058.Invoke(Holder110.Invoke(Sentinel01.Invoke(singleResult), 0)));
                                                    Holder053.Invoke(singleOverallItem, InstanceHolder071.Invoke(Holder110.Invoke(Sentinel01.Invoke(singleResult), 0)));
                                                }
                                                else
                                                {
                                                    InstanceHolder0232.Invoke(singleOverallItem, double.NaN);
                                                    Holder053.Invoke(singleOverallItem, global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ExceptionOccurred);
                                                }

                                                SingletonHolder141.Invoke(Holder0322.Invoke(overall), singleOverallItem);
                                                Sentinel78.Invoke(Holder092.Invoke(checkResults), singleResult);
                                            }

                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // The items sequence may or may not need releasing, so the `as` test
                            // decides whether Accessor05 is called.
                            System.IDisposable disposable = items as System.IDisposable;
                            if (disposable != null)
                            {
                                Accessor05.Invoke(disposable);
                            }
                        }
                    }

                    // Runs once per extreme whether a provider was found or not, so extremes
                    // without results still get an empty container in the section result.
                    Accessor06.Invoke(SingletonHolder103.Invoke(result), checkResults);
                }
            }
            finally
            {
                // The null test covers the case where the extremes getter produced no enumerator;
                // otherwise Accessor05 releases it.
                if (extremes != null)
                {
                    Accessor05.Invoke(extremes);
                }
            }

            return result;
        }
        /// <summary>
        /// Returns null when the setup has no issue for the id. Otherwise it returns a new issue
        /// with its fields filled and the id set.
        /// </summary>
        static internal global::SyneLin.OpenModel.Message.NonConformityIssue BuildNonConformityIssue(System.Guid issueId, global::GALVENO.Services.Setup.ICalculationSetup setup)
        {
            // The issue is looked up in a collection taken from the setup, by the given id.
            var issue = SingletonHolder118.Invoke(InstanceHolder1032.Invoke(setup), issueId);
            if (issue == null)
            {
                return null;
            }

            var result = new global::SyneLin.OpenModel.Message.NonConformityIssue();
            // The `as` cast gives null for an issue of another class, and FillNonConformityIssue
            // then returns without writing, leaving only the id set below.
            FillNonConformityIssue(issue as global::GALVENO.Services.NonConformity.NonConformityIssue, result);
            // The id is written after the fill, so the caller's id is the one kept on the result.
            InstanceHolder015.Invoke(result, issueId);
            return result;
        }

        /// <summary>
        /// Dispatches on the runtime type of the combination to the matching typed overload.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(global::GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase combi)
        {
            // The tests run left to right and the first match wins, so a class that passes two
            // tests takes the earlier branch. Any class not listed gives null, which callers treat
            // as "skip this combination".
            return combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessOneCombiEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessOneCombiEC2) : combi is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2 ? ConvertResult(combi as GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2) : null;
        }

        /// <summary>
        /// Response combination. Only FillBase and FillResponse write to it, and FillResponse
        /// copies nothing, so the result carries just the shared base fields.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultResponseEc2();
            // A null combination returns null, so callers skip it. The same guard opens every
            // typed overload below.
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillResponse(combi, result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Diagram-capacity combination. FillDiagramCapacity copies the three sets of internal
        /// forces and maps the check method.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultDiagramCapacityEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillDiagramCapacity(combi, result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Shear combination. Its fields are copied one to one after FillBase, and FillShear adds
        /// nothing of its own.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultShearEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillShear(combi, result);
                // The six Invoke pairs each read one value from the combination and write it to
                // the result. Their order does not matter, because each touches a different pair
                // of members.
                Sentinel50.Invoke(result, Accessor07.Invoke(combi));
                Holder0382.Invoke(result, SingletonHolder015.Invoke(combi));
                InstanceHolder037.Invoke(result, InstanceHolder0682.Invoke(combi));
                Holder0722.Invoke(result, Accessor08.Invoke(combi));
                InstanceHolder0262.Invoke(result, Accessor09.Invoke(combi));
                InstanceHolder016.Invoke(result, Accessor10.Invoke(combi));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Torsion combination. After FillBase, the copies below include one value that is read
        /// through the combination's internal-force object from InstanceHolder0092.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultTorsionEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillTorsion(combi, result);
                // The value read through InstanceHolder0092 of the combination is the same source
                // that FillBase uses for the result's internal forces, here reduced to the single
                // Holder037 value.
                Sentinel76.Invoke(result, Holder037.Invoke(InstanceHolder0092.Invoke(combi)));
                Holder119.Invoke(result, Sentinel07.Invoke(combi));
                InstanceHolder051.Invoke(result, Accessor11.Invoke(combi));
                Holder136.Invoke(result, InstanceHolder127.Invoke(combi));
                Holder022.Invoke(result, Holder0462.Invoke(combi));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Interaction combination. Three values are read from the combination's InstanceHolder0092
        /// object, and one optional value falls back to NaN.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultInteractionEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillInteraction(combi, result);
                // These three reads use the same getters that FillInternalForces uses on an
                // internal-force object, so they copy components of the combination's forces onto
                // separate fields of the result.
                Sentinel45.Invoke(result, Accessor12.Invoke(InstanceHolder0092.Invoke(combi)));
                InstanceHolder1132.Invoke(result, InstanceHolder021.Invoke(InstanceHolder0092.Invoke(combi)));
                InstanceHolder145.Invoke(result, Sentinel20.Invoke(InstanceHolder0092.Invoke(combi)));
                global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultInteractionEc2 target = result;
                // When SingletonHolder026 of the combination is null, NaN is stored instead of
                // reading through it, so a missing source shows as NaN and not as 0.
                var value = SingletonHolder026.Invoke(combi) != null ? InstanceHolder082.Invoke(SingletonHolder026.Invoke(combi)) : double.NaN;
                Holder0072.Invoke(target, value);
                InstanceHolder005.Invoke(result, Holder037.Invoke(InstanceHolder0092.Invoke(combi)));
                Sentinel71.Invoke(result, InstanceHolder044.Invoke(combi));
                Accessor13.Invoke(result, Accessor14.Invoke(combi));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Stress-limitation combination. It maps the kind of stress check and copies two values
        /// from one optional point, using NaN when that point is absent.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2 combi)
        {
            global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStressLimitationEc2 created = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStressLimitationEc2();
            global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStressLimitationEc2 result = created;
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillStressLimitation(combi, result);
                // The kind of stress check is mapped one to one by member name. A value that
                // matches no case leaves the result's value as it was when the object was created.
                var stressCheckType = InstanceHolder052.Invoke(combi);
                switch (stressCheckType)
                {
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.Undefined:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.Undefined);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSConcreteCompLimitCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSConcreteCompLimitCheck);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSIrreversibleCreepCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSIrreversibleCreepCheck);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSLongitudalCompCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSLongitudalCompCheck);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSLongitudalCompMinCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSLongitudalCompMinCheck);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSLongitudalTensCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSLongitudalTensCheck);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.TypeSLSLimitStressCheck.SLSLongitudalTensMAxCheck:
                        Accessor15.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.TypeSLSLimitStressCheck.SLSLongitudalTensMAxCheck);
                        break;
                }

                // Both values come from the same InstanceHolder0912 object, which is fetched again
                // for each read. When it is null, both values become NaN.
                var firstTarget = result;
                var firstPoint = InstanceHolder0912.Invoke(combi);
                var firstValue = firstPoint != null ? Accessor16.Invoke(InstanceHolder0912.Invoke(combi)) : double.NaN;
                Holder075.Invoke(firstTarget, firstValue);
                var secondTarget = result;
                var secondPoint = InstanceHolder0912.Invoke(combi);
                var secondValue = secondPoint != null ? SingletonHolder146.Invoke(InstanceHolder0912.Invoke(combi)) : double.NaN;
                InstanceHolder132.Invoke(secondTarget, secondValue);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Crack-width combination. It copies three values from the combination's
        /// InstanceHolder0092 object and two nullable values, storing NaN for each one that is
        /// empty.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultCrackWidthEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillCrackWidth(combi, result);
                Holder049.Invoke(result, Accessor12.Invoke(InstanceHolder0092.Invoke(combi)));
                InstanceHolder0272.Invoke(result, InstanceHolder021.Invoke(InstanceHolder0092.Invoke(combi)));
                Holder014.Invoke(result, Sentinel20.Invoke(InstanceHolder0092.Invoke(combi)));
                global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultCrackWidthEc2 firstTarget = result;
                // The nullable is tested with Accessor17 and, if it passes, read again from the
                // combination and turned into a double by Holder0012. If the test fails, NaN is
                // stored, so "no value" is not mistaken for 0.
                double? nullableValue = InstanceHolder022.Invoke(combi);
                double firstValue;
                if (!Accessor17.Call(ref nullableValue))
                {
                    firstValue = double.NaN;
                }
                else
                {
                    nullableValue = InstanceHolder022.Invoke(combi);
                    firstValue = Holder0012.Call(ref nullableValue);
                }

                Accessor18.Invoke(firstTarget, firstValue);
                // The second value follows the same nullable-to-NaN rule, using the Accessor19
                // getter instead.
                global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultCrackWidthEc2 secondTarget = result;
                nullableValue = Accessor19.Invoke(combi);
                double secondValue;
                if (!Accessor17.Call(ref nullableValue))
                {
                    secondValue = double.NaN;
                }
                else
                {
                    nullableValue = Accessor19.Invoke(combi);
                    secondValue = Holder0012.Call(ref nullableValue);
                }

                Accessor20.Invoke(secondTarget, secondValue);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Fatigue combination. It maps the fatigue method, sets up two extra internal-force slots
        /// and copies the combination's two force sets into them.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultFatigueEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillFatigue(combi, result);
                // Each method maps to the member of the same name. An unlisted value leaves the
                // result's method as it was when the object was created.
                switch (Holder0782.Invoke(combi))
                {
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ConcreteCompressionLinear:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ConcreteCompressionLinear);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ConcreteCompressionPower:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ConcreteCompressionPower);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ConcreteCompressionUndefined:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ConcreteCompressionUndefined);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearReduceLinear:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearReduceLinear);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearReducePower:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearReducePower);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.ShearReduceUndefined:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.ShearReduceUndefined);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelLinear:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelLinear);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelPower:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelPower);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SteelUndefined:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SteelUndefined);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PrestressingSteelLinear:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PrestressingSteelLinear);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PrestressingSteelPower:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PrestressingSteelPower);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.PrestressingSteelUndefined:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.PrestressingSteelUndefined);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SectionDefaultLinear:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SectionDefaultLinear);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SectionDefaultPower:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SectionDefaultPower);
                        break;
                    case global::GALVENO.Services.Concrete.ServicePoint.Results.FatigueMethod.SectionDefaultUndefined:
                        Holder0152.Invoke(result, global::SyneLin.OpenModel.Concrete.CheckResult.FatigueMethod.SectionDefaultUndefined);
                        break;
                }

                // Holder082.Call() runs before the fills that write the internal forces into this
                // result, so these two lines must stay ahead of the FillInternalForces calls
                // below.
                Holder0082.Invoke(result, Holder082.Call());
                Holder0232.Invoke(result, Holder082.Call());
                // Two separate force sets from the combination are copied into two separate slots
                // of the result. A null source set leaves its slot unfilled.
                FillInternalForces(Holder1252.Invoke(combi), InstanceHolder006.Invoke(result));
                FillInternalForces(InstanceHolder063.Invoke(combi), Holder0522.Invoke(result));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Detailing combination. It copies two values after FillBase, and FillDetailing adds
        /// nothing of its own.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckDetailingEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillDetailing(combi, result);
                InstanceHolder1322.Invoke(result, Holder028.Invoke(combi));
                Sentinel62.Invoke(result, Accessor21.Invoke(combi));
                return result;
            }

            return null;
        }

        /// <summary>
        /// Stiffness combination. All of its copying is done by FillStiffness.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessOneCombiEC2 combi)
        {
            var result = new global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStiffnessEc2();
            if (combi != null && result != null)
            {
                FillBase(combi, result);
                FillStiffness(combi, result);
                return result;
            }

            return null;
        }

        /// <summary>
        /// Deflection results are not converted: null is returned, so callers skip them and no
        /// result or overall entry is made for them.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase ConvertResult(GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSDeflectionEC2 combi)
        {
            return null;
        }

        /// <summary>
        /// Maps a check list's concrete class to the result type reported for it, with null for
        /// classes not listed.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType? GetCheckResultType(global::GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks checks)
        {
            // The tests run in order and the first match wins. Fatigue lists map to AllFatigues,
            // and deflection lists have no entry, so they give null.
            return checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSResponseEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSResponse : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDiagramCapacityEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSDiagramCapacity : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSShear : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSTorsion : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSInteraction : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSStressLimitation : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSCrackWidth : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.AllFatigues : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSDetailing : checks is GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessEC2 ? global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType.EC2_ResULSStiffness : (global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType?)null;
        }

        /// <summary>
        /// Returns null for every input, so single combinations never get a check-result type from
        /// here.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.CheckResultType? GetCheckResultType(global::GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase combi)
        {
            return null;
        }

        /// <summary>
        /// Copies two values from a source issue into an output issue. Nothing is written when
        /// either one is null.
        /// </summary>
        static private void FillNonConformityIssue(global::GALVENO.Services.NonConformity.NonConformityIssue source, global::SyneLin.OpenModel.Message.NonConformityIssue target)
        {
            if (target == null || source == null)
            {
                return;
            }

            Sentinel36.Invoke(target, Accessor22.Invoke(source));
            // The severity goes through ConvertSeverity, so any value it does not list is stored
            // as POSSIBLE_TO_CONTINUE.
            Holder056.Invoke(target, ConvertSeverity(SingletonHolder029.Invoke(source)));
        }

        /// <summary>
        /// Writes the fields every converted combination shares: internal forces, non-conformities,
        /// check outcome, two plain values and the calculation type. Every typed ConvertResult
        /// calls it first.
        /// </summary>
        static private void FillBase(global::GALVENO.Services.Concrete.ServicePoint.Results.ResOneCombiBase source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckResultBase target)
        {
            // Holder082.Call() runs before FillInternalForces writes into the target's forces
            // through Sentinel02, so these two lines must stay in this order.
            SingletonHolder003.Invoke(target, Holder082.Call());
            FillInternalForces(InstanceHolder0092.Invoke(source), Sentinel02.Invoke(target));
            // Non-conformities are appended to the list that Accessor23 reads from the target.
            FillNonConformities(Holder1072.Invoke(source), Accessor23.Invoke(target));
            // The outcome is mapped through ConvertCheckResult, so an unknown source value becomes
            // ExceptionOccurred.
            Accessor24.Invoke(target, ConvertCheckResult(Holder0302.Invoke(source)));
            Accessor25.Invoke(target, Holder042.Invoke(source));
            InstanceHolder101.Invoke(target, Holder087.Invoke(source));
            // The calculation type is mapped through ConvertCalculationType, which gives Undefined
            // for anything it does not list.
            Holder120.Invoke(target, ConvertCalculationType(SingletonHolder053.Invoke(source)));
        }

        /// <summary>
        /// Has an empty body, so a response result keeps only what FillBase wrote.
        /// </summary>
        static private void FillResponse(global::GALVENO.Services.Concrete.ServicePoint.Results.ResULSCheckResponseOneCombi source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultResponse target)
        {
        }

        /// <summary>
        /// Sets up three internal-force slots, fills each one from its own source set, and maps the
        /// check method of the interaction diagram.
        /// </summary>
        static private void FillDiagramCapacity(global::GALVENO.Services.Concrete.ServicePoint.Results.ResultDiagramCapacityOneCombi source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultDiagramCapacity target)
        {
            // These three calls run before the three FillInternalForces calls below, which write
            // into the target's slots.
            Holder085.Invoke(target, Holder082.Call());
            Sentinel11.Invoke(target, Holder082.Call());
            Accessor26.Invoke(target, Holder082.Call());
            FillInternalForces(SingletonHolder066.Invoke(source), Sentinel35.Invoke(target));
            FillInternalForces(SingletonHolder113.Invoke(source), Accessor27.Invoke(target));
            FillInternalForces(InstanceHolder050.Invoke(source), InstanceHolder0862.Invoke(target));
            // The switch matches exact values only. A value that combines several flags matches no
            // case and leaves the method unset.
            switch (Holder100.Invoke(source))
            {
                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.IntDiag:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.IntDiag);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.IntOneDiag:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.IntOneDiag);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Response:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Response);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.SubResponse:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.SubResponse);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.PointValue:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.PointValue);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.IntDiagPryz:
                    {
                        // IntDiagPryz is the one source value whose target name differs; it is
                        // mapped to IntDiag_Bc.
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.IntDiag_Bc);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.Bc:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.Bc);
                        break;
                    }

                case GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethodFlags.ResponseBc:
                    {
                        SingletonHolder110.Invoke(target, global::SyneLin.OpenModel.Concrete.CheckResult.IntDiagCheckMethod.ResponseBc);
                        break;
                    }
            }
        }

        /// <summary>
        /// Has an empty body. The shear fields are copied in ConvertResult for shear instead.
        /// </summary>
        static private void FillShear(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSShearOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultShear target)
        {
        }

        /// <summary>
        /// Has an empty body. The torsion fields are copied in ConvertResult for torsion instead.
        /// </summary>
        static private void FillTorsion(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSTorsionOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultTorsion target)
        {
        }

        /// <summary>
        /// Has an empty body. The interaction fields are copied in ConvertResult for interaction
        /// instead.
        /// </summary>
        static private void FillInteraction(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSInteractionOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultInteraction target)
        {
        }

        /// <summary>
        /// Has an empty body. The stress-limitation fields are copied in the matching ConvertResult
        /// instead.
        /// </summary>
        static private void FillStressLimitation(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStressLimitationOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStressLimitation target)
        {
        }

        /// <summary>
        /// Has an empty body. The crack-width fields are copied in the matching ConvertResult
        /// instead.
        /// </summary>
        static private void FillCrackWidth(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSCrackWidthOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultCrackWidth target)
        {
        }

        /// <summary>
        /// Has an empty body. The fatigue fields are copied in the matching ConvertResult instead.
        /// </summary>
        static private void FillFatigue(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResFatigueOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteULSCheckResultFatigue target)
        {
        }

        /// <summary>
        /// Has an empty body. The detailing fields are copied in the matching ConvertResult
        /// instead.
        /// </summary>
        static private void FillDetailing(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResULSDetailingOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteCheckDetailing target)
        {
        }

        /// <summary>
        /// Copies up to seven optional parts of a stiffness result: four stiffness sets, two sets
        /// of section characteristics and one set of internal forces. A part is set up on the
        /// target only when the source has it.
        /// </summary>
        static private void FillStiffness(global::GALVENO.Services.Concrete.ServicePoint.Results.Ec2.ResSLSStiffnessOneCombiEC2 source, global::SyneLin.OpenModel.Concrete.CheckResult.ConcreteSLSCheckResultStiffness target)
        {
            if (source != null && target != null)
            {
                // Each block first tests the source part, then sets up the target slot, then fills
                // it. A null part leaves its slot untouched rather than creating an empty object.
                if (InstanceHolder1272.Invoke(source) != null)
                {
                    Sentinel34.Invoke(target, InstanceHolder1212.Call());
                    FillSectionStiffnesses(InstanceHolder1272.Invoke(source), Accessor28.Invoke(target));
                }

                if (InstanceHolder138.Invoke(source) != null)
                {
                    Accessor29.Invoke(target, InstanceHolder1212.Call());
                    FillSectionStiffnesses(InstanceHolder138.Invoke(source), Accessor30.Invoke(target));
                }

                if (InstanceHolder026.Invoke(source) != null)
                {
                    InstanceHolder0042.Invoke(target, InstanceHolder1212.Call());
                    FillSectionStiffnesses(InstanceHolder026.Invoke(source), Holder0502.Invoke(target));
                }

                if (InstanceHolder136.Invoke(source) != null)
                {
                    Holder0422.Invoke(target, InstanceHolder1212.Call());
                    FillSectionStiffnesses(InstanceHolder136.Invoke(source), SingletonHolder044.Invoke(target));
                }

                // The section characteristics use SingletonHolder012.Call() to set up the slot,
                // not the InstanceHolder1212 used for the stiffness sets.
                if (Holder1092.Invoke(source) != null)
                {
                    Holder0752.Invoke(target, SingletonHolder012.Call());
                    FillSectionCharacteristics(Holder1092.Invoke(source), InstanceHolder0672.Invoke(target));
                }

                if (SingletonHolder116.Invoke(source) != null)
                {
                    Accessor31.Invoke(target, SingletonHolder012.Call());
                    FillSectionCharacteristics(SingletonHolder116.Invoke(source), SingletonHolder051.Invoke(target));
                }

                // The internal forces follow the same set-up-then-fill order, using
                // Holder082.Call() as FillBase does.
                if (Holder1192.Invoke(source) != null)
                {
                    InstanceHolder1142.Invoke(target, Holder082.Call());
                    FillInternalForces(Holder1192.Invoke(source), InstanceHolder116.Invoke(target));
                }
            }
        }

        /// <summary>
        /// Copies eleven stiffness values one to one. Nothing is written when either side is null.
        /// </summary>
        static private void FillSectionStiffnesses(global::CI.Analysis.ISectStiffnesses source, global::SyneLin.OpenModel.Concrete.CheckResult.SectionStiffnesses target)
        {
            if (source != null && target != null)
            {
                Accessor32.Invoke(target, Holder101.Invoke(source));
                Holder113.Invoke(target, InstanceHolder062.Invoke(source));
                Holder1402.Invoke(target, InstanceHolder0852.Invoke(source));
                InstanceHolder0632.Invoke(target, InstanceHolder045.Invoke(source));
                Accessor33.Invoke(target, Accessor34.Invoke(source));
                SingletonHolder065.Invoke(target, Holder0682.Invoke(source));
                SingletonHolder130.Invoke(target, Holder0332.Invoke(source));
                Holder030.Invoke(target, Accessor35.Invoke(source));
                InstanceHolder1222.Invoke(target, Sentinel23.Invoke(source));
                Accessor36.Invoke(target, Holder0662.Invoke(source));
                SingletonHolder115.Invoke(target, InstanceHolder068.Invoke(source));
            }
        }

        /// <summary>
        /// Copies twenty-one section characteristic values one to one. Nothing is written when
        /// either side is null.
        /// </summary>
        static private void FillSectionCharacteristics(global::CI.Geometry2D.ISectModelCalcChar source, global::SyneLin.OpenModel.Geometry2D.SectionCharacteristics target)
        {
            if (source != null && target != null)
            {
                Accessor37.Invoke(target, Holder0692.Invoke(source));
                Holder103.Invoke(target, InstanceHolder0572.Invoke(source));
                InstanceHolder043.Invoke(target, Holder131.Invoke(source));
                Accessor38.Invoke(target, Sentinel58.Invoke(source));
                InstanceHolder1162.Invoke(target, Holder0312.Invoke(source));
                InstanceHolder067.Invoke(target, Holder1002.Invoke(source));
                SingletonHolder075.Invoke(target, Accessor39.Invoke(source));
                Holder1222.Invoke(target, Holder1362.Invoke(source));
                Accessor40.Invoke(target, Accessor41.Invoke(source));
                SingletonHolder125.Invoke(target, Holder083.Invoke(source));
                InstanceHolder034.Invoke(target, InstanceHolder0592.Invoke(source));
                InstanceHolder0952.Invoke(target, Accessor42.Invoke(source));
                InstanceHolder118.Invoke(target, Holder048.Invoke(source));
                Sentinel81.Invoke(target, Holder086.Invoke(source));
                InstanceHolder1042.Invoke(target, InstanceHolder0452.Invoke(source));
                Accessor43.Invoke(target, InstanceHolder1332.Invoke(source));
                Accessor44.Invoke(target, Holder0742.Invoke(source));
                Holder0132.Invoke(target, Holder127.Invoke(source));
                SingletonHolder038.Invoke(target, Sentinel17.Invoke(source));
                Sentinel31.Invoke(target, InstanceHolder0052.Invoke(source));
                Holder003.Invoke(target, SingletonHolder142.Invoke(source));
            }
        }

        /// <summary>
        /// Copies six force components. A null source leaves the target as it was, but the target
        /// itself is used without a null test, so callers must pass one in.
        /// </summary>
        static private void FillInternalForces(global::CI.Common.InternalForce source, global::SyneLin.OpenModel.Result.ResultOfInternalForces target)
        {
            if (source != null)
            {
                InstanceHolder0732.Invoke(target, Accessor12.Invoke(source));
                InstanceHolder0282.Invoke(target, Sentinel40.Invoke(source));
                Holder018.Invoke(target, SingletonHolder055.Invoke(source));
                InstanceHolder0062.Invoke(target, Holder037.Invoke(source));
                Holder0162.Invoke(target, InstanceHolder021.Invoke(source));
                SingletonHolder006.Invoke(target, Sentinel20.Invoke(source));
            }
        }

        /// <summary>
        /// Converts each non-conformity found in the section and appends it to the target list,
        /// keeping the order of the enumeration. An empty source adds nothing.
        /// </summary>
        static private void FillNonConformities(global::GALVENO.Services.NonConformity.INonConformityInSection source, System.Collections.Generic.List<global::SyneLin.OpenModel.Message.NonConformity> target)
        {
            // The enumerator is taken from a collection read from the source and is released in
            // the finally block below.
            System.Collections.Generic.IEnumerator<global::GALVENO.Services.NonConformity.INonConformity> enumerator = InstanceHolder123.Invoke(InstanceHolder0302.Invoke(source));
            try
            {
                while (InstanceHolder061.Invoke(enumerator)) {
                    var nonConformity = InstanceHolder079.Invoke(enumerator);
                    var converted = new global::SyneLin.OpenModel.Message.NonConformity();
                    Accessor45.Invoke(converted, Holder043.Invoke(nonConformity));
                    // The severity goes through ConvertSeverity, so Unknown and any unlisted value
                    // both become POSSIBLE_TO_CONTINUE.
                    Accessor46.Invoke(converted, ConvertSeverity(SingletonHolder014.Invoke(nonConformity)));
                    // Items are only appended, so entries already in the target list are kept.
                    InstanceHolder1172.Invoke(target, converted);
                }
            }
            finally
            {
                // The null test covers a getter that returned no enumerator; otherwise Accessor05
                // releases it even after a failed conversion.
                if (enumerator != null)
                {
                    Accessor05.Invoke(enumerator);
                }
            }
        }

        /// <summary>
        /// Maps severities by meaning. Unknown shares POSSIBLE_TO_CONTINUE with the default branch,
        /// so the output cannot tell Unknown from an unlisted value.
        /// </summary>
        static private global::SyneLin.OpenModel.Message.NonConformitySeverity ConvertSeverity(global::GALVENO.Services.NonConformity.NonConformitySeverity severity)
        {
            switch (severity)
            {
                case global::GALVENO.Services.NonConformity.NonConformitySeverity.Unknown:
                    return global::SyneLin.OpenModel.Message.NonConformitySeverity.POSSIBLE_TO_CONTINUE;
                case global::GALVENO.Services.NonConformity.NonConformitySeverity.SkippedCalculation:
                    return global::SyneLin.OpenModel.Message.NonConformitySeverity.SKIPPED_CALCULATION;
                case global::GALVENO.Services.NonConformity.NonConformitySeverity.ImpossibleToContinue:
                    return global::SyneLin.OpenModel.Message.NonConformitySeverity.IMPOSSIBLE_TO_CONTINUE;
                case global::GALVENO.Services.NonConformity.NonConformitySeverity.DimensioningNeeded:
                    return global::SyneLin.OpenModel.Message.NonConformitySeverity.DIMENSIONING_NEEDED;
                // Any value not listed above, for example one added to the source enum later,
                // becomes POSSIBLE_TO_CONTINUE.
                default: return global::SyneLin.OpenModel.Message.NonConformitySeverity.POSSIBLE_TO_CONTINUE;
            }
        }

        /// <summary>
        /// Maps check outcomes one to one by member name. Anything unlisted is reported as
        /// ExceptionOccurred.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult ConvertCheckResult(global::GALVENO.Results.Checks.CheckResult checkResult)
        {
            switch (checkResult)
            {
                case global::GALVENO.Results.Checks.CheckResult.Undefined:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.Undefined;
                case global::GALVENO.Results.Checks.CheckResult.CheckNoReinforcement:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.CheckNoReinforcement;
                case global::GALVENO.Results.Checks.CheckResult.CheckNoReinforcementLimit:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.CheckNoReinforcementLimit;
                case global::GALVENO.Results.Checks.CheckResult.CheckWithReinforcement:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.CheckWithReinforcement;
                case global::GALVENO.Results.Checks.CheckResult.CheckWithReinforcementLimit:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.CheckWithReinforcementLimit;
                case global::GALVENO.Results.Checks.CheckResult.NotChecked:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.NotChecked;
                case global::GALVENO.Results.Checks.CheckResult.ExceptionOccurred:
                    return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ExceptionOccurred;
                // The default is the failure outcome, so an unknown source outcome is never
                // reported as a passing result.
                default: return global::SyneLin.OpenModel.Concrete.CheckResult.CheckResult.ExceptionOccurred;
            }
        }

        /// <summary>
        /// Maps calculation types one to one by member name. Detailing_MinimalNumberOfBars and any
        /// unlisted value fall through to Undefined.
        /// </summary>
        static private global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType ConvertCalculationType(global::GALVENO.Results.Checks.CalculationType calculationType)
        {
            switch (calculationType)
            {
                case global::GALVENO.Results.Checks.CalculationType.Undefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Undefined;
                case global::GALVENO.Results.Checks.CalculationType.ULSBendingAxial: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSBendingAxial;
                case global::GALVENO.Results.Checks.CalculationType.ULSNormalStress: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSNormalStress;
                case global::GALVENO.Results.Checks.CalculationType.ULSPrincipalStress: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSPrincipalStress;
                case global::GALVENO.Results.Checks.CalculationType.ULSShearStress: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSShearStress;
                case global::GALVENO.Results.Checks.CalculationType.ULSCracking: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSCracking;
                case global::GALVENO.Results.Checks.CalculationType.ULSCompression: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSCompression;
                case global::GALVENO.Results.Checks.CalculationType.ULSSlipSteel: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSSlipSteel;
                case global::GALVENO.Results.Checks.CalculationType.ULSSlipPrestress: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSSlipPrestress;
                case global::GALVENO.Results.Checks.CalculationType.ULSShearRx: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSShearRx;
                case global::GALVENO.Results.Checks.CalculationType.ULSShearRy: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSShearRy;
                case global::GALVENO.Results.Checks.CalculationType.ULSInteraction: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSInteraction;
                case global::GALVENO.Results.Checks.CalculationType.ULSTorsion: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSTorsion;
                case global::GALVENO.Results.Checks.CalculationType.ULSTorsionInteraction: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.ULSTorsionInteraction;
                case global::GALVENO.Results.Checks.CalculationType.SLSStiffness: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SLSStiffness;
                case global::GALVENO.Results.Checks.CalculationType.SLSLimitStress: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SLSLimitStress;
                case global::GALVENO.Results.Checks.CalculationType.SLSCrackWidth: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SLSCrackWidth;
                case global::GALVENO.Results.Checks.CalculationType.SLSPrincipalTens: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.SLSPrincipalTens;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ConcreteCompressionLinear: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ConcreteCompressionLinear;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ConcreteCompressionPower: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ConcreteCompressionPower;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ConcreteCompressionUndefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ConcreteCompressionUndefined;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ShearReduceLinear: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ShearReduceLinear;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ShearReducePower: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ShearReducePower;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_ShearReduceUndefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_ShearReduceUndefined;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SteelLinear: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SteelLinear;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SteelPower: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SteelPower;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SteelUndefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SteelUndefined;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_PrestressingSteelLinear: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_PrestressingSteelLinear;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_PrestressingSteelPower: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_PrestressingSteelPower;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_PrestressingSteelUndefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_PrestressingSteelUndefined;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SectionDefaultLinear: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SectionDefaultLinear;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SectionDefaultPower: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SectionDefaultPower;
                case global::GALVENO.Results.Checks.CalculationType.Fatigue_SectionDefaultUndefined: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Fatigue_SectionDefaultUndefined;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_ReinforcementArea: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_ReinforcementArea;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_SteelDistance: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_SteelDistance;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_XEffectiveLength: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_XEffectiveLength;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_YEffectiveLength: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_YEffectiveLength;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_ReinforcementConcreteCover: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_ReinforcementConcreteCover;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_XMinimalReinforcement: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_XMinimalReinforcement;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_YMinimalReinforcement: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_YMinimalReinforcement;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_SidesOnEdge: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_SidesOnEdge;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_AcuteCorner: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_AcuteCorner;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_BetweenHangerBars: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_BetweenHangerBars;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_AnyLegInTensionZone: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_AnyLegInTensionZone;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_XMaximalReinforcementArea: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_XMaximalReinforcementArea;
                case global::GALVENO.Results.Checks.CalculationType.Detailing_YMaximalReinforcementArea: return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Detailing_YMaximalReinforcementArea;
                // This case breaks out of the switch instead of returning, so it reaches the
                // Undefined return below.
                case global::GALVENO.Results.Checks.CalculationType.Detailing_MinimalNumberOfBars:
                    break;
            }

            // Reached for Detailing_MinimalNumberOfBars and for every value with no case above.
            return global::SyneLin.OpenModel.Concrete.CheckResult.CalculationType.Undefined;
        }
    }
}
