/*
 * Compares the patch version saved in persistent storage with the one packed inside the expansion
 * OBB to decide whether downloaded patch data is stale. The constructor starts two coroutines on
 * the parent MonoBehaviour that read both version.json files through WWW into static fields.
 * Update returns false until both values are set. Once they are, if the packed version is at least
 * the downloaded one, it wipes the downloaded data from the persistent data folder. A value of
 * zero means a file was missing or had no version, and the comparison is skipped.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using System;


/// <summary>
/// 패치버젼체크 이 스크립트는 스트리밍버젼에서서 로딩시간을 줄이거나 데이타확인 및 새로운에셋번들파일을 찾기 위해 사용되어짐.
/// </summary>
public class PatchVersionCheck
{
	/// <summary>
	/// -1 means not read yet; 0 means missing or without a version line. Both are static, so
	/// IsChecked reports on any instance.
	/// </summary>
	private static long iDownloadVersion = -1;
	private static long iClientInVersion = -1;
	

	MonoBehaviour m_parent = null;

	/// <summary>
	/// Reading starts at construction, so the parent must be active to run the coroutines.
	/// </summary>
	public PatchVersionCheck( MonoBehaviour parent )
	{
		m_parent = parent;
		PatchVersionFileRead();
	}

	public static bool IsChecked()
	{
		if( iDownloadVersion >= 0 && iClientInVersion >= 0 )
		{
			return true;
		}

		return false;
	}

	private void PatchVersionFileRead()
	{
		string strDownVersionPath = DataManager.PathForPersistentDataPath("version.json");
		string strCliendInVersionPath = "";

		// When both OBBs exist, the main OBB path wins because it is assigned last. Without an
		// expansion file, the path stays empty and the packed version becomes 0.
		string strExpansionFilePath = GooglePlayDownloader.GetExpansionFilePath();
		if( !string.IsNullOrEmpty( strExpansionFilePath ) )
		{
			string strPatchOBbPath = GooglePlayDownloader.GetPatchOBBPath( strExpansionFilePath );
			if( !string.IsNullOrEmpty( strPatchOBbPath ) )
			{
				strCliendInVersionPath = "jar:file://" + strPatchOBbPath + "!/patch/version.json";
			}

			string strMainOBbPath = GooglePlayDownloader.GetMainOBBPath( strExpansionFilePath );
			if( !string.IsNullOrEmpty( strMainOBbPath ) )
			{
				strCliendInVersionPath = "jar:file://" + strMainOBbPath + "!/patch/version.json";
			}
		}

		DataManager.Log( "PatchVersionCheck DownloadVersionFileName : " + strDownVersionPath );
		DataManager.Log( "PatchVersionCheck CliendInVersoinFileName : " + strCliendInVersionPath );

		m_parent.StartCoroutine( DownLoadLocalFile( true, strDownVersionPath ) );
		m_parent.StartCoroutine( DownLoadLocalFile( false, strCliendInVersionPath ) );
	}
	
	/// <summary>
	/// Call each frame until it returns true; false means at least one file is still loading.
	/// </summary>
	public bool Update()
	{
		if( iDownloadVersion < 0 || iClientInVersion < 0 ) return false;

		DataManager.Log( "PatchVersionCheck iDownloadVersion : " + iDownloadVersion );
		DataManager.Log( "PatchVersionCheck iClientInVersion : " + iClientInVersion );
		// 다운버젼과 클라이언트 버젼이 없다면 체크 넘어감.
		if( iDownloadVersion == 0 || iClientInVersion == 0 ) return true;
		// For example, a packed version of 7 against a downloaded version of 5 deletes the
		// downloaded data, while 5 against 7 keeps it.
		if( iClientInVersion >= iDownloadVersion )
		{
			// 버젼 체크 필요 없음 다운버젼을 지워줌
			DeletePatchFile();
		}

		return true;
	}

	/// <summary>
	/// Stores 0 when the path is empty, so Update is not left waiting on a file that cannot be
	/// read.
	/// </summary>
	private IEnumerator DownLoadLocalFile(bool bDownLoadVersoinFile, string Path )
	{
		long iVersion = 0;

		if(!string.IsNullOrEmpty( Path ))
		{
				WWW www = new WWW( Path );
				yield return www;
				DataManager.Log( string.Format("PatchVersionCheck {0} LoadComplet({1}) : {2}, {3}", bDownLoadVersoinFile.ToString(), iVersion, Path, www.error ) );
				DataManager.Log( string.Format("PatchVersionCheck {0} LoadComplet_Text({1}) : {2}, {3}", bDownLoadVersoinFile.ToString(), iVersion, Path, www.text ) );
				iVersion = ReadPatchList( www.text );
				www.Dispose();
				www = null;
		}

		if( bDownLoadVersoinFile )
		{
			iDownloadVersion = iVersion;
		}
		else
		{
			iClientInVersion = iVersion;
		}

		DataManager.Log( "PatchVersionCheck LoadComplet(" + iVersion + ") : " + Path );
	}
    

	/// <summary>
	/// Deletes every subfolder of the persistent data path whose name lacks "Unity", every file
	/// whose extension lacks "json", and every json file whose name starts with "version". Failures
	/// are logged and skipped, not thrown.
	/// </summary>
	private void DeletePatchFile()
	{
        DirectoryInfo di = new DirectoryInfo ( Application.persistentDataPath );

        DirectoryInfo[] directories = di.GetDirectories();
        if( directories != null && directories.Length > 0 )
        {
            for( int i = 0; i < directories.Length; ++i )
            {
                if( directories[i].Name.IndexOf( "Unity" ) >= 0) continue;

                try
                {
				    Directory.Delete ( directories[i].FullName, true );
				    DataManager.Log( "PatchVersionCheck DelDirectory : " + directories[i].Name );
                }
                catch( UnauthorizedAccessException e )
                {
                    DataManager.Log( "Directory.Delete(" + e.ToString() + " ||| " + directories[i].FullName + ")" );
                }
            }
        }

        FileInfo[] files = di.GetFiles();
        if( files != null )
        {
            for( int i = 0; i < files.Length; ++i )
            {
                if(files[i].Extension.IndexOf("json") < 0 )
                {
                    try
                    {
				        files[i].Delete ();
				        DataManager.Log( "PatchVersionCheck DelFile : " + files[i].Name );
                    }
                    catch( Exception e )
                    {
                        DataManager.Log( "Directory.Delete(" + e.ToString() + " ||| " + files[i].FullName + ")" );
                    }
                }
                else if( files[i].Name.IndexOf("version") == 0 )
                {
                    try
                    {
				        files[i].Delete ();
				        DataManager.Log( "PatchVersionCheck DelFile : " + files[i].Name );
                    }
                    catch( Exception e )
                    {
                        DataManager.Log( "Directory.Delete(" + e.ToString() + " ||| " + files[i].FullName + ")" );
                    }
                }
            }
        }
	}

    
	/// <summary>
	/// Parses each non-empty line on its own, skips lines that have an "A" or "I" value, and
	/// returns the "V" value of the first line whose "P" is "version". Returns 0 when there is none
	/// or "V" is not a number.
	/// </summary>
	private long ReadPatchList( string strText )
	{
		if( string.IsNullOrEmpty( strText ) ) return 0;

		JCJson pData = new JCJson();

		string [] sep = { "\n", "\r" };
		string[] strLine = strText.Split( sep, System.StringSplitOptions.RemoveEmptyEntries );
		for( int i = 0; i < strLine.Length; ++i )
		{
			if( string.IsNullOrEmpty( strLine[i] ) ) continue;
			
			pData.Parse( strLine[i] );
			if( !string.IsNullOrEmpty( pData.Find("A") ) || !string.IsNullOrEmpty( pData.Find("I") ) ) continue;
			
			string strType = pData.Find("P");
			string strPath = pData.Find("V");
			string strSize = pData.Find("S");

			if( strType == "version" )
			{
				long iVersion = 0;
				long.TryParse( strPath, out iVersion );

				return iVersion;
			}
		}

		return 0;
	}
}
