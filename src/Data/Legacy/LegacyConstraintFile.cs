/*
 * The constraint records of a legacy study. Attributes and levels are 1-based, as they stand in
 * the legacy files; ExtensionMethods converts each record to its BRASATEC.Data.CBC constraint.
 */
namespace BRASATEC.Data.Legacy
{
	public static class LegacyConstraintFile
	{
		#region Enums
		public enum ConstraintComparator
		{
			LessThan,
			GreaterThan,
		}

		public enum ConstraintType
		{
			Level,
			Linear,
			TwoLinears,
		}
		#endregion

		#region Records
		public abstract class Constraint
		{
			public ConstraintType Type { get; protected set; }
		}

		/// <summary>
		/// Level1 of the attribute preferred over Level2.
		/// </summary>
		public class LevelConstraint : Constraint
		{
			public int Attribute { get; set; }
			public int Level1 { get; set; }
			public int Level2 { get; set; }

			public LevelConstraint(int iAtt, int iLev1, int iLev2)
			{
				Type = ConstraintType.Level;
				Attribute = iAtt;
				Level1 = iLev1;
				Level2 = iLev2;
			}
		}

		/// <summary>
		/// A linear attribute compared with zero.
		/// </summary>
		public class LinearZeroConstraint : Constraint
		{
			public int Attribute { get; set; }
			public ConstraintComparator Comparator { get; set; }

			public LinearZeroConstraint(int iAtt, ConstraintComparator enumComparator)
			{
				Type = ConstraintType.Linear;
				Attribute = iAtt;
				Comparator = enumComparator;
			}
		}

		/// <summary>
		/// One linear attribute compared with another.
		/// </summary>
		public class TwoLinearsConstraint : Constraint
		{
			public int Attribute1 { get; set; }
			public ConstraintComparator Comparator { get; set; }
			public int Attribute2 { get; set; }

			public TwoLinearsConstraint(int iAtt1, ConstraintComparator enumComparator, int iAtt2)
			{
				Type = ConstraintType.TwoLinears;
				Attribute1 = iAtt1;
				Comparator = enumComparator;
				Attribute2 = iAtt2;
			}
		}
		#endregion
	}
}
