/*
 * Holds eleven fixed GUID values, parsed from string literals once at type initialization and
 * never reassigned afterwards. They are laid out as one root group followed by five group and item
 * pairs.
 */
using System;

namespace ConModeler.Main
{
    public static class ConnTypeIds
    {
		/// <summary>
		/// Guid cannot be a compile-time constant, so static readonly is used instead. Editing any
		/// literal gives a different value to every comparison made against that field.
		/// </summary>
		public static readonly Guid DataRootGroupGuid = new Guid("08FE7995-F174-416B-8A3D-AA611CBD3231");

		public static readonly Guid DataMemberGroupGuid = new Guid("7FAC4F95-35C2-4E5C-8BAA-AD226A20955F");

		public static readonly Guid DataMemberItemGuid = new Guid("31AE1590-D76C-4FB7-96BE-B9FF07560F8F");

		public static readonly Guid DataLoadGroupGuid = new Guid("DBE437C5-B179-4FF5-A164-1288E1586B0E");

		public static readonly Guid DataLoadItemGuid = new Guid("3920E087-2D89-4DE5-8EBF-8BCA5AC403B9");

		public static readonly Guid DataOperationGroupGuid = new Guid("E770572C-C411-41DB-BB32-0FE81378D468");

		public static readonly Guid DataOperationItemGuid = new Guid("83B215C8-83D2-4B9E-9BEC-2078B6B4033B");

		public static readonly Guid DataDissipativeGroupGuid = new Guid("7A90DDE1-ED2F-4F74-BC64-121FA9AD6CA9");

		public static readonly Guid DataDissipativeItemGuid = new Guid("8B443CF7-410E-44DE-80CE-F0F30917AE7E");

		public static readonly Guid DataTemperatureGroupGuid = new Guid("39A79DF9-00E0-4CE4-AA41-483FDE393828");

		public static readonly Guid DataTemperatureItemGuid = new Guid("3BF16FB3-5027-4614-806A-2C67C33FA7E4");
	}
}
