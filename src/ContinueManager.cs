/*
 * Keeps the auto-continue settings as a 5×5 table of integers, one row per continue type and one
 * column per attribute, plus a power-save flag, and saves them to JSON text files in the
 * persistent data folder. The first instance built becomes the shared singleton and starts a
 * coroutine on the given MonoBehaviour. That coroutine reads continueAtb.json for the table and
 * flag, falls back to defaults if the read fails, then reads continuepower.json, whose flag
 * overrides the first. Callers read and write cells through GetValue/SetValue, which range-check
 * the indices, and call SaveContinueAtb to persist them.
 */
using System.Collections;

using UnityEngine;



using System;

using System.IO;




using System.Net.Sockets;




using LitJson;



//=====================================================================================

//ContinueManager

//=====================================================================================

internal class ContinueManager {



	// ====================================================================================================

	// Members

	// ====================================================================================================

	private static ContinueManager _instance = null;

	/// <summary>
	/// Written to both files; on load the value from continuepower.json is applied last, so it wins
	/// when both files are present.
	/// </summary>
	private bool m_bPowerSave;

	/// <summary>
	/// Row index is an eContinueType cast to int and column index an EContinueAttribute cast to
	/// int, so each is valid only from 0 to 4.
	/// </summary>
	private int[,] m_iAttribute = new int[5,5];



	// ====================================================================================================

	// Constructors

	// ====================================================================================================

	public ContinueManager(MonoBehaviour parent) {

		// Only the first constructed object becomes the singleton and loads the files; any later
		// instance returns here without starting the coroutine and is not reachable through
		// getInstance.
		if(_instance == null) {

			_instance = this;

		}

		else {

			return;

		}



		// The load runs as a coroutine on the parent, so until both reads finish the table holds
		// zeros and power-save is false.
		parent.StartCoroutine(_instance.LoadContinueAtb());

	}



	/// <summary>
	/// Returns null until a ContinueManager has been constructed.
	/// </summary>
	public static ContinueManager getInstance() {

		return _instance;

	}

	

	public void SaveContinueAtb() {

		string szFilePath = Application.persistentDataPath + "/continueAtb.json";



		try {

			string szWriteAtb = string.Empty;



			// Writes one line per cell, 25 in all, each a one-property object keyed "<type
			// name>_<attribute name>" with the number as a quoted string. LoadContinueAtb(string)
			// rebuilds the same keys from the enum names, so renaming an enum member leaves its
			// saved value unmatched.
			for(int i=0; i<5; i++) {

				for(int j=0; j<5; j++) {

					szWriteAtb += string.Format("{{ \"{0}_{1}\" : \"{2}\" }}\n", ((eContinueType)i).ToString(), ((EContinueAttribute)j).ToString(), m_iAttribute[i,j]);

				}

			}



			int iPowerSave = 0;

			if(m_bPowerSave) {

				iPowerSave = 1;

			}



			// The flag is stored as the string "1" or "0" after the 25 cells.
			szWriteAtb += (string.Format("{{ \"{0}\" : \"{1}\" }}\n", "POWERSAVE", iPowerSave));



			// FileMode.Create truncates any existing file, so each save replaces the whole
			// content; an exception is only printed.
			FileStream fs = new FileStream(szFilePath, FileMode.Create, FileAccess.Write);

			StreamWriter sw =  new StreamWriter(fs);

			

			sw.WriteLine(szWriteAtb);

			sw.Close();

			fs.Close();

		} 

		catch (Exception e) {

			MonoBehaviour.print("Err SaveContinueAtb() - " + e.Message);

		}

	}

	



	public void SaveContinuePower() {

		// This file holds only the power-save line and is read after continueAtb.json during
		// loading.
		string szFilePath = Application.persistentDataPath + "/continuepower.json";



		try {

			int iPowerSave = 0;

			string szWriteAtb = string.Empty;



			if(m_bPowerSave) {

				iPowerSave = 1;

			}



			szWriteAtb += (string.Format("{{ \"{0}\" : \"{1}\" }}\n", "POWERSAVE", iPowerSave));



			FileStream fs = new FileStream(szFilePath, FileMode.Create, FileAccess.Write);

			StreamWriter sw =  new StreamWriter(fs);

			

			sw.WriteLine(szWriteAtb);

			sw.Close();

			fs.Close();

		} 

		catch (Exception e) {

			MonoBehaviour.print("Err SaveContinueAtb() - " + e.Message);

		}

	}

	

	

