/*
 * Represents a rule comparing two attributes, each identified by an integer index, through a
 * comparator. Both constructors set Type to TwoLinears, but only the three-argument one sets
 * Comparator.
 */
using System;

using BRASATEC.Data.IO;

namespace BRASATEC.Data.CBC
{
    public class TwoLinearsConstraint : Constraint
    {
        public int Attribute1 { get; set; }
        public int Attribute2 { get; set; }

        public TwoLinearsConstraint()
        {
            Type = ConstraintType.TwoLinears;
        }

        public TwoLinearsConstraint(int iAtt1, ConstraintComparator enumComparator, int iAtt2)
        {
            Type = ConstraintType.TwoLinears;
            Comparator = enumComparator;

            Attribute1 = iAtt1;
            Attribute2 = iAtt2;
        }
    }
}
