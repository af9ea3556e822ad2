/*
 * Registers the level, linear-zero and two-linear constraints with the tie-draws component when
 * bUseConstraints is set, then runs it on the utility file to write the draws file. If the
 * component rejects a constraint, the method stops at once, returning false with that message in
 * strResults. Constraint types not listed in the switch are skipped without error.
 */
using CoTieDrawsLib;

namespace BRASATEC.Data.CBC
{
	public abstract class TieDraws
	{
		public static bool DoTieDraws(string strHbu, string strDra, bool bUseConstraints, ICBCConstraintInfo IConstraints, IProgressWindow progress, ref string strResults)
		{
			ITieDraws ICore = new TieDrawsClass();

			if (bUseConstraints)
			{
				// The count is read once, and constraints are added in index order from 0.
				for (int i = IConstraints.GetConstraintCount(), j = 0; j < i; j++)
				{
					ConstraintType eConstraintType = IConstraints.GetConstraintType(j);
					switch(eConstraintType)
					{
						case ConstraintType.Level:
							int iAttribute=0, iLevel=0, iThenLevel=0;
							IConstraints.GetLevelConstraint(j, ref iAttribute, ref iLevel, ref iThenLevel); 
							try
							{
								// Values are narrowed to short for the component's interface.
								ICore.AddLevelConstraint((short)iAttribute, (short)iLevel, (short)iThenLevel);
							}
							catch (System.Exception e)
							{
								strResults = e.Message;
								return false;
							}
							break;
						case ConstraintType.LinearZero:
							int iAttributeForLinearZeroConstraint = 0;
							// Seeded only so the ref call has a value; the constraint source
							// supplies the real comparator.
							ConstraintComparator eComparatorForLinearZeroConstraint = ConstraintComparator.GreaterThan;
							IConstraints.GetLinearZeroConstraint(j, ref iAttributeForLinearZeroConstraint, ref eComparatorForLinearZeroConstraint);
							try
							{
								ICore.AddLinearZeroConstraint((short)iAttributeForLinearZeroConstraint, eComparatorForLinearZeroConstraint);
							}
							catch (System.Exception e)
							{
								strResults = e.Message;
								return false;
							}
							break;
						case ConstraintType.TwoLinears:
							int iAttributeForTwoLinearsConstraint1 = 0;
							int iAttributeForTwoLinearsConstraint2 = 0;
							ConstraintComparator eComparatorForTwoLinearsConstraint = ConstraintComparator.GreaterThan;
							IConstraints.GetTwoLinearsConstraint(j, ref iAttributeForTwoLinearsConstraint1, ref eComparatorForTwoLinearsConstraint, ref iAttributeForTwoLinearsConstraint2);
							try
							{
								ICore.AddTwoLinearsConstraint((short)iAttributeForTwoLinearsConstraint1, eComparatorForTwoLinearsConstraint, (short)iAttributeForTwoLinearsConstraint2);
							}
							catch (System.Exception e)
							{
								strResults = e.Message;
								return false;
							}
							break;
					}
				}
			}

			// The component's own result and any message it sets in strResults are returned as is.
			return ICore.DoTieDraws(strHbu, strDra, progress, ref strResults);
		}
	}
}
