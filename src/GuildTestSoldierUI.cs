/*
 * Window that hosts the helper grid: Create builds the grid and requests the helper list from the
 * network, SetInfo hands received data to the grid, and Update drives it.
 */
using UnityEngine;

class GuildTestSoldierUI : UIBase
{
	GuildTestSoldierDragGrid DragUi = new GuildTestSoldierDragGrid();

	public GuildTestSoldierUI()
	{

	}

	public override void Create()
	{
		DragUi.Create(m_pParent, 1);

		DragUi.SetList();

		// 길드용병리스트 요청
		JCNetworkManager.Instance.SendGetGuildMazeHelperListReq(null);
	}

	public override void OnClick(GameObject gs)
	{
		switch (gs.name)
		{
			case "CloseButton":
				{
					CloseUI();
				}
				break;
		}
	}

	protected override string GetClassName()
	{
		return "GuildTestSoldierUI";
	}

	/// <summary>
	/// Shows GuildMazeLobbyUI again when it exists, and also the ALLBG UI, before the base close.
	/// </summary>
	public override bool CloseUI()
	{
		UIBase pUIBase = UIManager.Instance().GetUI("GuildMazeLobbyUI");
		if (pUIBase != null)
		{
			pUIBase.SetActive(true);
		}

		AllBGUI pUI = (AllBGUI)UIManager.Instance().GetUI("ALLBG");
		pUI.SetActive(true);

		base.CloseUI();
		return true;
	}

	public void SetInfo(GUILD_MAZE_GUILD_MEMBER_DATA_SUMMARY[] MazeHelperSlot)
	{
		DragUi.SetInfo(MazeHelperSlot);
	}

	public override bool Update()
	{
		DragUi.Update();
		return true;
	}
}
