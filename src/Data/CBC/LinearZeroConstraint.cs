/*
 * A data class for a constraint on one attribute index, compared against zero with a comparator.
 * Its type is always LinearZero.
 */
using System;

namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// A constraint that compares an attribute against zero.
	/// </summary>
	public class LinearZeroConstraint : Constraint
	{
		#region Attribute
		/// <summary>
		/// The attribute
		/// </summary>
		public int Attribute { get; set; }
		#endregion

		#region Constructor

		public LinearZeroConstraint()
		{
			Type = ConstraintType.LinearZero;
		}

		/// <summary>
		/// The parameterless constructor leaves Attribute at 0 and Comparator at its inherited
		/// default.
		/// </summary>
		public LinearZeroConstraint(int iAtt, ConstraintComparator enumComparator)
		{
			Type = ConstraintType.LinearZero;
			Comparator = enumComparator;
			Attribute = iAtt;
		}
		#endregion
	}
}
