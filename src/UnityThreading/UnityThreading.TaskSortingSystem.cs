namespace UnityThreading
{
	/// <summary>
	/// This type controls if and how <see cref="Task"/>s should be sorted after posting.
	/// </summary>
	public enum TaskSortingSystem
	{
		/// <summary>
		/// Posted tasks will never be reordered after posting.
		/// </summary>
		NeverReorder,

		/// <summary>
		/// Posted tasks will be reordered before they are added to the queue to reflect their priority.
		/// </summary>
		ReorderWhenAdded,

		/// <summary>
		/// Posted tasks will be reordered before they are processed from the queue to reflect their priority.
		/// </summary>
		ReorderWhenExecuted
	}
}
