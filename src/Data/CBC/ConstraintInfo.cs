/*
 * Holds an ordered, editable list of choice constraints and tracks whether it has changed since
 * the last ClearDirty. The typed Get methods turn the one-based attribute and level numbers stored
 * in each constraint into zero-based values for callers, and the Set and Add methods turn them
 * back. Each Add, Set and Remove method that changes the list calls SetDirty, which raises
 * DirtyChanged for any subscribers. The Constraints property is the serialized form of the list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using BRASATEC.Application;

namespace BRASATEC.Data.CBC
{
    /// <summary>
    /// Holds constraint info
    /// </summary>
    public class ConstraintInfo : ICBCConstraintInfo, ISupportDirtyEvents, ISupportErrorQueries
    {
        #region Fields

        // List of constraints
        List<Constraint> lstConstraints = new List<Constraint>();

        // Dirty
        bool bIsDirty = false;

        #endregion

        #region Properties

        public bool Enabled { get; set; }

        /// <summary>
        /// The getter returns a new array, so changing its slots does not alter the list, although
        /// the constraint objects themselves are shared. The setter replaces the whole list and
        /// does not mark the object dirty.
        /// </summary>
        public Constraint[] Constraints
        {
            get { return (lstConstraints.ToArray()); }
            set { lstConstraints = new List<Constraint>(value); }
        }

        /// <summary>
        /// Unlike the typed methods, this indexer neither checks the index itself nor marks the
        /// object dirty; an out-of-range index fails inside List.
        /// </summary>
        [XmlIgnore]
        public Constraint this[int iIdx]
        {
            get { return (lstConstraints[iIdx]); }
            set { lstConstraints[iIdx] = value; }
        }

        [XmlIgnore]
        public int Count
        {
            get { return (lstConstraints.Count); }
        }

        #endregion

        #region Methods

        public int GetConstraintCount()
        {
            return (lstConstraints.Count);
        }
        public ConstraintType GetConstraintType(int iIdx)
        {
            // A negative index or one at or past Count is rejected before the list is touched.
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            return (lstConstraints[iIdx].Type);
        }
        /// <summary>
        /// Stored values are one-based. For example, Attribute 2, Level1 1 and Level2 3 come back
        /// as 1, 0 and 2.
        /// </summary>
        public void GetLevelConstraint(int iIdx, ref int iAtt, ref int iLev1, ref int iLev2)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (!(lstConstraints[iIdx] is LevelConstraint))
                throw new ArgumentException();

            LevelConstraint cst = (this.lstConstraints[iIdx] as LevelConstraint);
            iAtt = cst.Attribute - 1;
            iLev1 = cst.Level1 - 1;
            iLev2 = cst.Level2 - 1;
        }
        /// <summary>
        /// When the slot already holds a level constraint, it is changed in place only if at least
        /// one shifted value differs, so writing back identical values does not mark the object
        /// dirty. The returned IsDirty also reflects earlier changes that have not been cleared,
        /// not just this call.
        /// </summary>
        public bool SetLevelConstraint(int iIdx, int iAtt, int iLev1, int iLev2)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (lstConstraints[iIdx] is LevelConstraint)
            {
                LevelConstraint cst = (this.lstConstraints[iIdx] as LevelConstraint);
                if (iAtt + 1 != cst.Attribute || iLev1 + 1 != cst.Level1 || iLev2 + 1 != cst.Level2)
                {
                    cst.Attribute = iAtt + 1;
                    cst.Level1 = iLev1 + 1;
                    cst.Level2 = iLev2 + 1;
                    SetDirty();
                }
            }
            else
            {
                // A constraint of another type at this index is replaced by a new level
                // constraint, which changes the slot's type.
                this.lstConstraints[iIdx] = new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1);
                SetDirty();
            }
            return (this.IsDirty);
        }
        public bool AddLevelConstraint(int iAtt, int iLev1, int iLev2)
        {
            // The zero-based arguments are stored one-based, so AddLevelConstraint(0, 0, 1) stores
            // Attribute 1, Level1 1, Level2 2.
            lstConstraints.Add(new LevelConstraint(iAtt + 1, iLev1 + 1, iLev2 + 1));
            SetDirty();
            return (this.IsDirty);
        }
        public void GetLinearZeroConstraint(int iIdx, ref int iAtt, ref ConstraintComparator comparator)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (!(lstConstraints[iIdx] is LinearZeroConstraint))
                throw new ArgumentException();

            LinearZeroConstraint cst = (this.lstConstraints[iIdx] as LinearZeroConstraint);
            iAtt = cst.Attribute - 1;
            comparator = cst.Comparator;
        }
        /// <summary>
        /// Follows the same pattern as SetLevelConstraint: update in place when the type matches
        /// and a value differs, otherwise replace the slot.
        /// </summary>
        public bool SetLinearZeroConstraint(int iIdx, int iAtt, ConstraintComparator comparator)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (lstConstraints[iIdx] is LinearZeroConstraint)
            {
                LinearZeroConstraint cst = (this.lstConstraints[iIdx] as LinearZeroConstraint);
                if (iAtt + 1 != cst.Attribute || comparator != cst.Comparator)
                {
                    cst.Attribute = iAtt + 1;
                    cst.Comparator = comparator;
                    SetDirty();
                }
            }
            else
            {
                lstConstraints[iIdx] = new LinearZeroConstraint(iAtt + 1, comparator);
                SetDirty();
            }
            return (this.IsDirty);
        }
        public bool AddLinearZeroConstraint(int iAtt, ConstraintComparator comparator)
        {
            lstConstraints.Add(new LinearZeroConstraint(iAtt + 1, comparator));
            SetDirty();
            return (this.IsDirty);
        }
        /// <summary>
        /// Both attribute numbers are shifted down by one; the comparator is returned unchanged.
        /// </summary>
        public void GetTwoLinearsConstraint(int iIdx, ref int iAtt1, ref ConstraintComparator comparator, ref int iAtt2)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (!(lstConstraints[iIdx] is TwoLinearsConstraint))
                throw new ArgumentException();

            TwoLinearsConstraint cst = (this.lstConstraints[iIdx] as TwoLinearsConstraint);
            iAtt1 = cst.Attribute1 - 1;
            comparator = cst.Comparator;
            iAtt2 = cst.Attribute2 - 1;
        }
        public bool SetTwoLinearsConstraint(int iIdx, int iAtt1, ConstraintComparator comparator, int iAtt2)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            if (lstConstraints[iIdx] is TwoLinearsConstraint)
            {
                TwoLinearsConstraint cst = (this.lstConstraints[iIdx] as TwoLinearsConstraint);
                if (iAtt1 + 1 != cst.Attribute1 || comparator != cst.Comparator || iAtt2 + 1 != cst.Attribute2)
                {
                    cst.Attribute1 = iAtt1 + 1;
                    cst.Comparator = comparator;
                    cst.Attribute2 = iAtt2 + 1;
                    SetDirty();
                }
            }
            else
            {
                lstConstraints[iIdx] = new TwoLinearsConstraint(iAtt1 + 1, comparator, iAtt2 + 1);
                SetDirty();
            }
            return (this.IsDirty);
        }
        public bool AddTwoLinearsConstraint(int iAtt1, ConstraintComparator comparator, int iAtt2)
        {
            lstConstraints.Add(new TwoLinearsConstraint(iAtt1 + 1, comparator, iAtt2 + 1));
            SetDirty();
            return (this.IsDirty);
        }
        /// <summary>
        /// The constraint is stored exactly as given, with no index shift, so its attribute and
        /// level numbers must already be one-based.
        /// </summary>
        public bool AddConstraint(Constraint con)
        {
            lstConstraints.Add(con);
            SetDirty();
            return (this.IsDirty);
        }
        /// <summary>
        /// Later constraints shift down one index, so callers holding indices past iIdx must adjust
        /// them.
        /// </summary>
        public bool RemoveConstraint(int iIdx)
        {
            if (iIdx < 0 || iIdx >= lstConstraints.Count)
                throw new ArgumentException();

            lstConstraints.RemoveAt(iIdx);
            SetDirty();
            return (this.IsDirty);
        }

        #endregion

        #region ISupportDirtyEvents Members

        /// <summary>
        /// Backing delegate for the explicit add and remove accessors of DirtyChanged.
        /// </summary>
        BRASATEC.Application.DirtyEventHandler dirtyChangedHandler;
        public event BRASATEC.Application.DirtyEventHandler DirtyChanged
        {
            add
            {
                dirtyChangedHandler += value;
            }
            remove
            {
                dirtyChangedHandler -= value;
            }
        }

        [XmlIgnore]
        public bool IsDirty
        {
            get { return bIsDirty; }
        }

        /// <summary>
        /// The event is raised on every call, even when the object was already dirty.
        /// </summary>
        public void SetDirty()
        {
            bIsDirty = true;
            if (dirtyChangedHandler != null)
            {
                // The flag was set just above, so this always passes DirtyEventArgs.Dirty.
                dirtyChangedHandler(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
            }
        }

        /// <summary>
        /// Raises DirtyChanged with NotDirty on every call, even when the object was already clean.
        /// </summary>
        public void ClearDirty()
        {
            bIsDirty = false;
            if (dirtyChangedHandler != null)
            {
                dirtyChangedHandler(this, bIsDirty ? DirtyEventArgs.Dirty : DirtyEventArgs.NotDirty);
            }
        }

        #endregion

        #region ISupportErrorQueries Members

        /// <summary>
        /// Always returns an empty list.
        /// </summary>
        public IEnumerable<QueryErrorInfo> QueryErrors()
        {
            List<QueryErrorInfo> infos = new List<QueryErrorInfo>();

            return (infos);
        }

        #endregion
    }
}
