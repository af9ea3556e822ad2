/*
 * The settings of a choice task: how it is answered, whether it offers a none option, whether
 * it is a random or a fixed task, and the answer to a dual-response none question.
 */
namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// PerTask is discrete choice (one chosen concept per task); PerConcept gives each concept
	/// its own value, as in chip allocation (constant sum).
	/// </summary>
	public enum ChoiceTaskResponseType
	{
		PerTask,
		PerConcept,
	}

	/// <summary>
	/// DualResponse asks a separate buy / not-buy question after the choice.
	/// </summary>
	public enum ChoiceTaskNoneOption
	{
		NotPresent,
		Present,
		DualResponse,
	}

	public enum ChoiceTaskType
	{
		Random,
		Fixed,
	}

	/// <summary>
	/// The answer to the dual-response none question of one task.
	/// </summary>
	public enum DualNoneResponse
	{
		Missing,
		WouldBuy,
		WouldNotBuy,
	}
}
