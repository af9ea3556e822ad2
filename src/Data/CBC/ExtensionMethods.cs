/*
 * Extension methods that convert the legacy constraint-file and attribute-file types into their
 * CBC counterparts, one value or item at a time. Any enum value that has no matching case throws
 * ArgumentException.
 */
using System;
using BRASATEC.Data.Legacy;
using static BRASATEC.Data.CBC.CBCData;

namespace BRASATEC.Data.CBC
{
    public static class ExtensionMethods
    {
        public static ConstraintComparator ToCBCComparator(this LegacyConstraintFile.ConstraintComparator lcomp)
        {
            switch (lcomp)
            {
                case LegacyConstraintFile.ConstraintComparator.LessThan:
                    return ConstraintComparator.LessThan;
                case LegacyConstraintFile.ConstraintComparator.GreaterThan:
                    return ConstraintComparator.GreaterThan;
                default:
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// The legacy Type value decides which legacy subclass the object is read as. Attribute and
        /// level numbers are copied unchanged, so they keep the legacy numbering, and the
        /// comparators are converted through ToCBCComparator.
        /// </summary>
        public static Constraint ToCBCConstraint(this LegacyConstraintFile.Constraint lcon)
        {
            switch( lcon.Type )
            {
                case LegacyConstraintFile.ConstraintType.Level:
                    LegacyConstraintFile.LevelConstraint lev = lcon as LegacyConstraintFile.LevelConstraint;
                    // LevelConstraint's constructor gives the result the GreaterThan comparator,
                    // whatever the legacy object held.
                    return new CBC.LevelConstraint( lev.Attribute, lev.Level1, lev.Level2 );
                case LegacyConstraintFile.ConstraintType.Linear:
                    LegacyConstraintFile.LinearZeroConstraint lin = lcon as LegacyConstraintFile.LinearZeroConstraint;
                    return new CBC.LinearZeroConstraint( lin.Attribute, lin.Comparator.ToCBCComparator() );
                case LegacyConstraintFile.ConstraintType.TwoLinears:
                    LegacyConstraintFile.TwoLinearsConstraint two = lcon as LegacyConstraintFile.TwoLinearsConstraint;
                    return new CBC.TwoLinearsConstraint( two.Attribute1, two.Comparator.ToCBCComparator(), two.Attribute2 );
                default:
                    throw new ArgumentException();
            }
        }

        public static ChoiceTaskType ToCBCChoiceTaskType(this LegacyAttributeFile.ChoiceTaskType ltype)
        {
            switch (ltype)
            {
                case LegacyAttributeFile.ChoiceTaskType.Random:
                    return ChoiceTaskType.Random;
                case LegacyAttributeFile.ChoiceTaskType.Fixed:
                    return ChoiceTaskType.Fixed;
                default:
                    throw new ArgumentException();
            }
        }

        public static ChoiceTaskListItem ToCBCChoiceTaskListItem(this LegacyAttributeFile.ChoiceTaskListItem litem)
        {
            // The label and include flag are copied as they are, and the task type is mapped
            // through ToCBCChoiceTaskType.
            return (new ChoiceTaskListItem(litem.TaskLabel, litem.TaskType.ToCBCChoiceTaskType(), litem.IncludeTask));
        }

        /// <summary>
        /// Keeps the order and length of the legacy array, converting each item through
        /// ToCBCChoiceTaskListItem.
        /// </summary>
        public static ChoiceTaskListItem[] ToCBCChoiceTaskListItemList(this LegacyAttributeFile.ChoiceTaskListItem[] alitems)
        {
            ChoiceTaskListItem[] aitems = new ChoiceTaskListItem[alitems.Length];
            for (int i = 0; i < aitems.Length; i++)
            {
                aitems[i] = alitems[i].ToCBCChoiceTaskListItem();
            }
            return (aitems);
        }
   }
}
