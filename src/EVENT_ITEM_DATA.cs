/*
 * Serializes an event ID followed by exactly ten item records. Write, Read, Set and Size each
 * create a ten-slot array of default items when none exists, so a fresh struct still yields a
 * full-length record.
 */
using System;

public struct EVENT_ITEM_DATA
{
	public int m_EventID;

	public ITEM_BASE_DATA[] m_Item;

	public int Write(byte[] Write, int iOffset)
	{
		int num = 0;
		MUtil.Write(Write, this.m_EventID, iOffset);
		iOffset += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[10];
		}
		num = 0;
		while (num < 10)
		{
			// Writes the array element in place, then advances by that element's Size() rather
			// than by Write's return value.
			this.m_Item[num].Write(Write, iOffset);
			iOffset += this.m_Item[num].Size();
			num++;
		}
		return iOffset;
	}

	public void Set(EVENT_ITEM_DATA pIn)
	{
		int num = 0;
		this.m_EventID = pIn.m_EventID;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[10];
		}
		num = 0;
		while (num < 10)
		{
			// If the source has no array, all ten slots are reset to default items instead of
			// being copied.
			if (pIn.m_Item == null)
			{
				this.m_Item[num] = default(ITEM_BASE_DATA);
			}
			else
			{
				this.m_Item[num].Set(pIn.m_Item[num]);
			}
			num++;
		}
	}

	public int Read(byte[] Read, int iOffset)
	{
		int num = 0;
		this.m_EventID = BitConverter.ToInt32(Read, iOffset);
		iOffset += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[10];
		}
		num = 0;
		while (num < 10)
		{
			this.m_Item[num].Read(Read, iOffset);
			iOffset += this.m_Item[num].Size();
			num++;
		}
		return iOffset;
	}

	public int Size()
	{
		int num = 0;
		num += 4;
		if (this.m_Item == null)
		{
			this.m_Item = new ITEM_BASE_DATA[10];
		}
		// The total is 4 + 10 × item 0's size, which matches Write only while every item reports
		// the same size.
		return num + this.m_Item[0].Size() * 10;
	}
}
