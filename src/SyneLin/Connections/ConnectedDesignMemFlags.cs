namespace SyneLin.Connections {
	using System;

	/// <summary>
	/// Flags for con frames.
	/// </summary>
	[Flags]
	public enum ConnectedDesignMemFlags
	{
		/// <summary>
		/// There is continous member - connection is created by clicking
		/// on member end
		/// The point where user clicked is <see cref="ConnectedDesignMem.UserCoord"/>.
		/// <see cref="ConnectedDesignMem.Start"/> are coordinates of start node.
		/// </summary>
		Continous = 1,
		/// <summary>
		/// Is end not start
		/// </summary>
		IsEnd = 2,
		/// <summary>
		/// Set if member is filling goes from top to start node.
		/// This is set as maximum deviation of this member to local direction polar angle
		/// 0 - 360 ( <see cref="LocalAzimuthPolarData"/>.
		/// </summary>
		IsLocalPolarAngleLimit = 1 << 4,
		/// <summary>
		/// Set if member is filling goes from top to start node.
		/// This is set as maximum deviation of this member to global direction polar angle
		/// 0 - 360 (<see cref="GlobalAzimuthPolarData"/>).
		/// </summary>
		IsGlobalPolarAngleLimit = 1 << 2,
		/// <summary>
		/// Set if member is filling goes from top to start node.
		/// Maximum distance to azimuth direction of this member (LocalAzimuthPolarData)
		/// 0 - 360
		/// </summary>
		IsLocalAzimuthAngleLimit = 1 << 3,
		/// <summary>
		/// All types of restriction above
		/// </summary>
		AllTypes = -1
    }

}
