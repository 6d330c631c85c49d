/*
 * Checks the game data path in-process: a binary sheet is built, LZMA-packed, served from a temp
 * folder through a file URI as the CDN, downloaded, saved and loaded. Download pumps engine frames
 * until the download manager has nothing queued and is idle. InTempFolder gives each test its own
 * root, points the persistent path variable into it and undoes both afterwards. The "InProcess"
 * collection keeps these tests from running in parallel with others in that collection.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using SharpCompress.Compressors.LZMA;
using UnityEngine;
using Xunit;

[Collection("InProcess")]
public class DataPathTests
{
	/// <summary>
	/// Builds a binary game data file whose leading 3 is the version AssertSheetLoads expects. It
	/// holds one HeroInfo sheet with a Key and a Name column, the Name cell being "Aria".
	/// trailingVersion comes last; the download saves it as the "Data" config value.
	/// </summary>
	static byte[] Sheet(int trailingVersion)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m);
		// Writes the character count, then UTF-16LE bytes, so "Key" takes 4 + 6 bytes.
		Action<string> str = s => { w.Write(s.Length); w.Write(Encoding.Unicode.GetBytes(s)); };
		w.Write(3);
		w.Write(1);
		str("HeroInfo");
		w.Write(2);
		str("Key");
		w.Write((int)fcE_DATA_TYPE.INT);
		w.Write(1);
		w.Write(5);
		w.Write(5);
		str("Name");
		w.Write((int)fcE_DATA_TYPE.STRING);
		w.Write(1);
		w.Write(5);
		str("Aria");
		w.Write(trailingVersion);
		return m.ToArray();
	}

	/// <summary>
	/// Lays out the LZMA properties, then the uncompressed length as an 8-byte long, then the
	/// compressed body. Body is read only after the using block has disposed the encoder.
	/// </summary>
	static byte[] Pack(byte[] data)
	{
		MemoryStream body = new MemoryStream();
		byte[] props;
		using (LzmaStream lzma = new LzmaStream(new LzmaEncoderProperties(), false, body))
		{
			lzma.Write(data, 0, data.Length);
			props = lzma.Properties;
		}
		MemoryStream packed = new MemoryStream();
		packed.Write(props);
		packed.Write(BitConverter.GetBytes((long)data.Length));
		packed.Write(body.ToArray());
		return packed.ToArray();
	}

	/// <summary>
	/// Pumps at most 300 frames 5 ms apart and asserts nothing itself. A download that never goes
	/// idle shows up as a failing assertion afterwards.
	/// </summary>
	static void Download(Action queue)
	{
		fcDownloadManager.Init(string.Empty);
		queue();
		for (int i = 0; i < 300 && (fcDownloadManager.Instance.p_count > 0 || fcDownloadManager.Instance.p_state != fcE_Down_State.Idle); i++)
		{
			EngineHost.Frame();
			Thread.Sleep(5);
		}
	}

	static void InTempFolder(Action<string> test)
	{
		// A fresh Guid folder per test, so runs never see each other's files; the finally block
		// removes it and clears the variable even when the test fails.
		string root = Path.Combine(Path.GetTempPath(), "data-path-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(root);
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", Path.Combine(root, "persistent"));
		try
		{
			test(root);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_PATH", null);
			Directory.Delete(root, true);
		}
	}

	static void AssertSheetLoads()
	{
		// Begin and then Next move to the first HeroInfo row before its Name cell is read.
		fcDataLoader loader = new fcDataLoader();
		Assert.True(loader.LoadBinary(AssetName.GameData.GAME_DATA));
		Assert.Equal(3, loader.p_iDataVersion);
		fcDataSheet sheet = loader.FindSheet("HeroInfo");
		sheet.Begin();
		Assert.True(sheet.Next());
		string name = null;
		Assert.True(sheet.GetData("Name", ref name));
		Assert.Equal("Aria", name);
	}

	[Fact]
	public void CompressedGameDataIsUnpackedSavedUnderItsTrailingVersionAndLoaded()
	{
		InTempFolder(root =>
		{
			byte[] raw = Sheet(7);
			File.WriteAllBytes(Path.Combine(root, "GameData_Client.compress"), Pack(raw));
			// s_data_version 1 and no saved "Data" value, so the packed file is fetched from the
			// folder.
			fcVersionInfo.s_data_cdn = new Uri(root).AbsoluteUri + "/";
			fcVersionInfo.s_data_version = 1;
			Download(fcVersionInfo.Info_LoadGameData);

			Assert.Equal(raw, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "GameData_Client.bytes")));
			string saved = null;
			Assert.True(fcGameConfig.Get("Data", ref saved));
			// The saved value is the sheet's trailing 7, not s_data_version's 1.
			Assert.Equal("7", saved);
			AssertSheetLoads();
		});
	}

	[Fact]
	public void SavedGameDataOfTheSameVersionIsReadWithoutTheCdn()
	{
		InTempFolder(root =>
		{
			File.WriteAllBytes(Path.Combine(Application.persistentDataPath, "GameData_Client.bytes"), Sheet(7));
			fcGameConfig.Set("Data", "7");
			fcGameConfig.Save();
			// The CDN points at a folder that does not exist, so the load can pass only by reading
			// the saved file whose "Data" 7 matches s_data_version 7.
			fcVersionInfo.s_data_cdn = new Uri(Path.Combine(root, "missing")).AbsoluteUri + "/";
			fcVersionInfo.s_data_version = 7;
			Download(fcVersionInfo.Info_LoadGameData);

			AssertSheetLoads();
		});
	}

	[Fact]
	public void DownloadedTextSheetLoadsCellsByKeyAndDropsUntypedColumns()
	{
		InTempFolder(root =>
		{
			// Text sheet rows are split by ",": names, then types, then data. Note has type "none"
			// and an empty line precedes the single row; the file is written with a UTF-8 byte
			// order mark. The facts below expect Note dropped and exactly one row.
			File.WriteAllText(Path.Combine(root, "EmoticonList.txt"), "Key\t,Name\t,Note\nint\t,string\t,none\n\n5\t,Smile\t,x\n", new UTF8Encoding(true));
			Download(() => fcDownloadManager.Instance.AddDown(new fcDownInfo("EmoticonList.txt", new Uri(root).AbsoluteUri + "/")));

			fcDataLoader loader = new fcDataLoader();
			Assert.True(loader.LoadText("EmoticonList.txt"));
			fcDataSheet sheet = loader.FindSheet("EmoticonList.txt");
			Assert.Null(sheet.GetColum("Note"));
			sheet.Begin();
			Assert.True(sheet.Next());
			int key = 0;
			string name = null;
			Assert.True(sheet.GetData("Key", ref key));
			Assert.True(sheet.GetData("Name", ref name));
			Assert.Equal((5, "Smile"), (key, name));
			Assert.False(sheet.Next());
		});
	}
}
