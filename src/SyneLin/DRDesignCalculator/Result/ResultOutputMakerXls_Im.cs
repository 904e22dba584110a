/*
 * Writes one nonlinear design result onto a worksheet. It names the sheet, fills a 21-column
 * header in row 1 from the resource string table, then writes one data row per matched element
 * node for every subcase and member part. For each subcase it walks the member parts, keeps those
 * for which InstanceHolder1415 returns true, and collects six related element sets for that part
 * and subcase. Each element of the first set is matched by Id in the other five sets, and each of
 * its nodes is matched by Position, and the matched values fill columns 1 to 21. Rows of different
 * subcases are interleaved: each subcase starts on its own row and steps by the subcase count.
 */
using Singletons;
using AnalysisModel;
using SyneLin.DRDesignCalculator.ResultTable;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		/// <summary>
		/// Writes into sheet in place and returns nothing; the cell content comes from sheetName,
		/// result and memberParts.
		/// </summary>
		private void FillWorksheet(string sheetName, IDRDResultNonLinear result, Singletons.SheetAccessor sheet, IEnumerable<MemberPart2D> memberParts, bool flag, double firstValue, double secondValue)
		{
			Singletons.SheetAccessor worksheet = sheet;
			string value;
			// When HolderBluff.Call is true for sheetName, resource string 5885 names the sheet
			// instead.
			if (Singletons.HolderBluff.Call(sheetName))
			{
				value = Singletons.ResourceStringTable.ReadString(5885);
			}
			else
			{
				value = sheetName;
			}
			worksheet.Name = value;
			// Each header cell in row 1 takes a resource string, and the data rows below use the
			// same column numbers, 1 to 21.
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 1].Text = Singletons.ResourceStringTable.ReadString(2754);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 2].Text = Singletons.ResourceStringTable.ReadString(2449);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 3].Text = Singletons.ResourceStringTable.ReadString(2745);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 4].Text = Singletons.ResourceStringTable.ReadString(5836);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 5].Text = Singletons.ResourceStringTable.ReadString(5851);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 6].Text = Singletons.ResourceStringTable.ReadString(5936);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 7].Text = Singletons.ResourceStringTable.ReadString(5943);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 8].Text = Singletons.ResourceStringTable.ReadString(5950);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 9].Text = Singletons.ResourceStringTable.ReadString(5959);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 10].Text = Singletons.ResourceStringTable.ReadString(5966);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 11].Text = Singletons.ResourceStringTable.ReadString(5973);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 12].Text = Singletons.ResourceStringTable.ReadString(5982);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 13].Text = Singletons.ResourceStringTable.ReadString(5985);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 14].Text = Singletons.ResourceStringTable.ReadString(5992);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 15].Text = Singletons.ResourceStringTable.ReadString(5999);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 16].Text = Singletons.ResourceStringTable.ReadString(6006);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 17].Text = Singletons.ResourceStringTable.ReadString(6013);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 18].Text = Singletons.ResourceStringTable.ReadString(6022);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 19].Text = Singletons.ResourceStringTable.ReadString(6029);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 20].Text = Singletons.ResourceStringTable.ReadString(6038);
			Singletons.InstanceHolder0214.Invoke(sheet)[1, 21].Text = Singletons.ResourceStringTable.ReadString(6061);
			Dictionary<int, ResultElement2D> elementsById = Singletons.SingletonHolder0116.Call().ToDictionary((ResultElement2D item) => item.Id, (ResultElement2D item) => item);
			int row = 1;
			int subCaseCount = Singletons.EmptySlot.Invoke(result);
			// Materialized once with ToList so each subcase can read its own entry by index i.
			List<float> values = Singletons.ElementValues.Invoke(result).ToList<float>();
			IList<IFemElement2D> femElements = null;
			// One pass per subcase index; a subcase count of zero leaves only the header row.
			for (int i = 0; i < subCaseCount; i++)
			{
				// This value goes into column 5 of every row written for subcase i.
				double currentValue = Singletons.InstanceHolder11015.Invoke(values, i);
				string subCaseName = this.GetSubCaseName(Singletons.SelfInstanceHolder021.Invoke(result, i));
				// Row restarts per subcase: with subCaseCount 3, subcase 0 writes rows 2, 5, 8,
				// subcase 1 writes rows 3, 6, 9 and subcase 2 writes rows 4, 7, 10, so row 1 stays
				// the header.
				row = i + 2;
				using (IEnumerator<MemberPart2D> partEnumerator = Singletons.InstanceHolder0043.Invoke(memberParts))
				{
					while (Singletons.InstanceHolder0594.Invoke(partEnumerator))
					{
						MemberPart2D memberPart2D = Singletons.SingletonHolder0363.Invoke(partEnumerator);
						// femElements is passed by ref and declared outside all loops, so whatever
						// one call leaves in it is what the next call receives, across parts and
						// subcases.
						if (Singletons.InstanceHolder1415.Invoke(Singletons.HolderGilt.Invoke(Singletons.SingletonHolder1393.Invoke(result)), Singletons.SingletonHolder1267.Invoke(memberPart2D), ref femElements))
						{
							// A fresh map is made for each accepted member part and subcase, so
							// entries never carry over between parts.
							IDictionary<int, int> elementCounts = Singletons.InstanceHolder03211.Call();
							IEnumerable<ResultElement2D> enumerable = Singletons.SelfHolder131.Invoke(result, memberPart2D, i);
							// This and the first-item query below are lazy Select queries: they
							// run again on every enumeration, and an element with Count 0 makes
							// the last-item index -1 when the query runs.
							IEnumerable<ResultElement2D> enumerable2 = from lastElement in enumerable
							select lastElement[lastElement.Count - 1];
							using (IEnumerator<ResultElement2D> enumerator2 = Singletons.ResultElementEnumerators.Invoke(enumerable))
							{
								while (Singletons.InstanceHolder0594.Invoke(enumerator2))
								{
									ResultElement2D resultElement2D = Singletons.SingletonHolder83.Invoke(enumerator2);
									// For each element of enumerable, the key read from it through
									// InstanceHolder0198 and InstanceHolder803 is passed with the
									// value 1.
									Singletons.SingletonHolder134.Invoke(elementCounts, Singletons.InstanceHolder803.Invoke(Singletons.InstanceHolder0198.Invoke(resultElement2D)), 1);
								}
							}
							ResultElement2DNode resultElement2DNode;
							ResultElement2DNode resultElement2DNode2;
							// InstanceHolder1463 is called twice with the same elementCounts,
							// first over the last items of enumerable and then over the first
							// items of enumerable3.
							Singletons.InstanceHolder1463.Call(enumerable2, elementCounts, out resultElement2DNode, out resultElement2DNode2);
							IEnumerable<ResultElement2D> enumerable3 = Singletons.DefaultHolder22.Invoke(result, memberPart2D, i);
							IEnumerable<ResultElement2D> enumerable4 = from firstElement in enumerable3
							select firstElement[0];
							Singletons.InstanceHolder1463.Call(enumerable4, elementCounts, out resultElement2DNode, out resultElement2DNode2);
							IEnumerable<ResultElement2D> enumerable5 = Singletons.SingletonHolder0095.Invoke(result, memberPart2D, i);
							IEnumerable<ResultElement2D> items = Singletons.Sentinel97.Invoke(result, memberPart2D, i);
							// If any of the six sets is null, nothing is written for this part in
							// this subcase.
							if (enumerable4 != null && enumerable != null && enumerable2 != null && enumerable3 != null && enumerable5 != null && items != null)
							{
								using (IEnumerator<ResultElement2D> enumerator2 = Singletons.ResultElementEnumerators.Invoke(enumerable))
								{
									while (Singletons.InstanceHolder0594.Invoke(enumerator2))
									{
										ResultElement2D rer = Singletons.SingletonHolder83.Invoke(enumerator2);
										int elementId = Singletons.InstanceHolder803.Invoke(Singletons.InstanceHolder0198.Invoke(rer));
										// Each element of enumerable is looked up by Id in the
										// other five sets. FirstOrDefault takes the earliest
										// match, so a duplicate Id uses its first entry. The lazy
										// queries re-run their projection on each lookup.
										ResultElement2D rer2 = enumerable4.FirstOrDefault((ResultElement2D candidate) => candidate.Id == elementId);
										ResultElement2D rer3 = enumerable2.FirstOrDefault((ResultElement2D candidate) => candidate.Id == elementId);
										ResultElement2D rer4 = enumerable3.FirstOrDefault((ResultElement2D candidate) => candidate.Id == elementId);
										ResultElement2D rer5 = enumerable5.FirstOrDefault((ResultElement2D candidate) => candidate.Id == elementId);
										ResultElement2D rer6 = items.FirstOrDefault((ResultElement2D candidate) => candidate.Id == elementId);
										// rer2 is checked here because it is read for every node
										// below. An element with no entry in enumerable4 is
										// skipped.
										if (rer != null && rer2 != null && rer3 != null && rer4 != null && rer5 != null && rer6 != null)
										{
											// The nodes of rer drive the rows, and the nodes of
											// the five matched elements are looked up against
											// them.
											using (IEnumerator<ResultElement2DNode> enumerator3 = Singletons.InstanceHolder05411.Invoke(Singletons.InstanceHolder82.Invoke(rer)))
											{
												while (Singletons.InstanceHolder0594.Invoke(enumerator3))
												{
													ResultElement2DNode node = Singletons.SingletonHolder1454.Invoke(enumerator3);
													// Nodes match on Position.Equals, and a position
													// absent from a matched element gives null for that
													// set.
													ResultElement2DNode resultElement2DNode3 = Singletons.InstanceHolder82.Invoke(rer2).FirstOrDefault((ResultElement2DNode candidate) => candidate.Position.Equals(node.Position));
													ResultElement2DNode resultElement2DNode4 = Singletons.InstanceHolder82.Invoke(rer3).FirstOrDefault((ResultElement2DNode candidate) => candidate.Position.Equals(node.Position));
													ResultElement2DNode resultElement2DNode5 = Singletons.InstanceHolder82.Invoke(rer4).FirstOrDefault((ResultElement2DNode candidate) => candidate.Position.Equals(node.Position));
													ResultElement2DNode resultElement2DNode6 = Singletons.InstanceHolder82.Invoke(rer5).FirstOrDefault((ResultElement2DNode candidate) => candidate.Position.Equals(node.Position));
													ResultElement2DNode resultElement2DNode7 = Singletons.InstanceHolder82.Invoke(rer6).FirstOrDefault((ResultElement2DNode candidate) => candidate.Position.Equals(node.Position));
													// A row is written only when resultElement2DNode6
													// and resultElement2DNode7 are found. Otherwise the
													// node is skipped and row does not advance.
													if (node != null && resultElement2DNode6 != null && resultElement2DNode7 != null)
													{
														// Column 1 takes the text from SteadyTag with
														// elementId passed by ref, and column 2 takes a
														// number from the rer node through
														// InstanceHolder0134.
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 1].Text = Singletons.SteadyTag.Call(ref elementId);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 2].Number = Singletons.InstanceHolder0134.Invoke(node);
														// The member part name is written, or an empty
														// string when HolderBluff.Call is true for it. This
														// is the same test that chooses the fallback sheet
														// name.
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 3].Text = (Singletons.HolderBluff.Call(Singletons.NameReader.Invoke(memberPart2D)) ? "" : Singletons.NameReader.Invoke(memberPart2D));
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 4].Text = subCaseName;
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 5].Number = currentValue;
														// Columns 6 to 8 take components 5, 6 and 7 of the
														// node matched in enumerable3, and columns 9 to 11
														// take components 0, 1 and 2 of the rer node itself.
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 6].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode5, 5);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 7].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode5, 6);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 8].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode5, 7);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 9].Number = Singletons.DefaultHolder133.Invoke(node, 0);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 10].Number = Singletons.DefaultHolder133.Invoke(node, 1);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 11].Number = Singletons.DefaultHolder133.Invoke(node, 2);
														// mv is built from components 5 to 7 of the node
														// matched in the first-item set. axialMainValues is
														// built from components 0 to 2 of the node matched
														// in the last-item set.
														MainValues mv = Singletons.MainValuesFactoryA.Call(Singletons.DefaultHolder133.Invoke(resultElement2DNode3, 5), Singletons.DefaultHolder133.Invoke(resultElement2DNode3, 6), Singletons.DefaultHolder133.Invoke(resultElement2DNode3, 7));
														MainValues axialMainValues = Singletons.InstanceHolder0907.Call(Singletons.DefaultHolder133.Invoke(resultElement2DNode4, 0), Singletons.DefaultHolder133.Invoke(resultElement2DNode4, 1), Singletons.DefaultHolder133.Invoke(resultElement2DNode4, 2));
														// Column 12 reads axialMainValues through
														// BrightTicket. Columns 13 and 14 apply
														// MainValueTextB and InstanceHolder0934 to mv, and
														// columns 15 and 16 apply the same two readers to
														// axialMainValues.
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 12].Number = Singletons.BrightTicket.Invoke(axialMainValues);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 13].Number = Singletons.MainValueTextB.Invoke(mv);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 14].Number = Singletons.InstanceHolder0934.Invoke(mv);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 15].Number = Singletons.MainValueTextB.Invoke(axialMainValues);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 16].Number = Singletons.InstanceHolder0934.Invoke(axialMainValues);
														// Columns 17 to 21 alternate between the node
														// matched in enumerable5 and the node matched in
														// items, taking components 0, 1, 0, 1 and 2 in turn.
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 17].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode6, 0);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 18].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode7, 1);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 19].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode6, 0);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 20].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode7, 1);
														Singletons.InstanceHolder0214.Invoke(sheet)[row, 21].Number = Singletons.DefaultHolder133.Invoke(resultElement2DNode6, 2);
														// Skips the rows that belong to the other subcases,
														// so the next node of this subcase lands
														// subCaseCount rows further down.
														row += subCaseCount;
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
