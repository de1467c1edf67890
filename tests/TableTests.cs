using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// KDataManager.Load run as the title runs it, over the built tables and over small broken ones.
/// </summary>
public class TableTests : IDisposable
{
	readonly string m_tempFolder = Path.Combine(Path.GetTempPath(), "tabletests_" + Guid.NewGuid().ToString("N"));
	bool m_loaded;

	public TableTests()
	{
		Directory.CreateDirectory(m_tempFolder);
		EngineLoop.ResourcesFolder = null;
		EngineLoop.DataFolder = m_tempFolder;
		EngineLoop.Reset();
	}

	public void Dispose()
	{
		EngineLoop.Reset();
		EngineLoop.ResourcesFolder = null;
		EngineLoop.DataFolder = null;
		Directory.Delete(m_tempFolder, true);
	}

	IEnumerator CoLoadData()
	{
		KDataManager data = KMonoSingletonGeneratable<KDataManager>.Instance;
		yield return data.StartCoroutine(data.Load());
		m_loaded = true;
	}

	/// <summary>KApp sets the GUI up before the title; then the title loads the tables in a coroutine.</summary>
	KDataManager Load()
	{
		KMonoSingletonGeneratable<KGUI>.Instance.Init();
		KDataManager data = KMonoSingletonGeneratable<KDataManager>.Instance;
		data.StartCoroutine(CoLoadData());
		for (int frame = 0; frame < 1000 && !m_loaded; ++frame)
			EngineLoop.RunFrame();
		return data;
	}

	/// <summary>A Resources folder with the game's assets but only the given tables.</summary>
	void UseResources(params (string name, byte[] bytes)[] tables)
	{
		string built = Path.Combine(AppContext.BaseDirectory, "Resources");
		string data = Path.Combine(m_tempFolder, "Resources", "data");
		Directory.CreateDirectory(data);
		foreach (string file in Directory.GetFiles(built, "*", SearchOption.AllDirectories))
		{
			string relative = Path.GetRelativePath(built, file);
			if (relative.StartsWith("data" + Path.DirectorySeparatorChar))
				continue;
			string copy = Path.Combine(m_tempFolder, "Resources", relative);
			Directory.CreateDirectory(Path.GetDirectoryName(copy));
			File.Copy(file, copy);
		}
		foreach ((string name, byte[] bytes) in tables)
			File.WriteAllBytes(Path.Combine(data, name + ".bytes"), bytes);
		EngineLoop.ResourcesFolder = Path.Combine(m_tempFolder, "Resources");
	}

	/// <summary>A table file: the row count, then per row the 2-byte prefix and the columns (int or string).</summary>
	static byte[] Table(short count, params object[][] rows)
	{
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(count);
		foreach (object[] row in rows)
		{
			writer.Write((short)0);
			foreach (object cell in row)
			{
				if (cell is int)
					writer.Write((int)cell);
				else
				{
					byte[] text = Encoding.UTF8.GetBytes((string)cell);
					writer.Write((short)text.Length);
					writer.Write(text);
				}
			}
		}
		return stream.ToArray();
	}

	static readonly byte[] ms_attendance = Table(1, new object[] { 1, 900001, 100 });

	[Fact]
	public void EveryBuiltTableLoadsWithoutAMessageBox()
	{
		Load();

		Assert.True(m_loaded);
		Assert.Empty(EngineLoop.Exceptions);
		Assert.Null(GameObject.Find("MSG"));
	}

	[Fact]
	public void GettersReturnTheRowsTheSourcesHold()
	{
		KDataManager data = Load();

		// An item by index, with its options.
		KWeaponItemData sword = Assert.IsType<KWeaponItemData>(data.GetItemData(100003));
		Assert.Equal("Flame Edge", sword.m_name);
		Assert.Equal(eITEM_CLASS.LEGEND, sword.m_class);
		Assert.Equal(100, sword.m_weaponDamage);
		Assert.Equal(new[] { 1, 12 }, sword.m_options);
		Assert.Equal(eOPTION_TYPE.FIRE_DMG, data.GetOptionData(12).m_type);

		// A floor's monsters and a monster group.
		KMapData floor = data.GetMapData(4);
		Assert.Equal(16, floor.m_count);
		Assert.Equal(new[] { 101002, 103001, 102001 }, floor.m_monsterIndexs);
		Assert.Equal(new[] { 102001, 103001 }, data.GetUnitGroupDatas(2)[0].m_unitIndexs);

		// Shop rows by the store's product id, which carries the "_g" suffix.
		Assert.Equal("diamond_chest_g", data.GetShopData(2).m_productID);
		Assert.Equal(2, data.GetShopIndexByProductID("diamond_chest_g"));
		Assert.Equal(0, data.GetShopIndexByProductID("diamond_chest"));
		Assert.Equal(101, (int)data.GetPackageShopDataByProductID("pkg_growth_g").m_index);
	}

