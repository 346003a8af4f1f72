/*
 * Registers helper characters for the guild maze through the GameStartBase flow, using the
 * GuildMazeHelper slot type. The start button refuses when every slot of that type is empty.
 * Otherwise an OK/Cancel popup asks to confirm, and OK sends the slot change and closes, showing
 * the guild maze lobby again.
 */
using UnityEngine;

internal class GuildSoldierRegisterUI : GameStartBase
{
    public override void Create()
    {
        base.Create();
        // The formation UI opens right after base creation, without a separate click.
        m_pModeStart.OpenFormationUI();
    }

    protected override void GameStart()
    {
        UIManager.Instance().OpenPopup(OnNeedGold, null, DataManager.Instance().GetGameText("Maze_SoldierRegisterPopup1"), ePopupType.ePopup_Basic, ePopupButtonType.eOKCancel, 0, 0, string.Empty);
    }

    public override bool CloseUI()
    {
        base.CloseUI();
        UIBase uI = UIManager.Instance().GetUI("GuildMazeLobbyUI");
        if (uI != null)
        {
            uI.SetActive(true);
        }
        base.CloseUI();
        return true;
    }

    protected override string GetClassName()
    {
        return "GuildSoldierRegisterUI";
    }

    protected override EPlaySlotType GetSlotType()
    {
        return EPlaySlotType.EPlaySlotType_GuildMazeHelper;
    }

    public override void OnClick(GameObject gs)
    {
        base.OnClick(gs);
    }

    private void OnNeedGold(bool bOk)
    {
        if (bOk)
        {
            // Passes null to SendChangeSlot, then closes.
            m_pModeStart.SendChangeSlot(null);
            CloseUI();
        }
    }

    protected override void GameStartButton()
    {
        if (JCNetworkManager.Instance.IsAllEmptyPlaySlot(GetSlotType()))
        {
            UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("NeedOneParty"), ePopupType.ePopup_Basic, ePopupButtonType.eOK, 0, 0, string.Empty);
        }
        else
        {
            GameStart();
        }
    }
}
