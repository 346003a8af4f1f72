/*
 * Holds one panel row's state: its root and hide objects, parallel per-icon arrays of IDs,
 * buttons, textures and load flags, two-dimensional sub-icon arrays, and an index.
 */
using UnityEngine;

public class PanelItemInfo
{
	public int[] iIconID;

	public string[] strIconID;

	public UIButton[] pButtons;

	public UITexture[] pIconTexture;

	public UITextureInfo[] pTexInfo;

	public bool[] bIconLoad;

	public UITexture[,] pSubIconTexture;

	public UISprite[,] pSubIconSprite;

	public bool[,] bSubIconLoad;

	public GameObject pPanelRootObj;

	public Transform pHideObj;

	public bool bSettingUI;

	public bool bBeforeActive;

	public int nIdx;
}
