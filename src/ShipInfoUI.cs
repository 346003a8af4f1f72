/*
 * Detail popup for one exploring ship. Create binds six hero buttons, the time, speed and reward
 * labels, the power digit sprites and up to two reward images by name. Setting must be given a
 * ship before Update runs, because Update reads it every frame to refresh the remaining time and,
 * via SetReward, the reward so far. A close starts a five-frame countdown after which Update
 * removes the UI.
 */
using UnityEngine;


public class ShipInfoUI : UIBase {
	MyShipData m_pMyShip = null;
	UILabel m_pRemainTimeLabel;
	UILabel m_pSpeedLabel;
	UILabel m_pRewardLabel;
	UIButton[] m_pHeroIcon = new UIButton[6];
	
	UISprite[] m_pPowerNumberSprites = new UISprite[ 6 ];
	UISprite[] m_pRewardImg = new UISprite[2];

	int m_nRemoveCount = 0;
	public ShipInfoUI() {}

	public override void Create() {
		base.Create();
		if(m_pParent == null)
			return;

		Transform[] trans = m_pParent.GetComponentsInChildren<Transform>(true);
		UIButton button;
		UILabel label;
		UISprite sl;

		int rewardCount = 0;

		// Only one component type is checked per child: button first, then label, then sprite.
		foreach(Transform tr in trans) {
			button = tr.GetComponent<UIButton>();
			if(button != null) {
				for(int i=0;i<6;++i) {
					if(button.name == ("HeroIcon" + (i + 1))) {
						m_pHeroIcon[i] = button;
						break;
					}
			}}
			else {
				label = tr.GetComponent<UILabel>();
				if(label != null) {
					switch(label.name) {
					case "RemainTimeLabel":
						m_pRemainTimeLabel = label;	break;
					case "SpeedLabel":
						m_pSpeedLabel = label;	break;
					case "RewardLabel":
						m_pRewardLabel = label;	break;
					}
				}
				else {
					// Number1~6
					sl = tr.GetComponent<UISprite>();
					if(sl != null) {
						if (sl.name == "Number1") {
							m_pPowerNumberSprites[0] = sl;
						}else if (sl.name == "Number2") {
							m_pPowerNumberSprites[1] = sl;
						}else if (sl.name == "Number3") {
							m_pPowerNumberSprites[2] = sl;
						}else if (sl.name == "Number4") {
							m_pPowerNumberSprites[3] = sl;
						}else if (sl.name == "Number5") {
							m_pPowerNumberSprites[4] = sl;
						}else if (sl.name == "Number6") {
							m_pPowerNumberSprites[5] = sl;
						}else if (sl.name == "RewardImg") {
							// Only the first two RewardImg sprites are kept; later ones are
							// counted but dropped.
							if(rewardCount < m_pRewardImg.Length) {
								m_pRewardImg[rewardCount] = sl;
							}
							rewardCount++;
						}
					}
					
				}
			}
		}

	}
	
	public void Setting(MyShipData pMyShip) {
		if(pMyShip == null)
			return;

		m_pMyShip = pMyShip;

		int i = 0;
		for(i=0;i<5;++i) {
			JCItemCharacter member = JCNetworkManager.Instance.FindSlotCharacter((EPlaySlotType)m_pMyShip.m_PlaySlotType, i);
			// Slots 0..4 come from the ship's play slot, and slot 5 holds the helper below.
			SetUnitSlot((EPlaySlotType)(int)m_pMyShip.m_PlaySlotType, m_pHeroIcon[i].gameObject, member, false );
		}
		
		JCFriend myFriend = null;
		// A UID of 0 means no helper, so no lookup is done.
		if(m_pMyShip.m_HelpAccountUID != 0)
			myFriend = JCNetworkManager.Instance.m_FriendManager.GetMyFriendByIndex(m_pMyShip.m_HelpAccountUID);

		if(myFriend != null) {
			SetUnitSlot(m_pHeroIcon[5].gameObject, myFriend.m_LeaderSlot, 0, 0, false );
		} else {
			SetUnitSlot(EPlaySlotType.EPlaySlotType_Explore1, m_pHeroIcon[5].gameObject, null, false);
		}

		for(i=0;i<m_pRewardImg.Length;++i) {
			if(m_pRewardImg[i] != null) {
				// Area 1 shows the gold icon; every other area shows the potion icon.
				if( m_pMyShip.m_AreaType == 1 ) {
					m_pRewardImg[i].spriteName = "GoldIcon";
				} else {
					m_pRewardImg[i].spriteName = "PotionIcon";
				}
			}
		}

		m_pRewardLabel.text = string.Empty;
		// Reward per hour, e.g. 30 shows "30/1h".
		m_pSpeedLabel.text = m_pMyShip.m_RewardQuantity + "/1h";
		SetReward();

		// Power adds the five members and the helper's leader when one was found.
		int power = 0;
		for(i=0;i<6;++i) {
			if(i == 5) {
				// ShowFriend
				if(myFriend != null) {
					power += DataManager.Instance().CalcPower( myFriend.m_LeaderSlot );
				}
			} else {
				JCItemCharacter member = JCNetworkManager.Instance.FindSlotCharacter((EPlaySlotType)m_pMyShip.m_PlaySlotType, i);
				power += DataManager.Instance().CalcPower( member );
			}
		}

		SetPowerLabel(m_pPowerNumberSprites, power, string.Empty);
	}

