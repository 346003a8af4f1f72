/*
 * PatchFileInfo holds a patch entry's version, path and size; FilePatchData wraps an AssetLoad and
 * forwards its status, progress, text, bytes, error and disposal to it.
 */
using System;



public class PatchFileInfo
{
	public long 	lVersion;
	public string	strPath;
	public long 	lSize;
}

public class FilePatchData
{
	public AssetLoad	pAssetData;

	public bool isDone { get { return pAssetData.IsDone(); } }

	public float progress { get { return pAssetData.Progress(); } } 

	public void Dispose() { pAssetData.Dispose(); }

	public string 		text { get { return pAssetData.Text(); } }
	public byte[]		bytes { get { return pAssetData.Byte(); } }
	public string 		error { get { return pAssetData.ErrMessage(); } }
}
