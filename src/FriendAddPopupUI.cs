/*
 * Confirmation popup for sending a friend invite. Create caches every child transform, including
 * inactive ones. SetInfo must run after Create: it stores the nickname and uses the cached
 * transforms to show the leader's icon and name. OK sends the invite for the stored nickname and
 * closes the popup once the server answers.
 */
using UnityEngine;

public class FriendAddPopupUI : PopupUI
{
	private UITextureInfo pTexLeader;
	private Transform[] m_pTransList;
	private string m_sNickName;

	public FriendAddPopupUI()
	{

	}

	public override void Create()
	{
		base.Create();
		m_pTransList = m_pParent.GetComponentsInChildren<Transform>(true);
	}

	public override void Release()
	{
		base.Release();

	}

	public override void OnClick( GameObject gs )
	{
		if(gs == null)
			return;

		if(gs.name == "PopupCancelButton")
		{
			CloseUI();
		}
		else if(gs.name == "PopupOKButton")
		{
			// The popup closes in the callback whatever the result; the success message appears
			// only for error 0.
			JCNetworkManager.Instance.SendFriendInviteReq(m_sNickName,
				(short sError) =>
				{
					if(sError == 0)
					{
						UIManager.Instance().OpenPopup(null, null, DataManager.Instance().GetGameText("FriendUI_PopupMsg_VisitFriend"));
					}

					CloseUI();
				});
		}
	}

	public override bool CloseUI()
	{
		UIManager.Instance().RemoveUI("FriendAddPopupUI");

		return base.CloseUI();
	}

	public void SetInfo(int iTID, string sNickName)
	{
		m_sNickName = sNickName;

		CharacterData pData = DataManager.Instance().GetCharacterData(iTID);
		// An unknown TID returns here after the nickname is stored, so the invite still works but
		// no icon or name is shown.
		if( pData == null ) return;

		string path = UIBase.GetIconPath(pData.iIconID);

		pTexLeader = UIManager.Instance().GetUITex(path);

		// The name label is also written only inside this branch, so a missing texture leaves the
		// nickname unshown.
		if(pTexLeader != null)
		{
			for(int i = 0; i < m_pTransList.Length; ++i)
			{
				if(m_pTransList[i].name == "UserProf")
				{
					UITexture[] aTex = m_pTransList[i].gameObject.GetComponentsInChildren<UITexture>(true);
					for(int j = 0; j < aTex.Length; ++j)
					{
						if(aTex[j].name == "ItemCard")
							aTex[j].SetCustomTexture(pTexLeader);
					}
				}
				else if(m_pTransList[i].name == "UserLabel")
				{
					UILabel pLabel = m_pTransList[i].GetComponent<UILabel>();
					if(pLabel != null)
						pLabel.text = sNickName;
				}
			}
		}
	}
}
