/*
 * The contract of a study's constraints, as the forms, ConstraintView and TieDraws use it.
 * ConstraintInfo implements it. Attributes and levels are 0-based here.
 */
namespace BRASATEC.Data.CBC
{
	/// <summary>
	/// Reads, changes, adds and removes the constraints of a study. Each Set, Add and Remove
	/// returns the overall dirty flag.
	/// </summary>
	public interface ICBCConstraintInfo
	{
		int GetConstraintCount();
		ConstraintType GetConstraintType(int iIdx);

		void GetLevelConstraint(int iIdx, ref int iAtt, ref int iLev1, ref int iLev2);
		bool SetLevelConstraint(int iIdx, int iAtt, int iLev1, int iLev2);
		bool AddLevelConstraint(int iAtt, int iLev1, int iLev2);

		void GetLinearZeroConstraint(int iIdx, ref int iAtt, ref ConstraintComparator comparator);
		bool SetLinearZeroConstraint(int iIdx, int iAtt, ConstraintComparator comparator);
		bool AddLinearZeroConstraint(int iAtt, ConstraintComparator comparator);

		void GetTwoLinearsConstraint(int iIdx, ref int iAtt1, ref ConstraintComparator comparator, ref int iAtt2);
		bool SetTwoLinearsConstraint(int iIdx, int iAtt1, ConstraintComparator comparator, int iAtt2);
		bool AddTwoLinearsConstraint(int iAtt1, ConstraintComparator comparator, int iAtt2);

		bool RemoveConstraint(int iIdx);
	}
}