	public void SetReward() {
		if(m_pRewardLabel == null) return;

		int nMinute = 0;
		// Hour type gives the voyage length in minutes; an unknown type leaves 0, which makes the
		// cap 0 and the label "0".
		switch(m_pMyShip.m_HourType) {
		case 1: nMinute = 60; break;
		case 2: nMinute = 180; break;
		case 3: nMinute = 600; break;
		}

		// Elapsed hours = (voyage minutes − remaining seconds / 60) / 60. Example: type 2 (180
		// min) with 3600 s left gives (180−60)/60 = 2 h; at 50 per hour that is 100, under the cap
		// of 150, and a plunder of 30 leaves "70".
		float timeRate = (float)(nMinute - (DataManager.Instance().GetRemainTime(m_pMyShip.m_VoyageFinishTime)/60.0f) ) / 60.0f ;
		int rewardQuantity = (int)(timeRate * (float)(m_pMyShip.m_RewardQuantity) ) ;
		if(rewardQuantity < 0) {
			rewardQuantity = 0;
		} else if(rewardQuantity >= m_pMyShip.m_RewardQuantity * (nMinute / 60) ) {
			rewardQuantity = m_pMyShip.m_RewardQuantity * (nMinute / 60);
		}

		// Plunder is taken off after the cap, and the result is floored at 0.
		rewardQuantity = rewardQuantity - m_pMyShip.m_PlunderQuantity;
		
		if(rewardQuantity <= 0) {
			rewardQuantity = 0;
		}

		m_pRewardLabel.text = rewardQuantity.ToString();
	}

	// 보상량 계싼
	// 1시간 = 60분 
	// 3시간 = 180분
	// 10시간 = 600분
	public override bool Update() {
		string timeStr = null;

		// The same +1 offset is used for this end test and for the time string below.
		long remainTime = DataManager.Instance().GetRemainTime(m_pMyShip.m_VoyageFinishTime +1);
		// Once the voyage is over, the end text is shown (with a fallback) and the reward is not
		// recomputed.
		if(remainTime <= 0) {
			remainTime = 0;
			timeStr = DataManager.Instance().GetGameText("ExploreUI_ExploreEnd");
			if(string.IsNullOrEmpty(timeStr)) {
				timeStr = "항해완료";
			}
			m_pRemainTimeLabel.text = timeStr;
		} else {
			m_pRemainTimeLabel.text = DataManager.Instance().GetRemainTimeString(m_pMyShip.m_VoyageFinishTime + 1);
			SetReward();
		}

		if(m_nRemoveCount > 0) {
			m_nRemoveCount--;
			if(m_nRemoveCount <= 0) {
				UIManager.Instance().RemoveUI("ShipInfoUI");
				return false;
			}
		}

		return base.Update();
	}

	public override void OnClick(GameObject gs) {
		// Clicks are ignored during the countdown; CloseButton starts it.
		if(m_nRemoveCount > 0) return;
		if(gs.name == "CloseButton") {
			m_nRemoveCount = 5;
		}
		base.OnClick(gs);
	}
	
	public override bool CloseUI() {
		// A repeated close during the countdown returns true without calling the base again.
		if(m_nRemoveCount > 0) return true;
		m_nRemoveCount = 5;
		return base.CloseUI();
	}
}
