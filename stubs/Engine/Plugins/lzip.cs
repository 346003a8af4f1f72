// Plugin stand-in (lzip): zip archives read and unpacked with System.IO.Compression.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

public class lzip
{
	public static List<string> ninfo = new List<string>();	// the file entries found by the last getFileInfo

	static ZipArchive Open(string zipArchive, byte[] FileBuffer)
	{
		Stream s = FileBuffer != null ? new MemoryStream(FileBuffer) : (Stream)File.OpenRead(zipArchive);
		return new ZipArchive(s, ZipArchiveMode.Read);
	}

	// lists the archive's files in ninfo and returns their unpacked size, -1 when it can't be read
	public static long getFileInfo(string zipArchive, string path, byte[] FileBuffer)
	{
		ninfo.Clear();
		long lTotal = 0;
		try
		{
			using (ZipArchive z = Open(zipArchive, FileBuffer))
			{
				foreach (ZipArchiveEntry e in z.Entries)
				{
					if (e.FullName.EndsWith("/")) continue;
					ninfo.Add(e.FullName);
					lTotal += e.Length;
				}
			}
		}
		catch (Exception)
		{
			return -1;
		}
		return lTotal;
	}

	// unpacks every entry under outPath, counting files done in progress[0] and bytes in proc[0]; 1 on success, -1 on failure
	public static int decompress_File(string zipArchive, string outPath, int[] progress, byte[] FileBuffer, int[] proc)
	{
		try
		{
			using (ZipArchive z = Open(zipArchive, FileBuffer))
			{
				foreach (ZipArchiveEntry e in z.Entries)
				{
					string strPath = Path.Combine(outPath, e.FullName);
					if (e.FullName.EndsWith("/"))
					{
						Directory.CreateDirectory(strPath);
						continue;
					}
					Directory.CreateDirectory(Path.GetDirectoryName(strPath));
					e.ExtractToFile(strPath, true);
					if (progress != null) progress[0]++;
					if (proc != null) proc[0] += (int)e.Length;
				}
			}
		}
		catch (Exception)
		{
			return -1;
		}
		return 1;
	}
}
