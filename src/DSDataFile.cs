/*
 * Wraps one byte buffer that is either parsed field by field or built up and exported. SetData
 * copies incoming bytes, takes an 8-byte header and puts a cursor after it, and the Read methods
 * consume fields from that cursor. All reads share one success flag: the first read that would
 * pass the end clears it, and later reads then return zero or empty without moving. Writing starts
 * with SetWrite, appends numbers, and ends with WriteComplete.
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;




public class DSDataFile
{
    public string loadFileName;
    protected List <byte> byWriteTempList;

    protected byte[]    byTempArray;
    protected int       iFileOffset;
    protected int       iFileSize;

    public bool         bAcessSuccess;
    public bool         bAccessFail;
    public bool         bLoad;
    public long         lHeader;
    public bool m_ReadSuccess = true;

	public bool bServerSameFile;

	public void ReadFile(string strFile)
	{
        loadFileName = strFile;

        // Loading is handed to DataManager together with this object; the name is kept for the
        // failure message in CheckLoadComplete.
        DataManager.Instance().AccessDSFile(strFile, this);
	}

	public void SetData(byte[] bytes)
	{
        // Resetting the flag lets a reused object parse new data after an earlier failed read.
        m_ReadSuccess = true;

		iFileSize = bytes.Length;
        
		bAcessSuccess = true;

		byTempArray = new byte[iFileSize];
		for (int i = 0; i < iFileSize; ++i)
		{
			byTempArray[i] = bytes[i];
		}

		// The first 8 bytes are a header in machine byte order, so field reads start at offset 8
		// and the input is expected to hold at least 8 bytes.
		lHeader = BitConverter.ToInt64(byTempArray, 0);
		iFileOffset = 8;
		bServerSameFile = true;
		bAcessSuccess = true;
	} 


  


	public void ReadBinary(out byte[] result, int length)
    {
        result = new byte[length];
        
        if (!m_ReadSuccess)
        {
            return;
        }

        if (iFileOffset + length > iFileSize)
        {
            m_ReadSuccess = false;
            return;
        }

        Buffer.BlockCopy (byTempArray, iFileOffset, result, 0, length);
        iFileOffset += length;
    }


    public void ReadNumber(out int iResult)
    {
        iResult = 0;
        
        if (!m_ReadSuccess)
        {
            return;
        }

        if (iFileOffset + sizeof(int) > iFileSize)
        {
            m_ReadSuccess = false;
            return;
        }

        iResult     = BitConverter.ToInt32(byTempArray, iFileOffset);
        iFileOffset += sizeof(int);
    }
    
    
    public void ReadNumber(out long iResult)
    {
        iResult = 0;

        if (!m_ReadSuccess)
        {
            return;
        }

        if (iFileOffset + sizeof(long) > iFileSize)
        {
            m_ReadSuccess = false;
            return;
        }

        iResult     = BitConverter.ToInt64(byTempArray, iFileOffset);
        iFileOffset += sizeof(long);
    }


    
    public void ReadString(out string pString)
    {
        pString = string.Empty;

        if (!m_ReadSuccess)
        {
            return;
        }

        if (iFileOffset + sizeof(short) > iFileSize)
        {
            m_ReadSuccess = false;
            return;
        }

        // Strings are a 2-byte length followed by that many UTF-8 bytes; a zero or negative length
        // gives an empty string with only the prefix consumed.
        short sLen = BitConverter.ToInt16(byTempArray, iFileOffset);
        iFileOffset += sizeof(short);

        if (0 < sLen)
        {
            if (iFileOffset + sLen > iFileSize)
            {
                m_ReadSuccess = false;
                return;
            }

            // Splitting on NUL and dropping empty pieces keeps the first non-empty run, so a
            // 5-byte field "ab\0\0\0" yields "ab" while the cursor still moves all 5 bytes.
            string[] tempString = Encoding.UTF8.GetString(byTempArray, iFileOffset, sLen).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);

            iFileOffset += sLen;
            if (0 < tempString.Length)
            {
                pString = tempString[0];
            }
        }
    }

	public bool CheckLoadComplete()
	{
		// True only when the cursor sits exactly at the end of the data.
		if(iFileSize == iFileOffset)
			return true;

        MonoBehaviour.print(loadFileName + " Read Fail");
		return false;
	}


    public void SetWrite()
	{
        // WriteNumber and WriteComplete use this list, so SetWrite has to run first.
        byWriteTempList = new List<byte>();

        iFileOffset = 0;
        iFileSize = 0;
	}

    
    public void WriteNumber(int iValue)
    {
		byte[] tempByteArr = BitConverter.GetBytes(iValue);
        byWriteTempList.AddRange(tempByteArr);
    }


    public void WriteNumber(long iValue)
    {
		byte[] tempByteArr = BitConverter.GetBytes(iValue);
        byWriteTempList.AddRange(tempByteArr);
    }


    /// <summary>
    /// Returns null if SetWrite was never called; otherwise the built bytes also become this
    /// object's buffer, with its size set to match.
    /// </summary>
    public byte[] WriteComplete()
    {
        if(null == byWriteTempList)
        {
            return null;
        }

        byTempArray = byWriteTempList.ToArray();
        iFileSize = byTempArray.Length;

        return byTempArray;
    }	
}
