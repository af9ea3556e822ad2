/*
 * The kinds of constraint a study holds, and the comparator of the linear kinds.
 */
namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Level: one level of an attribute preferred over another. LinearZero: a linear attribute
	/// above or below zero. TwoLinears: one linear attribute compared with another.
	/// </summary>
	public enum ConstraintType
	{
		Level,
		LinearZero,
		TwoLinears,
	}

	public enum ConstraintComparator
	{
		LessThan,
		GreaterThan,
	}
}
