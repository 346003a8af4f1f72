/*
 * Keeps the local player's friend records in three dictionaries keyed by nickname: confirmed
 * friends, recommendations and pending accepts. Each record's m_State picks its dictionary when it
 * goes through AddFriend, and AccectFriend moves a pending record into the confirmed set. Lookups
 * by nickname use the keys, while lookups by account UID scan the values. The remaining fields
 * hold the profile of a friend being visited, which FrinedReset clears.
 */
using System.Collections.Generic;

public class JCFriend
{
	public long m_FriendAccountUID;	
	public string m_sMID;	
	public int m_FriendUserLevel;	
	public string m_FriendNickName;	
	public DB_CHARACTER_DATA m_LeaderSlot;	
	public int m_ConquestTID;
	public int m_RecvGivePoint;
	public int m_RecvHelpPoint;
	public byte m_GiveFlag;
	public byte m_HelpFlag;
	public long m_LoginTime;
	public byte m_State;
}

public class JCFriendManager 
{
	public Dictionary<string, JCFriend> m_MyFriends = new Dictionary<string, JCFriend>();	
	public Dictionary<string, JCFriend> m_RecommendFriends = new Dictionary<string, JCFriend>();		
	public Dictionary<string, JCFriend> m_FriendAccepts = new Dictionary<string, JCFriend>();	

	//프랜드 방문
	public List<DB_CHARACTER_DATA> m_FirendData = new List<DB_CHARACTER_DATA>();
	
	public DB_CHARACTER_DATA[] m_VisitSlot;
	public DB_CHARACTER_DATA m_VisitLeader;
	public int m_VisitUserLevel;	
	public int m_ArenaRank;
	public int m_AreanaGrade;
	public short m_GuildLevel;
	public short m_GuildMark;
	public string m_GuildName;
	
	public void ClearRecommendFriends()
	{
		m_RecommendFriends.Clear();
	}
	
	
/// <summary>
/// Clears the visit profile fields; m_VisitLeader and m_FirendData are left as they are.
/// </summary>
public void FrinedReset()
	{
		m_VisitSlot = null;
		m_VisitUserLevel = 0;
		m_ArenaRank = 0;
		m_AreanaGrade = 0;		
		m_GuildLevel = 0;
		m_GuildMark = 0;
		m_GuildName = string.Empty;		
	}

/// <summary>
/// Scans values because the keys are nicknames. Confirmed friends are checked before
/// recommendations and pending accepts, so the first match in that order sets both pFriend and the
/// returned state. pFriend stays null when None is returned.
/// </summary>
public EFriendState GetFriend(long lAccountUID, out JCFriend pFriend)
	{
		pFriend = null;
		
		foreach( JCFriend pData in m_MyFriends.Values )
		{			
			if( pData.m_FriendAccountUID == lAccountUID )
			{
				pFriend = pData;
				return EFriendState.EFriendState_Complete;
			}
		}
		
		foreach( JCFriend pData in m_RecommendFriends.Values )
		{			
			if( pData.m_FriendAccountUID == lAccountUID )
			{
				pFriend = pData;
				return EFriendState.EFriendState_Recommend;
			}
		}
		
		foreach( JCFriend pData in m_FriendAccepts.Values )
		{			
			if( pData.m_FriendAccountUID == lAccountUID )
			{
				pFriend = pData;
				return EFriendState.EFriendState_Accept;
			}
		}
		
		return EFriendState.EFriendState_None;
	}
	
	
	
	/// <summary>
	/// Keyed lookup in the same priority order as the UID overload. A failed TryGetValue leaves
	/// pFriend null, so it is null whenever None is returned.
	/// </summary>
	public EFriendState GetFriend( string strNickName, out JCFriend pFriend)
	{
		pFriend = null;
		
		if( m_MyFriends.TryGetValue(strNickName, out pFriend) )
		{
			return EFriendState.EFriendState_Complete;
		}
		else if( m_RecommendFriends.TryGetValue(strNickName, out pFriend) )
		{
			return EFriendState.EFriendState_Recommend;
		}
		else if( m_FriendAccepts.TryGetValue(strNickName, out pFriend) )
		{
			return EFriendState.EFriendState_Accept;	
		}

		return EFriendState.EFriendState_None;
	}
	
	/// <summary>
	/// Despite the parameter name, this matches on account UID among confirmed friends only; zero
	/// or negative values return null without scanning.
	/// </summary>
	public JCFriend GetMyFriendByIndex( long iIndex )
	{
		if( iIndex <= 0 )
		{
			return null;
		}
		
		foreach(JCFriend pData in m_MyFriends.Values)
		{
			if(pData.m_FriendAccountUID == iIndex)
			{
				return pData;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Removing first keeps Dictionary.Add from throwing on a nickname that is already filed, and
	/// it moves a record whose state changed, e.g. from Accept to Complete. A state matching none
	/// of the three leaves the record removed and not re-added.
	/// </summary>
	public void AddFriend(JCFriend Data)
	{
		RemoveFriend(Data.m_FriendNickName);
		
		if(Data.m_State == (byte)EFriendState.EFriendState_Complete)
		{
			m_MyFriends.Add(Data.m_FriendNickName, Data);
		}
		else if(Data.m_State == (byte)EFriendState.EFriendState_Recommend)
		{
			m_RecommendFriends.Add(Data.m_FriendNickName, Data);
		}
		else if(Data.m_State == (byte)EFriendState.EFriendState_Accept)
		{
			m_FriendAccepts.Add(Data.m_FriendNickName, Data);
		}
	}
	
	public void RemoveFriend(string strNick)
	{
		JCFriend pData = null;
		EFriendState pFriendState = GetFriend(strNick, out pData);
		
		if(pFriendState == EFriendState.EFriendState_Complete)
		{
			m_MyFriends.Remove(strNick);
		}
		else if(pFriendState == EFriendState.EFriendState_Recommend)
		{
			m_RecommendFriends.Remove(strNick);
		}
		else if(pFriendState == EFriendState.EFriendState_Accept)
		{
			m_FriendAccepts.Remove(strNick);
		}
	}
	
	/// <summary>
	/// Searches confirmed friends, then pending accepts, but not recommendations. Returning right
	/// after Remove ends the foreach before the changed dictionary is enumerated again.
	/// </summary>
	public void RemoveFriend(long FriendAccountUID)
	{
		foreach(JCFriend pData in m_MyFriends.Values)
		{
			if(pData.m_FriendAccountUID == FriendAccountUID)
			{
				m_MyFriends.Remove(pData.m_FriendNickName);
				return;
			}
		}
		
		foreach(JCFriend pData in m_FriendAccepts.Values)
		{
			if(pData.m_FriendAccountUID == FriendAccountUID)
			{
				m_FriendAccepts.Remove(pData.m_FriendNickName);
				return;
			}
		}
	}
	
	/// <summary>
	/// Promotes the first pending record with this UID to a confirmed friend. Add throws if its
	/// nickname is already a confirmed key, and the return after Remove stops enumeration of the
	/// changed dictionary.
	/// </summary>
	public void AccectFriend(long FriendAccountUID)
	{
		foreach(JCFriend pData in m_FriendAccepts.Values)
		{
			if(pData.m_FriendAccountUID == FriendAccountUID)
			{
				pData.m_State = (byte)EFriendState.EFriendState_Complete;
				
				m_MyFriends.Add(pData.m_FriendNickName, pData);
				m_FriendAccepts.Remove(pData.m_FriendNickName);
				
				return;
			}
		}
	}
	
	public void SetRecommend(long iID)
	{

	}
	
	public void SetFriendBox(long iID)
	{
	}
}
