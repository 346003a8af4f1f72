using System;

/// <summary>
/// Sign-in proof of an SNS account, fixed 3592 bytes: access token 2048 and token secret 256
/// (UTF-8, zero padded), the Game Center player ID 128, salt 128 and signature 1024, and the
/// signature's timestamp 8. Fields the account kind does not use stay empty.
/// </summary>
public struct LOGIN_INFO
{
	public string m_AccessToken;
	public string m_AccessTokenSecret;
	public string m_PlayerID;
	public string m_Salt;
	public string m_Signature;
	public long m_TimeStamp;

	public int Write(byte[] Write, int iOffset)
	{
		MUtil.WriteString(Write, this.m_AccessToken, iOffset, 2048);
		iOffset += 2048;
		MUtil.WriteString(Write, this.m_AccessTokenSecret, iOffset, 256);
		iOffset += 256;
		MUtil.WriteString(Write, this.m_PlayerID, iOffset, 128);
		iOffset += 128;
		MUtil.WriteString(Write, this.m_Salt, iOffset, 128);
		iOffset += 128;
		MUtil.WriteString(Write, this.m_Signature, iOffset, 1024);
		iOffset += 1024;
		MUtil.Write(Write, this.m_TimeStamp, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public void Set(LOGIN_INFO pIn)
	{
		this = pIn;
	}

	public int Read(byte[] Read, int iOffset)
	{
		this.m_AccessToken = MUtil.ReadString(Read, iOffset, 2048);
		iOffset += 2048;
		this.m_AccessTokenSecret = MUtil.ReadString(Read, iOffset, 256);
		iOffset += 256;
		this.m_PlayerID = MUtil.ReadString(Read, iOffset, 128);
		iOffset += 128;
		this.m_Salt = MUtil.ReadString(Read, iOffset, 128);
		iOffset += 128;
		this.m_Signature = MUtil.ReadString(Read, iOffset, 1024);
		iOffset += 1024;
		this.m_TimeStamp = BitConverter.ToInt64(Read, iOffset);
		iOffset += 8;
		return iOffset;
	}

	public int Size()
	{
		return 2048 + 256 + 128 + 128 + 1024 + 8;
	}
}
