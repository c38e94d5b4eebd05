/*
 * Builds a worn Props whose develop data sits in the static DressEquipDevelop table. It checks
 * that CalCulateTotalAttr adds sealed spirit values and socketed gem values to the base attack,
 * skipping the unsealed hole. ResetDevelopData then clears the totals and keeps the base
 * attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class ModelTests
{
	static void Setup()
	{
		string root = GameRun.Root;
		// A new GUID gives each run its own temporary directory.
		PlayerLoop.Setup(Path.Combine(root, "Resources"), Path.Combine(Path.GetTempPath(), "ModelTests-" + Guid.NewGuid().ToString("N")));
		Control.enumManager = new EnumManager();
		Control.equipmentManager = new EquipmentManager();
		// These managers and PackageProps are static, so they are reset before each test.
		PackageManager.PackageProps = null;
		PlayerManager.player.iLevel = 30;
		PlayerManager.player.iProfessionID = 2;
	}

	[Fact]
	public void WornItemTotalAddsSealedSpiritAndGemsOfItsSlot()
	{
		Setup();
		Props p = new Props();
		p.id = 5;
		// The test expects position 1 to read its develop data from DressEquipDevelop[0].
		p.iPosition = 1;
		p.SetBaseAttr((int)EnumManager.EnumAttrType.iAttack, 100);
		EquipmentManager.DressEquipDevelop = new EquipmentManager.EquipDevelop[8];
		EquipmentManager.EquipDevelop develop = new EquipmentManager.EquipDevelop();
		EquipmentManager.DressEquipDevelop[0] = develop;
		develop.aFengLingAttr = new Props.FengLingAttr[2];
		// Hole 0 holds a rolled attribute not sealed yet: it must not count.
		develop.aFengLingAttr[0] = new Props.FengLingAttr { iHole = 0, iType = 5, iValue = 1000 };
		develop.aFengLingAttr[1] = new Props.FengLingAttr { iHole = 1, iType = 5, iValue = 7 };
		develop.aStones = new Props.StonesAttr[2];
		develop.aStones[0] = new Props.StonesAttr { iHole = 1, iPropsId = 30001, dicAttr = new Dictionary<int, int> { { 5, 20 }, { 6, 9 } } };
		develop.aStones[1] = new Props.StonesAttr { iHole = 2, iPropsId = 0 };

		p.CalCulateTotalAttr(true);
		// Attribute 5 is 100 base + 7 (sealed hole 1) + 20 (gem) = 127; hole 0's 1000 is left out.
		// Attribute 6 comes only from the gem (9), and the empty stone (id 0) adds nothing.
		Assert.Equal(127, p.totalAttr[5]);
		Assert.Equal(9, p.totalAttr[6]);
		// Same checks reference identity: the gem array is shared with the develop data, not
		// copied.
		Assert.Same(develop.aStones, p.aStonesAttr);

		// Shown again without its develop data, as PropsInfoGUI does for an unworn copy.
		p.ResetDevelopData();
		Assert.Null(p.totalAttr);
		Assert.Null(p.aFengLingAttr);
		Assert.Equal(100, p.baseAttr[5]);
	}
}
