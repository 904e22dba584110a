/*
 * Plain holder pairing a code reference string with its translated specification; both are
 * settable and start null.
 */
namespace ConModeler.ConnectionPlugIn
{
	public class TranslatedCodeReferenceInToolTip
	{
		public TranslatedCodeReferenceInToolTip() { }

		public string CodeReferenceString { get; set; }

		public string TranslatedSpecification { get; set; }

	}

}
