using SyneLin.OpenModel;
using SyneLin.OpenModel.Message;

namespace StructuralModelTools.Creator
{
	public partial class ObjectsFactory
	{
		/// <summary>
		/// Creates the structural model object of an open model object; null when it is not created.
		/// </summary>
		protected delegate object UserCreatorFunc(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages);

		/// <summary>
		/// Fills a created structural model object from its open model object.
		/// </summary>
		protected delegate bool UserConversionFunc(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages);

		/// <summary>
		/// Checks the data of an open model object; false rejects it.
		/// </summary>
		protected delegate bool CheckDataFunc(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, OpenMessages messages);

		/// <summary>
		/// Edits a created structural model object; the returned object replaces it.
		/// </summary>
		protected delegate object UserPostCreationEditDataFunc(StructuralModelCreator creator, object openObj, object smObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages);
	}
}
