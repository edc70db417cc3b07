namespace MiroLio.Main.ProjectTree
{
	/// <summary>
	/// Status of a folder node in a project tree
	/// </summary>
	public enum SyncState
	{
		/// <summary>
		/// No lib folder can be matched with this node. E.g. folder is created after QASERVER starting.
		/// </summary>
		LocalOnly = 1, 	

		/// <summary>
		/// No tree node can be matched with this library folder, e.g. folder is created by other user.
		/// </summary>
		LibOnly = 2,	
		
		/// <summary>
		/// Folder match each others, e.g. both versiosn are equal
		/// </summary>
		BothExistAndEqual = 4,	
		
		/// <summary>
		/// Folder match each others, but not equal
		/// </summary>
		BothExistButNotEqual = 8,	// Both exist but not equal		

		/// <summary>
		/// Both exist and version of local folder is lower than library folder
		/// </summary>
		BothExistLocalLow = 16,		

		/// <summary>
		/// Both exist and version of local folder is higher than library folder
		/// </summary>
		BothExistLocalHigh = 32	
	}
}
