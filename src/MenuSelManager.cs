/*
 * Base class for the lobby's selection menus. Create fills a LevelLockView from children found by
 * name, Update fades that view out on a timer, and CheckNewUI creates or removes one "new" effect
 * per sprite. It hides the shared ALLBG background when a menu is created or shown, and shows it
 * again on Release or when the menu is hidden. Subclasses call CheckNewUI and RefreshLockButton
 * from their own refresh methods and pass GetLevelLackData to LobbyUI.
 */
#region --- Import Directives

using System.Collections.Generic;

using UnityEngine;

#endregion

#region --- Class - (Type) : MenuSelManagerUI

/// <summary>
/// 메뉴 선택류 UI 관련
/// </summary>
public class MenuSelManager : UIBase
{
	public LevelLockView m_pLevelLockView;

	/// <summary>
	/// Effects keyed by the sprite's GetHashCode, with one entry per key; Release destroys whatever
	/// is left.
	/// </summary>
	private Dictionary<int, UI2DEffect> m_dicNewEffect = new Dictionary<int, UI2DEffect>();

	#region --- Methods - (Public) : Core

	/// <summary>
	/// 초기화
	/// </summary>
	public override void Create()
	{
		// A new LevelLockView is built on each Create; any of the three named children that is
		// missing leaves its field null.
		m_pLevelLockView = new LevelLockView();
		
		foreach (Transform trans in m_pParent.GetComponentsInChildren<Transform>(true))
		{
			if (trans.name == "LevelLockPanel")
			{
				m_pLevelLockView.m_pLevelLockPanel = trans.gameObject;
			}
			if (trans.name == "LevelLockLabel")
			{
				m_pLevelLockView.m_pLevelLockLabel = trans.GetComponent<UILabel>();
			}
			if (trans.name == "LevelLockSprite")
			{
				m_pLevelLockView.m_pLevelLockSprite = trans.GetComponent<UISprite>();
			}
		}

		// AllBG끄기

		AllBGUI allbgui = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allbgui != null)
		{
			allbgui.SetActive(false);
		}
		// base.Create runs only after the lookup and the ALLBG change.
		base.Create();
	}
	/// <summary>
	/// 해제
	/// </summary>
	public override void Release()
	{
		base.Release();
		foreach (UI2DEffect effect in m_dicNewEffect.Values)
			UIManager.Instance().Destroy2DEffect(effect);
		m_dicNewEffect.Clear();

		

		// AllBG키기

		AllBGUI allbgui = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allbgui != null)
		{
			allbgui.SetActive(true);
		}
	}
	#endregion
	/////############################################################################


	#region --- Methods - (Public) : Operation

	public void CheckNewUI(UISprite pSpr, bool bActive)
	{
		if (pSpr == null)
			return;

		pSpr.gameObject.SetActive(bActive);

		UI2DEffect pEffect = null;
		// pEffect stays null when no effect has been stored for this sprite yet.
		m_dicNewEffect.TryGetValue(pSpr.GetHashCode(), out pEffect);

		if (bActive)
		{
			if (pEffect == null)
			{
				pEffect = UIManager.Instance().Create2DEffect("FxNewImg", true);

				// The effect is placed relative to the parent's local position. For a sprite at x
				// 700 and y -100, the values passed are 700 - 640 = 60 and 100 - 360 = -260, and z
				// is the parent's z plus 1.
				if (pEffect != null)
					UIManager.Instance().SetUI2DEffectPos(pEffect,
						new Vector3(
							m_pParent.transform.localPosition.x + UIManager.Get2DEffectPosX((int)(pSpr.transform.localPosition.x - 640f)),
							m_pParent.transform.localPosition.y + UIManager.Get2DEffectPosY((int)-pSpr.transform.localPosition.y - 360),
							m_pParent.transform.localPosition.z + 1f));

				m_dicNewEffect.Add(pSpr.GetHashCode(), pEffect);
			}
		}
		else
		{
			if (pEffect != null)
			{
				UIManager.Instance().Destroy2DEffect(pEffect);
				pEffect = null;
				m_dicNewEffect.Remove(pSpr.GetHashCode());
			}
		}
	}

	public void RefreshLockButton(UIButton pBtn, bool bLock)
	{
		// Only sprites named LockSprite are changed. Each is shown or hidden with bLock, together
		// with its parent when that parent is named Lock; all other sprites keep their state.
		UISprite[] pSpr = pBtn.gameObject.GetComponentsInChildren<UISprite>(true);
		if (pSpr != null && pSpr.Length > 0)
		{
			int i = 0;
			for (i = 0; i < pSpr.Length; ++i)
			{
				if (pSpr[i].name == "LockSprite")
				{
					if (pSpr[i].transform.parent != null && pSpr[i].transform.parent.name == "Lock")
					{
						pSpr[i].transform.parent.gameObject.SetActive(bLock);
					}

					if (bLock == true)
						pSpr[i].gameObject.SetActive(true);
					else
						pSpr[i].gameObject.SetActive(false);
				}
			}
		}
	}

	public LevelLockView GetLevelLackData()
	{
		return m_pLevelLockView;
	}
	public override void SetActive(bool bActive)
	{
		base.SetActive(bActive);

		// Any show or hide cancels a running lock-panel timer and hides the panel.
		m_pLevelLockView.m_fLevelLockOpenTime = 0.0f;
		if (m_pLevelLockView.m_pLevelLockPanel != null)
		{
			m_pLevelLockView.m_pLevelLockPanel.SetActive(false);
		}

		AllBGUI allbgui = UIManager.Instance().GetUI("ALLBG") as AllBGUI;
		if (allbgui != null)
		{
			// ALLBG is shown while the menu is hidden and hidden while it is shown.
			allbgui.SetActive(!bActive);
		}
	}
	/// <summary>
	/// 업데이트 처리
	/// </summary>
	/// <returns></returns>
	public override bool Update()
	{
		// Counts m_fLevelLockOpenTime down by the frame time and hides the panel once it reaches
		// 0. During the last m_fLevelLockfadeTime seconds, the label and sprite alpha equals time
		// left divided by fade time; for example, 0.25 s left of a 0.5 s fade gives alpha 0.5.
		if (m_pLevelLockView.m_fLevelLockOpenTime > 0.0f)
		{
			m_pLevelLockView.m_fLevelLockOpenTime -= Time.deltaTime;

			if (m_pLevelLockView.m_fLevelLockOpenTime <= 0.0f)
			{
				if (m_pLevelLockView.m_pLevelLockPanel != null)
				{
					m_pLevelLockView.m_pLevelLockPanel.SetActive(false);
				}
			}
			else if (m_pLevelLockView.m_fLevelLockOpenTime < m_pLevelLockView.m_fLevelLockfadeTime)
			{
				if (m_pLevelLockView.m_pLevelLockLabel != null)
				{
					m_pLevelLockView.m_pLevelLockLabel.color = new Color(1.0f, 1.0f, 1.0f, m_pLevelLockView.m_fLevelLockOpenTime / m_pLevelLockView.m_fLevelLockfadeTime);
				}
				if (m_pLevelLockView.m_pLevelLockSprite != null)
				{
					m_pLevelLockView.m_pLevelLockSprite.color = new Color(1.0f, 1.0f, 1.0f, m_pLevelLockView.m_fLevelLockOpenTime / m_pLevelLockView.m_fLevelLockfadeTime);
				}
			}
		}
		return base.Update();
	}
	#endregion
}
#endregion
