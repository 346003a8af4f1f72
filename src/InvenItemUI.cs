/*
 * Minimal inventory item window: setup is left to the base, Update always returns true, and
 * CloseButton asks the UI manager to remove it.
 */
using UnityEngine;
using System.IO;

public class InvenItemUI : UIBase
{
	public override void Create()
	{
		base.Create();

		if(m_pParent == null) {
			return;
		}
    }

	public override void OnClick(GameObject gs)
	{
		if(gs.name == "CloseButton")
		{
			UIManager.Instance().RemoveUI("InveItemUI");
		}
	}

	public override bool Update()
	{
		return true;
    }

	public override void Release()
	{
        base.Release();
    }
}