	public IEnumerator LoadContinueAtb () {

		//1

		string szPath = DataManager.PathForPersistentDataPath("continueAtb.json", false);

		// WWW reads the local file at the given path; the yield resumes once the request has
		// finished.
		WWW www = new WWW (szPath);

		yield return www;

		

		bool bAccessSuccess = false;

		try {

			// A read error, an empty file or an exception thrown while parsing leaves
			// bAccessSuccess false, and the catch swallows the exception.
			if(www.isDone && www.error == null && www.bytes.Length > 0) {

				LoadContinueAtb(www.text);

				bAccessSuccess = true;

			}

			else {

				MonoBehaviour.print("Access Fail File: " + szPath);

			}

		}

		catch {

		}



		// On failure every cell is zeroed and power-save cleared, then Reset sets column 3 to 0
		// and column 4 to 1 in each row.
		if(!bAccessSuccess) {

			for(int i=0; i<5; i++) {

				for(int j=0; j<5; j++) {

					m_iAttribute[i,j] = 0;

				}

			}



			m_bPowerSave = false;



			Reset();

		}





		//2

		szPath = DataManager.PathForPersistentDataPath("continuepower.json", false);

		www = new WWW (szPath);

		yield return www;

		

		try {

			// A successful read here overrides the power-save flag taken from the first file.
			if(www.isDone && www.error == null && www.bytes.Length > 0) {

				LoadContinuePower(www.text);

				bAccessSuccess = true;

			}

			else {

				MonoBehaviour.print("Access Fail File: " + szPath);

			}

		}

		catch {

		}



		// bAccessSuccess still holds the first file's result, so the flag is cleared only when
		// neither file was read.
		if(!bAccessSuccess) {

			m_bPowerSave = false;

		}

	}



	public void LoadContinueAtb(string strText) {

		// Null or empty text returns at once and leaves the current values unchanged.
		if (strText == null || strText == string.Empty)

			return ;



		JsonReader reader = new JsonReader (strText);

		// Each token is compared against all 25 cell keys and then against POWERSAVE.
		while (reader.Read()) {

			string str = "";



			for(int i=0; i<5; i++) {

				for(int j=0; j<5; j++) {

					if (reader.Token.ToString () == "PropertyName" && reader.Value.ToString () == string.Format("{0}_{1}", ((eContinueType)i).ToString(), ((EContinueAttribute)j).ToString())) {

						// After a key matches, the reader moves to its value. Only string values
						// are parsed, and int.TryParse yields 0 for text that is not a number.
						if (!reader.Read()) 

							break;



						if (reader.Token.ToString () == "String") 

						{

							str = reader.Value.ToString ();

							int iPowerSave = 0;

							int.TryParse(str, out iPowerSave);

							m_iAttribute[i,j] = iPowerSave;

						}



						// Moves past the value token before the remaining keys are compared, so
						// the value is never tested as a key.
						if (!reader.Read()) 

							break;

					}

				}

			}



			// Any nonzero integer turns power-save on; "0" or unparsable text turns it off.
			if (reader.Token.ToString () == "PropertyName" && reader.Value.ToString () == "POWERSAVE") {

				if (!reader.Read()) 

					break;



				if (reader.Token.ToString () == "String") {

					str = reader.Value.ToString ();

					int iPowerSave = 0;

					int.TryParse(str, out iPowerSave);



					if(iPowerSave == 0) {

						m_bPowerSave = false;



					}

					else {

						m_bPowerSave = true;

					}

				}



				if (!reader.Read()) 

					break;

			}

		}



		reader.Close();

	}



