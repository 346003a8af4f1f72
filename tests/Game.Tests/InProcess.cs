using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The game's classes in the test process, without the frame loop: the one data manager, its tables, packets on the wire.</summary>
	public static class InProcess
	{
		/// <summary>The data manager, made once as the program's first scene makes it ("Loop": PlugInNegative, then DataManager), with the game texts.</summary>
		public static DataManager Data()
		{
			DataManager pData = DataManager.Instance();
			if (pData == null)
			{
				EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
				GameObject pLoop = new GameObject("Loop");
				pLoop.AddComponent<PlugInNegative>();
				pData = pLoop.AddComponent<DataManager>();
			}
			Dictionary<string, string> pTexts = (Dictionary<string, string>)typeof(DataManager).GetField("m_GameTextDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pData);
			if (pTexts.Count == 0)
				foreach (string strLine in File.ReadAllLines(Path.Combine(PlayerSession.Root, "data", "Resources", "ds_jpn", "gametext_ja.txt")))
				{
					int iTab = strLine.IndexOf('\t');
					if (iTab > 0) pTexts[strLine.Substring(0, iTab)] = strLine.Substring(iTab + 1).Replace("\\n", "\n");
				}
			return pData;
		}

		/// <summary>Tables of data/ds, packed as the file server serves them, read into the data manager (each replaces its table).</summary>
		public static DataManager Tables(params string[] arrNames)
		{
			DataManager pData = Data();
			foreach (string strName in arrNames)
			{
				long lVersion;
				DSDataFile pFile = new DSDataFile();
				pFile.SetData(Server.DSPacker.Pack(File.ReadAllText(Path.Combine(PlayerSession.Root, "data", "ds", strName + ".txt")), out lVersion));
				typeof(DataManager).GetMethod("ParseDSFile", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pData, new object[] { strName, pFile });
				Assert.True(pFile.CheckLoadComplete(), strName);
			}
			return pData;
		}

		/// <summary>A packet as the other side reads it: written, then read, both of iSize bytes (its Size() when not given).</summary>
		public static T RoundTrip<T>(T pPacket, int iSize = -1) where T : JPPacket, new()
		{
			if (iSize < 0) iSize = pPacket.Size();
			Assert.Equal(iSize, pPacket.Size());
			byte[] pData = new byte[iSize];
			Assert.Equal(iSize, pPacket.Write(pData, 0));
			T pRead = new T();
			Assert.Equal(iSize, pRead.Read(pData, 0));
			return pRead;
		}
	}
}
