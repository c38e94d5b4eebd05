using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ModelTests
{
	static void Setup()
	{
		string root = GameRun.Root;
		PlayerLoop.Setup(Path.Combine(root, "Resources"), Path.Combine(Path.GetTempPath(), "ModelTests-" + Guid.NewGuid().ToString("N")));
		Control.enumManager = new EnumManager();
		Control.equipmentManager = new EquipmentManager();
		PackageManager.PackageProps = null;
		PlayerManager.player.iLevel = 30;
		PlayerManager.player.iProfessionID = 2;
	}

	// One bag item as the server writes it after the bag header (PackageManager.ReadPropsFromMsg order).
	static void PutProps(Message m, short weiZhi, long guid, string name, short stack)
	{
		m.PutShort(weiZhi);
		m.PutLong(guid);
		m.PutInt(20001);            // props id
		m.PutString(name);
		m.PutByte(3);               // quality: purple
		m.PutString("wq_jian_01");  // icon
		m.PutString("m_jian_01");   // model
		m.PutString("一把剑");
		m.PutShort(1);              // big type: equipment
		m.PutShort(1);
		m.PutShort(0);
		m.PutShort(1);              // worn at position 1
		m.PutShort(40);             // item level
		m.PutInt(0);
		m.PutInt(0);
		m.PutShort(20);             // player level needed
		m.PutShort(1);              // one profession: 2
		m.PutInt(2);
		m.PutInt(0);                // suit id
		m.PutByte(1);               // bound
		m.PutShort(stack);
		m.PutShort(99);
		m.PutInt(150);              // sells for
		m.PutInt(8);                // extracts to
		m.PutShort(1);              // one base attribute: attack 100
		m.PutByte((byte)EnumManager.EnumAttrType.iAttack);
		m.PutInt(100);
		m.PutInt(0);                // no time limit
	}

	[Fact]
	public void BagReplyFillsTheSlotsTheBagWindowShows()
	{
		Setup();
		// Reply 1300 after its result, package type and size: slot count 6, one item in slot 4.
		// The message is built with the net part's Put calls and read back from the same object.
		Message m = new Message((short)1300);
		m.PutShort(6);
		m.PutShort(1);
		PutProps(m, 4, 9001L, "青锋剑", 3);

		PackageManager pm = new PackageManager();
		typeof(PackageManager).GetMethod("ReadPropsArrayFromMsg", BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(pm, new object[] { m, EnumManager.iEnumPackage[1] });

		Props[] bag = PackageManager.PackageProps;
		Assert.Equal(6, bag.Length);
		Assert.True(bag[0].id < 0);         // empty slots are blank items with their place
		Assert.Equal(1, bag[0].iWeiZhi);
		Props p = bag[3];
		// What PackageGUI draws in the slot (Graphics.DrawPropsInfo): icon, quality frame, stack.
		Assert.Equal(9001L, p.id);
		Assert.Equal("wq_jian_01", p.strPictureName);
		Assert.Equal(3, p.iQuality);
		Assert.Equal(3, p.iCurStack);
		Assert.Equal(EnumManager.EnumFromWhere.Package, p.iFromWhere);
		// What PropsInfoGUI shows of it: title, classes, base attribute line, sale price, usability.
		Assert.Equal("Lv40青锋剑", "Lv" + p.iPropsLevel + p.strName);
		Assert.Equal("剑斗士 ", p.strProfessionNames);
		Assert.Equal("攻　　击：100", EnumManager.GetAttrString((EnumManager.EnumAttrType)5, p.baseAttr[5]));
		Assert.Equal(150, p.iYinBi);
		Assert.Equal(EnumManager.EnumBinDing.YiBangDing, p.iBinDing);
		Assert.True(p.isCanBeUse);
		Assert.True(p.isFitProfessor);
	}

	[Fact]
	public void WornItemTotalAddsSealedSpiritAndGemsOfItsSlot()
	{
		Setup();
		Props p = new Props();
		p.id = 5;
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
		Assert.Equal(127, p.totalAttr[5]);
		Assert.Equal(9, p.totalAttr[6]);
		Assert.Same(develop.aStones, p.aStonesAttr);

		// Shown again without its develop data, as PropsInfoGUI does for an unworn copy.
		p.ResetDevelopData();
		Assert.Null(p.totalAttr);
		Assert.Null(p.aFengLingAttr);
		Assert.Equal(100, p.baseAttr[5]);
	}
}