	public void LoadContinuePower(string strText) {

		if (strText == null || strText == string.Empty)

			return ;



		JsonReader reader = new JsonReader (strText);

		// Same token scan as LoadContinueAtb(string), but only the POWERSAVE key is looked for.
		while (reader.Read()) {

			string str = "";



			if (reader.Token.ToString () == "PropertyName" && reader.Value.ToString () == "POWERSAVE") 

			{

				if (!reader.Read()) 

					break;



				if (reader.Token.ToString () == "String") {

					str = reader.Value.ToString ();

					int iPowerSave = 0;

					int.TryParse(str, out iPowerSave);



					if(iPowerSave == 0) {

						m_bPowerSave = false;

					}

					else {

						m_bPowerSave = true;

					}

				}



				if (!reader.Read()) 

					break;

			}

		}



		reader.Close();

	}





	public bool IsPowerSave() { return m_bPowerSave; }



	public void SetPowerSave(bool bPowerSave) { m_bPowerSave = bPowerSave; }



	/// <summary>
	/// Changes only columns 3 and 4 of every row (to 0 and 1); the other columns keep their values.
	/// </summary>
	public void Reset() {

		for (int i = 0; i < 5; i++) {

			m_iAttribute [i, 3] = 0;



			m_iAttribute [i, 4] = 1;

		}

	}





	/// <summary>
	/// True while a UI registered as "ContinueUI" exists.
	/// </summary>
	public bool IsViewContinueUI() {

		if(UIManager.Instance().GetUI("ContinueUI") != null) {

			return true;

		}



		return false;

	}



	/// <summary>
	/// MapStartUI is checked before DungeonStartUI, and with MapStartUI open the stage play type
	/// selects MINE or MAP. Explore types are never returned here.
	/// </summary>
	public eContinueType GetContinueType() {

		MapStartUI mapStartUI = UIManager.Instance().GetUI("MapStartUI") as MapStartUI;

		DungeonStartUI dungeonStartUI = UIManager.Instance().GetUI("DungeonStartUI") as DungeonStartUI;

		ExploreUI exploreUI = UIManager.Instance().GetUI("ExploreUI") as ExploreUI;



		if(mapStartUI != null) {

			if(JCNetworkManager.Instance.m_eStagePlayType == eSelStageType.MineStage) {

				return eContinueType.CONTINUE_MINE;

			}



			return eContinueType.CONTINUE_MAP;

		}



		if(dungeonStartUI != null) {

			return eContinueType.CONTINUE_DUNGEON;

		}



		return eContinueType.NONE;

	}



	public int GetValue(eContinueType eType, EContinueAttribute eAtb) {

		int iType = (int)eType;

		int iAtb = (int)eAtb;



		// GetUpperBound(0) is 4, so only 0 to 4 is accepted; any other index logs a message and
		// returns 0 instead of throwing.
		if(iType < 0 || m_iAttribute.GetUpperBound(0) < iType) {

			MonoBehaviour.print("Err : ContinueManager.GetValue eType Index Over");



			return 0;

		}



		if(iAtb < 0 || m_iAttribute.GetUpperBound(1) < iAtb) {

			MonoBehaviour.print("Err : ContinueManager.GetValue eAtb Index Over");



			return 0;

		}



		return m_iAttribute[(int)eType, (int)eAtb];

	}



	public void SetValue(eContinueType eType, EContinueAttribute eAtb, int iValue) {

		int iType = (int)eType;

		int iAtb = (int)eAtb;



		// An index outside 0 to 4 only logs a message, and the write is dropped.
		if(iType < 0 || m_iAttribute.GetUpperBound(0) < iType) {

			MonoBehaviour.print("Err : ContinueManager.SetValue eType Index Over");

			return;

		}



		if(iAtb < 0 || m_iAttribute.GetUpperBound(1) < iAtb) {

			MonoBehaviour.print("Err : ContinueManager.SetValue eAtb Index Over");

			return;

		}



		m_iAttribute[(int)eType, (int)eAtb] = iValue;

	}



	/// <summary>
	/// Copies the five attribute values of one row into a new array, so changing the array does not
	/// change the stored table.
	/// </summary>
	public int[] GetValue(eContinueType eType) {

		int[] iArr = new int[5];



		for(int i=0; i<5; i++) {

			iArr[i] = m_iAttribute[(int)eType, i];

		}



		return iArr;

	}

}
