/*
 * Compares a test XML file with a check XML file, logs a report and sets Result to OK or DIFF.
 * Identical serialized trees pass at once. Otherwise every descendant element of each file is
 * sorted by name and the two lists are walked in step, comparing leaf values through CompareValue.
 * The first mismatch, or one list outlasting the other, is logged and ends the run with DIFF.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;

namespace ElriRio 
{
    public class CompareTwoXmlFiles : CompareTwoFiles
    {
        public CompareTwoXmlFiles (string tstFile, string chkFile, string logFile) : base (tstFile, chkFile, logFile)
        {
        }
        public override void Run() {
            // TST File
            XElement tst = XElement.Load(this.TSTFile);
            // CHK File
            XElement chk = XElement.Load(this.CHKFile);
            string sTst = tst.ToString ();
            string sChk = chk.ToString ();
            // Equal text skips the element walk and falls through to the OK block.
            if (sTst.Equals (sChk) == false) {
                // Files are not same - compare
                var tstElements = tst.Descendants().OrderBy(it => it.Name.ToString());
				// Materialized so it can be indexed by i. OrderBy is stable, so same-named
				// elements keep document order. Pairing is by position, not by matching names.
				var chkElements = chk.Descendants().OrderBy(it => it.Name.ToString()).ToArray();
                // Loop through test elements
                int i = 0;
                foreach (var item in tstElements) {
					XElement chkElement = null;
					try {
						// An index past the end means the test file has more elements, e.g. three
						// against two fails at i = 2.
						chkElement = chkElements[i];
					} catch (IndexOutOfRangeException) {
						List<string> lines = new List<string> ();
						lines.Add (String.Empty);
						lines.Add (String.Format ("Files {0,-20} {1,-20} test not OK", TSTFile, CHKFile));
						lines.Add (String.Format ("{0,-10} {1,0}", "Not found in chkfile", item.ToString ()));
						WriteToLog (lines);
						Result = CompareResult.DIFF;
						return;
					}
                    i++;
                    // Only leaf values are compared, but parents still use up an index.
                    if (item.Elements ().Count () == 0) {
						string tstValue = item.Value;
						string chkValue = chkElement.Value;
						if (CompareValue (tstValue, chkValue) == false) {
							List<string> lines = new List<string> ();
							lines.Add (String.Empty);
							lines.Add (String.Format ("Files {0,-20} {1,-20} test not OK", TSTFile, CHKFile));
							lines.Add (String.Format ("{0,-10} {1,0}", "Correct", item.ToString ()));
							lines.Add (String.Format ("{0,-10} {1,0}", "Incorrect", chkElement.ToString ()));
							lines.Add (String.Empty);
							WriteToLog (lines);
							Result = CompareResult.DIFF;
							return;
						}
                    }
                }
                // Here i equals the test element count, so a remainder means extra check elements,
                // and the first one is reported.
                if (i < chkElements.Length) {
					List<string> lines = new List<string> ();
					lines.Add (String.Empty);
					lines.Add (String.Format ("Files {0,-20} {1,-20} test not OK", TSTFile, CHKFile));
					lines.Add (String.Format ("{0,-10} {1,0}", "Not found in tstfile", chkElements[i].ToString ()));
					WriteToLog (lines);
					Result = CompareResult.DIFF;
					return;
                }
            }
			{
				// Reached when the texts matched or the walk found no difference.
				List<string> lines = new List<string> ();
				lines.Add (String.Format ("Files {0,0} {1,0} test OK", TSTFile, CHKFile));
				WriteToLog (lines);
				Result = CompareResult.OK;
			}
        }
    }
}
