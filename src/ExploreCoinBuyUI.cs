/*
 * Turns the shared payment popup into its explore coin form. After the base setup, it hides every
 * label named ResultLabel and every object named Gold or OneButton under m_pParent, inactive ones
 * included.
 */
using UnityEngine;

public class ExploreCoinBuyUI : PopupUI
{
    public override void SetPaymentInfo(int iPayType, int iPayment)
    {
        base.SetPaymentInfo(iPayType, iPayment);

        UILabel[] pList = m_pParent.GetComponentsInChildren<UILabel>(true);
        for (int i = 0; i < pList.Length; i++)
        {
            switch (pList[i].name)
            {
                case "ResultLabel":
                    {
                        pList[i].gameObject.SetActive(false);
                        break;
                    }
            }
        }

        // Other names, ExploreCoin among them, are left as the prefab set them.
        Transform[] pTransforms = m_pParent.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < pTransforms.Length; i++)
        {
            switch (pTransforms[i].name)
            {
                case "Gold":
                    {
                        pTransforms[i].gameObject.SetActive(false);
                        break;
                    }
                case "OneButton":
                    {
                        pTransforms[i].gameObject.SetActive(false);
                        break;
                    }
                case "ExploreCoin":
                    {
                        break;
                    }
            }
        }
    }
}
