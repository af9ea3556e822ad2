/*
 * Exercises ConstraintInfo through both the class and ICBCConstraintInfo. The tests cover adding,
 * reading, setting and removing the three constraint kinds, the DirtyChanged events,
 * Constraint.Import, conversion of LegacyConstraintFile and LegacyAttributeFile records, and XML
 * round trips. The Get and Set methods take and return 0-based attribute and level indexes. The
 * stored Constraint objects, reached through the indexer, hold them 1-based, so the two views
 * differ by one. ThreeKinds builds the shared fixture: one constraint of each kind, in the order
 * Level, LinearZero, TwoLinears.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using BRASATEC.Data.CBC;
using BRASATEC.Data.Legacy;
using Xunit;

namespace BRASATEC.Tests
{
	/// <summary>
	/// The study's constraints in ConstraintInfo, their import and legacy conversions, and XML.
	/// </summary>
	public class ConstraintInfoTests
	{
		private static ConstraintInfo ThreeKinds()
		{
			ConstraintInfo info = new ConstraintInfo();
			info.AddLevelConstraint(0, 2, 1);
			info.AddLinearZeroConstraint(3, ConstraintComparator.LessThan);
			info.AddTwoLinearsConstraint(1, ConstraintComparator.GreaterThan, 4);
			return info;
		}

		[Fact]
		public void ConstraintsAreAddedReadBackAndRemoved()
		{
			ConstraintInfo info = new ConstraintInfo();
			List<bool> lstEvents = new List<bool>();
			// Records the IsDirty value carried by each event, so the test can check the exact
			// sequence of raises.
			info.DirtyChanged += (s, e) => lstEvents.Add(e.IsDirty);
			ICBCConstraintInfo iInfo = info;
			Assert.True(iInfo.AddLevelConstraint(0, 2, 1));
			iInfo.AddLinearZeroConstraint(3, ConstraintComparator.LessThan);
			iInfo.AddTwoLinearsConstraint(1, ConstraintComparator.GreaterThan, 4);

			Assert.Equal(3, iInfo.GetConstraintCount());
			Assert.Equal(ConstraintType.Level, iInfo.GetConstraintType(0));
			Assert.Equal(ConstraintType.LinearZero, iInfo.GetConstraintType(1));
			Assert.Equal(ConstraintType.TwoLinears, iInfo.GetConstraintType(2));

			// Given and read back 0-based, stored 1-based.
			int iAtt = -1, iLev1 = -1, iLev2 = -1, iAtt2 = -1;
			ConstraintComparator comp = ConstraintComparator.GreaterThan;
			iInfo.GetLevelConstraint(0, ref iAtt, ref iLev1, ref iLev2);
			Assert.Equal(new int[] { 0, 2, 1 }, new int[] { iAtt, iLev1, iLev2 });
			// The indexer exposes the stored objects, so here the values appear shifted by one.
			LevelConstraint lev = (LevelConstraint)info[0];
			Assert.Equal(new int[] { 1, 3, 2 }, new int[] { lev.Attribute, lev.Level1, lev.Level2 });
			iInfo.GetLinearZeroConstraint(1, ref iAtt, ref comp);
			Assert.Equal(3, iAtt);
			Assert.Equal(ConstraintComparator.LessThan, comp);
			iInfo.GetTwoLinearsConstraint(2, ref iAtt, ref comp, ref iAtt2);
			Assert.Equal(new int[] { 1, 4 }, new int[] { iAtt, iAtt2 });
			Assert.Equal(ConstraintComparator.GreaterThan, comp);
			// The 0-based second attribute 4 is stored as 5.
			Assert.Equal(5, ((TwoLinearsConstraint)info[2]).Attribute2);

			info.ClearDirty();
			Assert.False(info.IsDirty);
			Assert.True(iInfo.RemoveConstraint(1));
			// Removing index 1 moves the TwoLinears constraint down to index 1.
			Assert.Equal(ConstraintType.TwoLinears, iInfo.GetConstraintType(1));
			Assert.Equal(2, info.Count);
			// Each of the three adds raises true, even when the object is already dirty.
			// ClearDirty raises false, and the removal raises true again.
			Assert.Equal(new bool[] { true, true, true, false, true }, lstEvents.ToArray());
			Assert.Empty(info.QueryErrors());
		}

		[Fact]
		public void SetChangesInPlaceOrReplacesAnotherKind()
		{
			ConstraintInfo info = ThreeKinds();
			info.ClearDirty();
			int iEvents = 0;
			info.DirtyChanged += (s, e) => iEvents++;

			// The same values change nothing and raise nothing.
			Assert.False(info.SetLevelConstraint(0, 0, 2, 1));
			Assert.False(info.SetLinearZeroConstraint(1, 3, ConstraintComparator.LessThan));
			Assert.False(info.SetTwoLinearsConstraint(2, 1, ConstraintComparator.GreaterThan, 4));
			Assert.Equal(0, iEvents);

			// Other values of the same kind are written into the same constraint.
			Constraint first = info[0];
			// A Set with changed values of the same kind keeps the same object. The 0-based
			// attribute 1 is stored as 2.
			Assert.True(info.SetLevelConstraint(0, 1, 0, 3));
			Assert.Same(first, info[0]);
			Assert.Equal(2, ((LevelConstraint)info[0]).Attribute);
			info.SetLinearZeroConstraint(1, 3, ConstraintComparator.GreaterThan);
			Assert.Equal(ConstraintComparator.GreaterThan, info[1].Comparator);

			// Another kind replaces it.
			info.SetTwoLinearsConstraint(0, 2, ConstraintComparator.LessThan, 0);
			Assert.Equal(ConstraintType.TwoLinears, info.GetConstraintType(0));
			info.SetLevelConstraint(1, 0, 0, 1);
			Assert.Equal(ConstraintType.Level, info.GetConstraintType(1));
			info.SetLinearZeroConstraint(2, 1, ConstraintComparator.LessThan);
			Assert.Equal(ConstraintType.LinearZero, info.GetConstraintType(2));
			// Two same-kind changes and three kind replacements give 5 events, one per change.
			Assert.Equal(5, iEvents);

			// Reading a constraint as the wrong kind, or outside the list, is refused.
			int iAtt = 0, iLev = 0;
			ConstraintComparator comp = ConstraintComparator.LessThan;
			// Index 0 is now TwoLinears, 1 is Level and 2 is LinearZero, so each read here asks
			// for the wrong kind. With 3 constraints, indexes 3 and -1 are out of range.
			Assert.Throws<ArgumentException>(() => info.GetLevelConstraint(0, ref iAtt, ref iLev, ref iLev));
			Assert.Throws<ArgumentException>(() => info.GetLinearZeroConstraint(1, ref iAtt, ref comp));
			Assert.Throws<ArgumentException>(() => info.GetTwoLinearsConstraint(2, ref iAtt, ref comp, ref iLev));
			Assert.Throws<ArgumentException>(() => info.GetConstraintType(3));
			Assert.Throws<ArgumentException>(() => info.SetLevelConstraint(-1, 0, 0, 1));
			Assert.Throws<ArgumentException>(() => info.RemoveConstraint(3));
		}

		[Fact]
		public void ImportReadsLevelAndLinearZeroRecords()
		{
			// A non-zero third value yields a Level constraint with the numbers kept as given.
			LevelConstraint lev = Assert.IsType<LevelConstraint>(Constraint.Import(2, 1, 3));
			Assert.Equal(new int[] { 2, 1, 3 }, new int[] { lev.Attribute, lev.Level1, lev.Level2 });
			Assert.Equal(ConstraintType.Level, lev.Type);

			// A zero third value yields LinearZero. A positive second value gives GreaterThan,
			// while 0 or -1 give LessThan.
			LinearZeroConstraint lin = Assert.IsType<LinearZeroConstraint>(Constraint.Import(4, 1, 0));
			Assert.Equal(4, lin.Attribute);
			Assert.Equal(ConstraintComparator.GreaterThan, lin.Comparator);
			Assert.Equal(ConstraintType.LinearZero, lin.Type);
			Assert.Equal(ConstraintComparator.LessThan, Constraint.Import(4, 0, 0).Comparator);
			Assert.Equal(ConstraintComparator.LessThan, Constraint.Import(4, -1, 0).Comparator);

			// An imported record is stored as it is, already 1-based.
			ConstraintInfo info = new ConstraintInfo();
			info.AddConstraint(Constraint.Import(2, 1, 3));
			int iAtt = 0, iLev1 = 0, iLev2 = 0;
			info.GetLevelConstraint(0, ref iAtt, ref iLev1, ref iLev2);
			// The imported 2, 1, 3 are taken as already 1-based, so the getter returns 1, 0, 2.
			Assert.Equal(new int[] { 1, 0, 2 }, new int[] { iAtt, iLev1, iLev2 });
		}

		[Fact]
		public void LegacyRecordsAreConverted()
		{
			// A legacy level record is copied unshifted, so 3, 2, 1 stays 3, 2, 1.
			LevelConstraint lev = Assert.IsType<LevelConstraint>(new LegacyConstraintFile.LevelConstraint(3, 2, 1).ToCBCConstraint());
			Assert.Equal(new int[] { 3, 2, 1 }, new int[] { lev.Attribute, lev.Level1, lev.Level2 });
			LinearZeroConstraint lin = Assert.IsType<LinearZeroConstraint>(
				new LegacyConstraintFile.LinearZeroConstraint(2, LegacyConstraintFile.ConstraintComparator.LessThan).ToCBCConstraint());
			Assert.Equal(2, lin.Attribute);
			Assert.Equal(ConstraintComparator.LessThan, lin.Comparator);
			TwoLinearsConstraint two = Assert.IsType<TwoLinearsConstraint>(
				new LegacyConstraintFile.TwoLinearsConstraint(1, LegacyConstraintFile.ConstraintComparator.GreaterThan, 4).ToCBCConstraint());
			Assert.Equal(new int[] { 1, 4 }, new int[] { two.Attribute1, two.Attribute2 });
			Assert.Equal(ConstraintComparator.GreaterThan, two.Comparator);

			// A legacy comparator with no counterpart is rejected.
			Assert.Throws<ArgumentException>(() => ((LegacyConstraintFile.ConstraintComparator)7).ToCBCComparator());
			Assert.Throws<ArgumentException>(() =>
				new LegacyConstraintFile.LinearZeroConstraint(2, (LegacyConstraintFile.ConstraintComparator)7).ToCBCConstraint());

			// Task records keep their order, labels, types and inclusion.
			CBCData.ChoiceTaskListItem[] aoItems = new LegacyAttributeFile.ChoiceTaskListItem[]
			{
				new LegacyAttributeFile.ChoiceTaskListItem("Intro", LegacyAttributeFile.ChoiceTaskType.Fixed, false),
				new LegacyAttributeFile.ChoiceTaskListItem("T1", LegacyAttributeFile.ChoiceTaskType.Random, true),
			}.ToCBCChoiceTaskListItemList();
			// The list conversion keeps the item order and each label, type and include flag.
			Assert.Equal(2, aoItems.Length);
			Assert.Equal("Intro", aoItems[0].TaskLabel);
			Assert.Equal(ChoiceTaskType.Fixed, aoItems[0].TaskType);
			Assert.False(aoItems[0].IncludeTask);
			Assert.Equal(ChoiceTaskType.Random, aoItems[1].TaskType);
			Assert.True(aoItems[1].IncludeTask);
			// A task type value with no named member is rejected as well.
			Assert.Throws<ArgumentException>(() => ((LegacyAttributeFile.ChoiceTaskType)5).ToCBCChoiceTaskType());
		}

		[Fact]
		public void XmlRoundTripKeepsEachKind()
		{
			ConstraintInfo info = ThreeKinds();
			info.Enabled = true;
			// Serializes through XmlSerializer and reads the text back into a new ConstraintInfo.
			XmlSerializer serializer = new XmlSerializer(typeof(ConstraintInfo));
			StringWriter writer = new StringWriter();
			serializer.Serialize(writer, info);

			ConstraintInfo read = (ConstraintInfo)serializer.Deserialize(new StringReader(writer.ToString()));
			Assert.True(read.Enabled);
			// A freshly deserialized object is not dirty, even though its properties were set
			// while reading.
			Assert.False(read.IsDirty);
			Assert.Equal(3, read.Count);
			Assert.Equal(ConstraintType.Level, read.GetConstraintType(0));
			Assert.Equal(ConstraintType.LinearZero, read.GetConstraintType(1));
			Assert.Equal(ConstraintType.TwoLinears, read.GetConstraintType(2));

			int iAtt = 0, iLev1 = 0, iLev2 = 0;
			ConstraintComparator comp = ConstraintComparator.GreaterThan;
			read.GetLevelConstraint(0, ref iAtt, ref iLev1, ref iLev2);
			// The round trip keeps the same 0-based values that ThreeKinds passed in.
			Assert.Equal(new int[] { 0, 2, 1 }, new int[] { iAtt, iLev1, iLev2 });
			read.GetLinearZeroConstraint(1, ref iAtt, ref comp);
			Assert.Equal(3, iAtt);
			Assert.Equal(ConstraintComparator.LessThan, comp);
			read.GetTwoLinearsConstraint(2, ref iAtt, ref comp, ref iLev1);
			Assert.Equal(new int[] { 1, 4 }, new int[] { iAtt, iLev1 });
			Assert.Equal(ConstraintComparator.GreaterThan, comp);
		}
	}
}