	[Fact]
	public void AShortRowShowsTheLoadErrorBoxAndLoadingGoesOn()
	{
		// The last row's string says 12 bytes but the file ends after 5.
		byte[] slots = Table(2, new object[] { 1, 1, "rune_slot_01" }, new object[] { 2, 2, "rune_slot_02" });
		Array.Resize(ref slots, slots.Length - 7);
		UseResources(("RUNESLOTTYPE", slots), ("EVENTATTENDANCE", ms_attendance));

		KDataManager data = Load();

		Assert.True(m_loaded);
		Assert.Empty(EngineLoop.Exceptions);
		GameObject box = GameObject.Find("MSG");
		Assert.NotNull(box);
		Assert.True(KUtil.FindGameObjectByName(box, "btn_0").activeSelf);
		Assert.Equal(2, data.m_runeSlotTable.Count);
		Assert.Equal("rune_slot_01", data.m_runeSlotTable[0].m_slotImageName);
		Assert.Equal("", data.m_runeSlotTable[1].m_slotImageName);
		Assert.Equal(900001, data.GetAccumRewardData(1).m_itemIndex);
	}

	/// <summary>A marked table: the marker, the rows, the key and the rows' digest under that key.</summary>
	static byte[] Marked(byte[] table, byte[] key)
	{
		byte[] data = new byte[KDataManager.m_bombomShakeItShakeIt.Length + table.Length];
		KDataManager.m_bombomShakeItShakeIt.CopyTo(data, 0);
		table.CopyTo(data, KDataManager.m_bombomShakeItShakeIt.Length);
		MemoryStream stream = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(data);
		writer.Write((short)key.Length);
		writer.Write(key);
		writer.Write(new System.Security.Cryptography.HMACMD5(key).ComputeHash(data));
		return stream.ToArray();
	}

	[Fact]
	public void AnAlteredMarkedTableGetsTheDamagedBoxWhoseOkQuits()
	{
		byte[] key = Encoding.UTF8.GetBytes("table key");
		byte[] slots = Marked(Table(1, new object[] { 1, 1, "rune_slot_01" }), key);
		byte[] attendance = Marked(ms_attendance, key);
		// One reward count changed after the digest was made.
		attendance[attendance.Length - 16 - key.Length - 2 - 1] ^= 1;
		UseResources(("RUNESLOTTYPE", slots), ("EVENTATTENDANCE", attendance));
		new GameObject("KApp").AddComponent<KApp>().enabled = false;

		KDataManager data = Load();

		Assert.True(m_loaded);
		Assert.Equal("rune_slot_01", data.m_runeSlotTable[0].m_slotImageName);
		GameObject box = Assert.Single(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "MSG").gameObject;
		Assert.False(EngineLoop.QuitRequested);
		UICamera.SendClick(KUtil.FindGameObjectByName(box, "btn_0"));
		Assert.True(EngineLoop.QuitRequested);
	}

	[Fact]
	public void AMisalignedRowEndsTheFileWithAnExceptionAndNoBox()
	{
		// Three rows counted, two written: the third reads past the end of the file.
		byte[] slots = Table(3, new object[] { 1, 1, "rune_slot_01" }, new object[] { 2, 2, "rune_slot_02" });
		UseResources(("RUNESLOTTYPE", slots));

		KDataManager data = Load();

		Assert.IsType<IndexOutOfRangeException>(Assert.Single(EngineLoop.Exceptions));
		Assert.Null(GameObject.Find("MSG"));
		Assert.Equal(2, data.m_runeSlotTable.Count);
	}
}
