/*
 * Defines the constraint types that XmlSerializer reads and writes through the abstract base; the
 * XmlInclude attributes let it handle the derived classes. Import builds a constraint from three
 * integers: a zero third field gives a linear-zero constraint whose comparator comes from the sign
 * of the second field, and any other value gives a level constraint.
 */
using System;
using System.Xml.Serialization;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Base constraint class
    /// </summary>
    [XmlInclude(typeof(LevelConstraint)), XmlInclude(typeof(LinearZeroConstraint)),
    XmlInclude(typeof(TwoLinearsConstraint))]
    public abstract class Constraint
    {
        #region Properties

        public ConstraintComparator Comparator { get; set; }
        /// <summary>
        /// Not serialized, so after deserialization the value comes from whatever the derived
        /// class's parameterless constructor assigns.
        /// </summary>
        [XmlIgnore]
        public ConstraintType Type { get; protected set; }

        #endregion

        #region Static methods

        /// <summary>
        /// Imports a constraint.
        /// </summary>
        public static Constraint Import( int iField1, int iField2, int iField3 )
        {
            Constraint cst;
            // For example, Import(3, -1, 0) gives a linear-zero constraint on attribute 3 with
            // LessThan. A second field of 0 also gives LessThan, because only values above zero
            // select GreaterThan.
            if( iField3 == 0 )
                cst = new LinearZeroConstraint( iField1, iField2 > 0 ? ConstraintComparator.GreaterThan : ConstraintComparator.LessThan );
            else
                cst = new LevelConstraint( iField1, iField2, iField3 );

            return( cst );
        }

        #endregion
    }

    /// <summary>
    /// When a single attribute cannot have two levels simultaneously
    /// </summary>
    public class LevelConstraint : Constraint
    {
        #region Properties

        public int Attribute { get; set; }
        public int Level1 { get; set; }
        public int Level2 { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor; the properties are filled
        /// afterwards from the XML.
        /// </summary>
        public LevelConstraint()
        {
            Type = ConstraintType.Level;
            Comparator = ConstraintComparator.GreaterThan;
        }

        /// <summary>
        /// The values are stored exactly as passed, with no index shift.
        /// </summary>
        public LevelConstraint( int iAtt, int iLev1, int iLev2 ) 
        {
            this.Type = ConstraintType.Level;
            this.Comparator = ConstraintComparator.GreaterThan;
            this.Attribute = iAtt;
            this.Level1 = iLev1;
            this.Level2 = iLev2;
        }

        #endregion
    }
}
