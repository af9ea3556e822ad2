/*
 * The task records of a legacy study's attribute file: each task's label, whether it is random
 * or fixed, and whether it is included. ExtensionMethods converts them to CBCData's task list.
 */
namespace BRASATEC.Data.Legacy
{
	public static class LegacyAttributeFile
	{
		#region Enums
		public enum ChoiceTaskType
		{
			Random,
			Fixed,
		}
		#endregion

		#region Records
		public class ChoiceTaskListItem
		{
			public string TaskLabel { get; set; }
			public ChoiceTaskType TaskType { get; set; }
			public bool IncludeTask { get; set; }

			public ChoiceTaskListItem(string strLabel, ChoiceTaskType enumType, bool bInclude)
			{
				TaskLabel = strLabel;
				TaskType = enumType;
				IncludeTask = bInclude;
			}
		}
		#endregion
	}
}
