// Stand-in for the file server's table build: packs a DS table from its text form (data/ds/<Name>.txt).
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Server
{
	/// <summary>
	/// Text form: "#version N" gives the 8-byte header, "#columns t1 t2 ..." the field types of the
	/// lines after it, then one tab-separated record per line. Blank and "//" lines are skipped.
	/// </summary>
	public static class DSPacker
	{
		public static byte[] Pack(string strText, out long lVersion)
		{
			lVersion = 0;
			MemoryStream pStream = new MemoryStream();
			BinaryWriter pWriter = new BinaryWriter(pStream);
			pWriter.Write(0L);

			string[] pColumns = new string[0];
			string[] pLines = strText.Split('\n');
			for (int i = 0; i < pLines.Length; ++i)
			{
				string strLine = pLines[i].TrimEnd('\r');
				if (strLine.Trim().Length == 0 || strLine.TrimStart().StartsWith("//"))
					continue;

				if (strLine.StartsWith("#version"))
				{
					lVersion = long.Parse(strLine.Substring(8).Trim(), CultureInfo.InvariantCulture);
					continue;
				}
				if (strLine.StartsWith("#columns"))
				{
					pColumns = strLine.Substring(8).Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
					continue;
				}

				string[] pFields = strLine.Split('\t');
				if (pFields.Length != pColumns.Length)
					throw new InvalidDataException(string.Format("line {0}: {1} fields, {2} columns", i + 1, pFields.Length, pColumns.Length));

				for (int c = 0; c < pColumns.Length; ++c)
					WriteField(pWriter, pColumns[c], pFields[c], i + 1);
			}

			pWriter.Flush();
			byte[] pData = pStream.ToArray();
			BitConverter.GetBytes(lVersion).CopyTo(pData, 0);
			return pData;
		}

		static void WriteField(BinaryWriter pWriter, string strType, string strValue, int iLine)
		{
			CultureInfo pInv = CultureInfo.InvariantCulture;
			switch (strType)
			{
				case "int": pWriter.Write(int.Parse(strValue, pInv)); break;
				case "long": pWriter.Write(long.Parse(strValue, pInv)); break;
				case "short": pWriter.Write(short.Parse(strValue, pInv)); break;
				case "byte": pWriter.Write(byte.Parse(strValue, pInv)); break;
				case "float": pWriter.Write(float.Parse(strValue, pInv)); break;
				case "string":
					byte[] pBytes = Encoding.UTF8.GetBytes(strValue);
					pWriter.Write((short)pBytes.Length);
					pWriter.Write(pBytes);
					break;
				default:
					throw new InvalidDataException(string.Format("line {0}: unknown column type {1}", iLine, strType));
			}
		}
	}
}
