/*
 * Defines fixed-layout binary messages, each a JPPacket subclass with a type constant, public
 * fields and four matching members. Write packs the fields into a byte array after whatever the
 * base class writes, Read unpacks them in the same order, Size adds up the same widths, and Set
 * copies another instance of the same class. Each Write and Read first calls the base method, adds
 * its result to the offset, then moves the offset forward by a fixed width for each field. Arrays
 * always travel at full capacity, so each packet's length never depends on how many entries are
 * meaningful.
 */
using System;

using System.Net.Sockets;

#pragma warning disable
/// <summary>
/// Layout after the base part: a 1-byte score, a 4-byte reward count, 50 reward entries and a
/// 4-byte stage value. With base size B and entry size E, the total is B + 1 + 4 + 50E + 4 = B + 9
/// + 50E.
/// </summary>
public class JPPacketEventDungeonEndAck : JPPacket {
   public const short g_Type = 16421;
   public byte m_Score;
   /// <summary>
   /// This count does not bound any loop below. All 50 slots are written and read whatever it
   /// holds, including zero or a value above 50.
   /// </summary>
   public int m_RewardCount;
   /// <summary>
   /// Allocated at full capacity. The loops index exactly 50 slots, so assigning a shorter array
   /// would make them throw IndexOutOfRangeException.
   /// </summary>
   public ITEM_BASE_DATA[] m_Reward = new ITEM_BASE_DATA[50];
   public int m_OpenEventDungeonStage;
   public JPPacketEventDungeonEndAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      // The base result is treated as a byte count and added, so this class's fields start right
      // after the base part.
      iOffset += base.Write(Write, iOffset);
      // Stored as a single raw byte. The assignment throws IndexOutOfRangeException if the buffer
      // ends at iOffset.
      Write[iOffset] = m_Score;
      iOffset++;
      // The 4-byte advance after MUtil.Write must match the int width that Read decodes with
      // BitConverter.ToInt32. Otherwise every later field shifts.
      MUtil.Write(Write, m_RewardCount, iOffset);
      iOffset += 4;
      // The field is public and may have been set to null. A new array restores the 50-slot
      // layout, so the loop still emits every slot with default contents.
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[50];
      }
      for(int i=0;i<50;i++) {
         // The element's own return value is ignored and the offset moves by its Size(). Each
         // element's Write must therefore fill exactly Size() bytes, or the next element overlaps
         // or leaves a gap.
         m_Reward[i].Write(Write, iOffset);
iOffset += m_Reward[i].Size();
      }
      // The stage value comes after all 50 entries, so its position is B + 5 + 50E from the packet
      // start.
      MUtil.Write(Write, m_OpenEventDungeonStage, iOffset);
      iOffset += 4;
      // Returns the offset just past the last byte written, not a length. When writing starts at
      // 0, the two are the same number.
      return iOffset;
   }
   /// <summary>
   /// Copies each field from pIn into this instance. Array entries are copied slot by slot into
   /// this object's own array rather than sharing pIn's array, and pIn must hold at least 50
   /// entries.
   /// </summary>
   public void Set(JPPacketEventDungeonEndAck pIn) {
      base.Set(pIn);
      m_Score = pIn.m_Score;
      m_RewardCount = pIn.m_RewardCount;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[50];
      }
      for(int i=0;i<50;i++) {
         // If the element type is a struct, calling Set through the array index changes the stored
         // slot in place. Copying the slot into a local first would lose the change.
         m_Reward[i].Set(pIn.m_Reward[i]);
      }
      m_OpenEventDungeonStage = pIn.m_OpenEventDungeonStage;
   }
   public override int Read(byte[] Read, int iOffset) {
      // The base part is consumed first, mirroring Write, so iOffset must point at the start of a
      // whole packet, not at this class's fields.
      iOffset += base.Read(Read, iOffset);
      m_Score = Read[iOffset];
      iOffset++;
      // BitConverter reads in the machine's byte order and throws if fewer than 4 bytes remain
      // from iOffset.
      m_RewardCount = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[50];
      }
      for(int i=0;i<50;i++) {
         m_Reward[i].Read(Read, iOffset);
// Advancing by Size() after each Read assumes every entry has one fixed size. This matches Size()
// below, which multiplies the first entry's size by 50.
iOffset += m_Reward[i].Size();
      }
      // Read last, after the 50 entries, at the same position Write used.
      m_OpenEventDungeonStage = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      return iOffset;
   }
   /// <summary>
   /// Returns B + 9 + 50E, the same count Write emits. Callers can use it to size a buffer before
   /// writing at offset 0.
   /// </summary>
   public override int Size() {
      int iSize = base.Size();
      iSize++;
      iSize += 4;
      // Calling Size can allocate the array when the field is null, so it is not free of side
      // effects.
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[50];
      }
      // Only slot 0 is measured. If entries could differ in size, this total would disagree with
      // what Write and Read actually advance.
      iSize += m_Reward[0].Size()*50;
      iSize += 4;
      return iSize;
   }
};
/// <summary>
/// Layout after the base part: an 8-byte long followed by one MINIGAME_DATA block, giving B + 8 + D
/// bytes when D is the block's Size().
/// </summary>
public class JPPacketMiniGameDataAck : JPPacket {
   public const short g_Type = 16501;
   public long m_ResetTime;
   /// <summary>
   /// Never assigned in this class. If MINIGAME_DATA is a value type, the calls below act on its
   /// default contents; if it is a reference type, they throw while it is null.
   /// </summary>
   public MINIGAME_DATA m_Data;
   public JPPacketMiniGameDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      // The 8-byte advance matches the ToInt64 used in Read.
      MUtil.Write(Write, m_ResetTime, iOffset);
      iOffset += 8;
      m_Data.Write(Write, iOffset);
// The offset moves by the block's Size() rather than by any value its Write returns, so the two
// must agree.
iOffset += m_Data.Size();
      return iOffset;
   }
   public void Set(JPPacketMiniGameDataAck pIn) {
      base.Set(pIn);
      m_ResetTime = pIn.m_ResetTime;
      // Copies through the block's own Set rather than assigning the field, so this packet keeps
      // its own block.
      m_Data.Set(pIn.m_Data);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_ResetTime = BitConverter.ToInt64(Read, iOffset);
      iOffset += 8;
      m_Data.Read(Read, iOffset);
// Size() is taken after the block has been read. A block whose size depended on its contents would
// measure the newly read data.
iOffset += m_Data.Size();
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 8;
      iSize += m_Data.Size();
      return iSize;
   }
};
/// <summary>
/// Carries no fields of its own. Write, Read and Size just pass the base results through, so the
/// packet is exactly base.Size() bytes.
/// </summary>
public class JPPacketMiniGameEnterReq : JPPacket {
   /// <summary>
   /// Request and response types in this file differ by one, as 16510 here and 16511 for the next
   /// class.
   /// </summary>
   public const short g_Type = 16510;
   public JPPacketMiniGameEnterReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketMiniGameEnterReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// Also has no fields of its own. It differs from the request only in its type constant, so adding
/// a field means changing Write, Read, Size and Set together.
/// </summary>
public class JPPacketMiniGameEnterAck : JPPacket {
   public const short g_Type = 16511;
   public JPPacketMiniGameEnterAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketMiniGameEnterAck pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// No fields of its own: Size returns base.Size() unchanged and Read consumes only the base part.
/// </summary>
public class JPPacketMiniGameThrowReq : JPPacket {
   public const short g_Type = 16520;
   public JPPacketMiniGameThrowReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketMiniGameThrowReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// Layout: a 4-byte count, then 100 action entries, giving B + 4 + 100E bytes. All 100 slots are
/// sent whatever the count says.
/// </summary>
public class JPPacketMiniGameThrowAck : JPPacket {
   public const short g_Type = 16521;
   /// <summary>
   /// Only copied and serialized. It never limits the loops, so a value of 0 still sends 100
   /// default entries.
   /// </summary>
   public int m_ActionDataCount;
   public MINIGAME_ACTION_DATA[] m_ActionData = new MINIGAME_ACTION_DATA[100];
   public JPPacketMiniGameThrowAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_ActionDataCount, iOffset);
      iOffset += 4;
      if(m_ActionData == null) {
         m_ActionData = new MINIGAME_ACTION_DATA[100];
      }
      // The loop runs over all 100 slots, not m_ActionDataCount of them, which keeps the byte
      // length constant.
      for(int i=0;i<100;i++) {
         m_ActionData[i].Write(Write, iOffset);
iOffset += m_ActionData[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketMiniGameThrowAck pIn) {
      base.Set(pIn);
      m_ActionDataCount = pIn.m_ActionDataCount;
      if(m_ActionData == null) {
         m_ActionData = new MINIGAME_ACTION_DATA[100];
      }
      for(int i=0;i<100;i++) {
         // pIn must have at least 100 entries, or indexing its array throws.
         m_ActionData[i].Set(pIn.m_ActionData[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_ActionDataCount = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      if(m_ActionData == null) {
         m_ActionData = new MINIGAME_ACTION_DATA[100];
      }
      for(int i=0;i<100;i++) {
         m_ActionData[i].Read(Read, iOffset);
// Same fixed-size assumption as Size(), which measures slot 0 and multiplies it by 100.
iOffset += m_ActionData[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      if(m_ActionData == null) {
         m_ActionData = new MINIGAME_ACTION_DATA[100];
      }
      // With entry size E, this adds 100E. For example, an entry of 12 bytes would add 1200 bytes.
      iSize += m_ActionData[0].Size()*100;
      return iSize;
   }
};
/// <summary>
/// A single 4-byte int after the base part, so the packet is B + 4 bytes.
/// </summary>
public class JPPacketMiniGameBoardTypeAck : JPPacket {
   public const short g_Type = 16531;
   public int m_BoardType;
   public JPPacketMiniGameBoardTypeAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_BoardType, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public void Set(JPPacketMiniGameBoardTypeAck pIn) {
      base.Set(pIn);
      m_BoardType = pIn.m_BoardType;
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      // Decoded in the machine's byte order. Write's MUtil.Write must produce the same order for
      // the round trip to hold.
      m_BoardType = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      return iSize;
   }
};
/// <summary>
/// Wraps one DB_SPECIALMISSION_DATA block with no other fields, so its size is base plus the
/// block's Size().
/// </summary>
public class JPPacketSpecialMissionDataAck : JPPacket {
   public const short g_Type = 16601;
   /// <summary>
   /// Never assigned here. Like the block in the mini-game packet, the calls below act on whatever
   /// default value the field has.
   /// </summary>
   public DB_SPECIALMISSION_DATA m_Data;
   public JPPacketSpecialMissionDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      m_Data.Write(Write, iOffset);
iOffset += m_Data.Size();
      return iOffset;
   }
   public void Set(JPPacketSpecialMissionDataAck pIn) {
      base.Set(pIn);
      // Delegates the copy to the block's Set, leaving the field itself in place.
      m_Data.Set(pIn.m_Data);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_Data.Read(Read, iOffset);
iOffset += m_Data.Size();
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += m_Data.Size();
      return iSize;
   }
};
/// <summary>
/// A request carrying one 4-byte index, B + 4 bytes in total.
/// </summary>
public class JPPacketSpecialMissionRewardReq : JPPacket {
   public const short g_Type = 16602;
   public int m_iSpecialMissionIdx;
   public JPPacketSpecialMissionRewardReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_iSpecialMissionIdx, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public void Set(JPPacketSpecialMissionRewardReq pIn) {
      base.Set(pIn);
      m_iSpecialMissionIdx = pIn.m_iSpecialMissionIdx;
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_iSpecialMissionIdx = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      return iSize;
   }
};
/// <summary>
/// Layout: a 2-byte count, then 20 reward entries, giving B + 2 + 20E bytes.
/// </summary>
public class JPPacketSpecialMissionRewardAck : JPPacket {
   public const short g_Type = 16603;
   /// <summary>
   /// A short, so Write and Read advance by 2 here rather than 4. The field type and both advances
   /// must change together.
   /// </summary>
   public short m_DataCount;
   public ITEM_BASE_DATA[] m_Reward = new ITEM_BASE_DATA[20];
   public JPPacketSpecialMissionRewardAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_DataCount, iOffset);
      iOffset += 2;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[20];
      }
      // Always writes 20 entries. A count smaller than 20 does not shorten the output, and a
      // larger one does not extend it.
      for(int i=0;i<20;i++) {
         m_Reward[i].Write(Write, iOffset);
iOffset += m_Reward[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketSpecialMissionRewardAck pIn) {
      base.Set(pIn);
      m_DataCount = pIn.m_DataCount;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[20];
      }
      for(int i=0;i<20;i++) {
         m_Reward[i].Set(pIn.m_Reward[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      // ToInt16 consumes exactly the 2 bytes Write advanced past. Using ToInt32 here would read
      // into the first reward entry.
      m_DataCount = BitConverter.ToInt16(Read, iOffset);
      iOffset += 2;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[20];
      }
      for(int i=0;i<20;i++) {
         m_Reward[i].Read(Read, iOffset);
iOffset += m_Reward[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 2;
      if(m_Reward == null) {
         m_Reward = new ITEM_BASE_DATA[20];
      }
      // With entry size E, this is 2 + 20E on top of the base size.
      iSize += m_Reward[0].Size()*20;
      return iSize;
   }
};
/// <summary>
/// No fields of its own: Size, Read and Write all reduce to the base part.
/// </summary>
public class JPPacketEventAttendanceReq : JPPacket {
   public const short g_Type = 16700;
   public JPPacketEventAttendanceReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketEventAttendanceReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// Layout: a 4-byte type, 21 reward entries, a 4-byte count and a 1-byte flag, giving B + 4 + 21E +
/// 4 + 1 = B + 9 + 21E bytes.
/// </summary>
public class JPPacketEventAttendanceAck : JPPacket {
   public const short g_Type = 16701;
   public int m_AttendanceType;
   /// <summary>
   /// Capacity is 21 rather than a round number. The loops and Size all hardcode 21, so changing it
   /// means editing each one.
   /// </summary>
   public ITEM_BASE_DATA[] m_RewardItem = new ITEM_BASE_DATA[21];
   public int m_RecvCount;
   public byte m_RecvFlag;
   public JPPacketEventAttendanceAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_AttendanceType, iOffset);
      iOffset += 4;
      if(m_RewardItem == null) {
         m_RewardItem = new ITEM_BASE_DATA[21];
      }
      for(int i=0;i<21;i++) {
         m_RewardItem[i].Write(Write, iOffset);
iOffset += m_RewardItem[i].Size();
      }
      // Written after the entries, at offset B + 4 + 21E from the packet start, so its position
      // moves if E changes.
      MUtil.Write(Write, m_RecvCount, iOffset);
      iOffset += 4;
      // The flag is the final byte. A buffer one byte short fails only here, after everything
      // before it has been written.
      Write[iOffset] = m_RecvFlag;
      iOffset++;
      return iOffset;
   }
   public void Set(JPPacketEventAttendanceAck pIn) {
      base.Set(pIn);
      m_AttendanceType = pIn.m_AttendanceType;
      if(m_RewardItem == null) {
         m_RewardItem = new ITEM_BASE_DATA[21];
      }
      for(int i=0;i<21;i++) {
         // pIn must hold at least 21 reward entries.
         m_RewardItem[i].Set(pIn.m_RewardItem[i]);
      }
      m_RecvCount = pIn.m_RecvCount;
      m_RecvFlag = pIn.m_RecvFlag;
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_AttendanceType = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      if(m_RewardItem == null) {
         m_RewardItem = new ITEM_BASE_DATA[21];
      }
      for(int i=0;i<21;i++) {
         m_RewardItem[i].Read(Read, iOffset);
iOffset += m_RewardItem[i].Size();
      }
      m_RecvCount = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      // Read as a raw byte, matching the single byte Write stored, with no conversion.
      m_RecvFlag = Read[iOffset];
      iOffset++;
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      if(m_RewardItem == null) {
         m_RewardItem = new ITEM_BASE_DATA[21];
      }
      // The entries are measured through slot 0, as in the other classes, assuming a fixed
      // per-entry size.
      iSize += m_RewardItem[0].Size()*21;
      iSize += 4;
      iSize++;
      return iSize;
   }
};
/// <summary>
/// Ten scalar fields, eight 4-byte ints and two single bytes, packed with no padding, so the packet
/// is B + 34 bytes.
/// </summary>
public class JPPacketWorldArenaScoreDataAck : JPPacket {
   public const short g_Type = 16801;
   public int m_Score;
   public int m_Rank;
   public int m_Grade;
   /// <summary>
   /// A single byte placed between ints. The ints after it begin 13 bytes into this block, which
   /// BitConverter reads without any alignment requirement.
   /// </summary>
   public byte m_SuccessiveLast;
   public int m_SuccessiveWin;
   public int m_SuccessiveLose;
   public int m_WeeklyTotal;
   public int m_WeeklyWin;
   public int m_WeeklyRate;
   public byte m_Ban;
   public JPPacketWorldArenaScoreDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_Score, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_Rank, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_Grade, iOffset);
      iOffset += 4;
      // Advances by 1, not 4. Widening this field would require matching changes in Read and Size.
      Write[iOffset] = m_SuccessiveLast;
      iOffset++;
      MUtil.Write(Write, m_SuccessiveWin, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_SuccessiveLose, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_WeeklyTotal, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_WeeklyWin, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_WeeklyRate, iOffset);
      iOffset += 4;
      // The trailing byte comes after the five weekly and successive ints.
      Write[iOffset] = m_Ban;
      iOffset++;
      return iOffset;
   }
   public void Set(JPPacketWorldArenaScoreDataAck pIn) {
      base.Set(pIn);
      m_Score = pIn.m_Score;
      m_Rank = pIn.m_Rank;
      m_Grade = pIn.m_Grade;
      m_SuccessiveLast = pIn.m_SuccessiveLast;
      m_SuccessiveWin = pIn.m_SuccessiveWin;
      m_SuccessiveLose = pIn.m_SuccessiveLose;
      m_WeeklyTotal = pIn.m_WeeklyTotal;
      m_WeeklyWin = pIn.m_WeeklyWin;
      m_WeeklyRate = pIn.m_WeeklyRate;
      m_Ban = pIn.m_Ban;
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      // Fields are decoded in exactly Write's order. Swapping any two reads would silently shift
      // every value after them.
      m_Score = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_Rank = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_Grade = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_SuccessiveLast = Read[iOffset];
      iOffset++;
      m_SuccessiveWin = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_SuccessiveLose = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_WeeklyTotal = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_WeeklyWin = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_WeeklyRate = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      m_Ban = Read[iOffset];
      iOffset++;
      return iOffset;
   }
   /// <summary>
   /// Worked sum: 4 + 4 + 4 + 1 + 4 + 4 + 4 + 4 + 4 + 1 = 34, in the same order as Write.
   /// </summary>
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      iSize += 4;
      iSize += 4;
      iSize++;
      iSize += 4;
      iSize += 4;
      iSize += 4;
      iSize += 4;
      iSize += 4;
      iSize++;
      return iSize;
   }
};
/// <summary>
/// A 2-byte count and exactly 3 ranker entries, giving B + 2 + 3E bytes.
/// </summary>
public class JPPacketWorldArenaRankerDataAck : JPPacket {
   public const short g_Type = 16803;
   public short m_DataCount;
   public WORLD_ARENA_RANKER_DATA[] m_Data = new WORLD_ARENA_RANKER_DATA[3];
   public JPPacketWorldArenaRankerDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_DataCount, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_RANKER_DATA[3];
      }
      // All three slots are sent even when m_DataCount is below 3.
      for(int i=0;i<3;i++) {
         m_Data[i].Write(Write, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketWorldArenaRankerDataAck pIn) {
      base.Set(pIn);
      m_DataCount = pIn.m_DataCount;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_RANKER_DATA[3];
      }
      for(int i=0;i<3;i++) {
         // pIn must have at least 3 entries, or indexing its array throws.
         m_Data[i].Set(pIn.m_Data[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_DataCount = BitConverter.ToInt16(Read, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_RANKER_DATA[3];
      }
      for(int i=0;i<3;i++) {
         m_Data[i].Read(Read, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_RANKER_DATA[3];
      }
      iSize += m_Data[0].Size()*3;
      return iSize;
   }
};
/// <summary>
/// A 2-byte count and 100 entries, giving B + 2 + 100E bytes. A short can represent 100, but the
/// loops never read the count.
/// </summary>
public class JPPacketWorldArenaBanDataAck : JPPacket {
   public const short g_Type = 16805;
   public short m_DataCount;
   public WORLD_ARENA_BAN_DATA[] m_Data = new WORLD_ARENA_BAN_DATA[100];
   public JPPacketWorldArenaBanDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_DataCount, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_BAN_DATA[100];
      }
      // Writes all 100 slots. Unused ones carry whatever default or previously copied contents
      // they hold.
      for(int i=0;i<100;i++) {
         m_Data[i].Write(Write, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketWorldArenaBanDataAck pIn) {
      base.Set(pIn);
      m_DataCount = pIn.m_DataCount;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_BAN_DATA[100];
      }
      for(int i=0;i<100;i++) {
         m_Data[i].Set(pIn.m_Data[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_DataCount = BitConverter.ToInt16(Read, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_BAN_DATA[100];
      }
      for(int i=0;i<100;i++) {
         m_Data[i].Read(Read, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_BAN_DATA[100];
      }
      // Measures slot 0 and multiplies it by 100, so the packet grows by 100 bytes for each byte
      // added to one entry.
      iSize += m_Data[0].Size()*100;
      return iSize;
   }
};
/// <summary>
/// Layout: a 4-byte int, an 8-byte long and a 4-byte int, giving B + 16 bytes. The long sits in the
/// middle, so its 8-byte advance must stay between the two int advances.
/// </summary>
public class JPPacketWorldArenaCoinDataAck : JPPacket {
   public const short g_Type = 16807;
   public int m_WorldArenaCoin;
   public long m_WorldArenaCoinRecoveryTime;
   public int m_WorldArenaCoinRechargeCount;
   public JPPacketWorldArenaCoinDataAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_WorldArenaCoin, iOffset);
      iOffset += 4;
      MUtil.Write(Write, m_WorldArenaCoinRecoveryTime, iOffset);
      // Advances by 8 for the long. Read decodes the same slot with ToInt64.
      iOffset += 8;
      MUtil.Write(Write, m_WorldArenaCoinRechargeCount, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public void Set(JPPacketWorldArenaCoinDataAck pIn) {
      base.Set(pIn);
      m_WorldArenaCoin = pIn.m_WorldArenaCoin;
      m_WorldArenaCoinRecoveryTime = pIn.m_WorldArenaCoinRecoveryTime;
      m_WorldArenaCoinRechargeCount = pIn.m_WorldArenaCoinRechargeCount;
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_WorldArenaCoin = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      // Starts 4 bytes after the base part and spans 8 bytes, matching Write's position.
      m_WorldArenaCoinRecoveryTime = BitConverter.ToInt64(Read, iOffset);
      iOffset += 8;
      m_WorldArenaCoinRechargeCount = BitConverter.ToInt32(Read, iOffset);
      iOffset += 4;
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 4;
      // The 8 here is the long field's width. The two 4s around it are the ints.
      iSize += 8;
      iSize += 4;
      return iSize;
   }
};
/// <summary>
/// No fields of its own: the packet consists only of the base part.
/// </summary>
public class JPPacketWorldArenaEnterReq : JPPacket {
   public const short g_Type = 16820;
   public JPPacketWorldArenaEnterReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketWorldArenaEnterReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// Also empty. Set copies just the base state through base.Set.
/// </summary>
public class JPPacketWorldArenaEnterAck : JPPacket {
   public const short g_Type = 16821;
   public JPPacketWorldArenaEnterAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketWorldArenaEnterAck pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// A request with no fields of its own, so Size returns base.Size().
/// </summary>
public class JPPacketWorldArenaMyRankReq : JPPacket {
   public const short g_Type = 16830;
   public JPPacketWorldArenaMyRankReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketWorldArenaMyRankReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// A 2-byte count, then 20 player entries, giving B + 2 + 20E bytes. The layout is identical to the
/// top-rank response below, but Set accepts only this class.
/// </summary>
public class JPPacketWorldArenaMyRankAck : JPPacket {
   public const short g_Type = 16831;
   public short m_DataCount;
   public WORLD_ARENA_PLAYER_DATA[] m_Data = new WORLD_ARENA_PLAYER_DATA[20];
   public JPPacketWorldArenaMyRankAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_DataCount, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      // Writes all 20 entries whatever m_DataCount holds, so output length is fixed.
      for(int i=0;i<20;i++) {
         m_Data[i].Write(Write, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketWorldArenaMyRankAck pIn) {
      base.Set(pIn);
      m_DataCount = pIn.m_DataCount;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      for(int i=0;i<20;i++) {
         // pIn must hold at least 20 entries.
         m_Data[i].Set(pIn.m_Data[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_DataCount = BitConverter.ToInt16(Read, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      for(int i=0;i<20;i++) {
         m_Data[i].Read(Read, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      // With entry size E, this adds 2 + 20E to the base size.
      iSize += m_Data[0].Size()*20;
      return iSize;
   }
};
/// <summary>
/// A request with no fields of its own, so its Write and Read consume only the base part.
/// </summary>
public class JPPacketWorldArenaTopRankReq : JPPacket {
   public const short g_Type = 16840;
   public JPPacketWorldArenaTopRankReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketWorldArenaTopRankReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
/// <summary>
/// Same layout as the my-rank response, a 2-byte count and 20 player entries, distinguished only by
/// its type constant and class.
/// </summary>
public class JPPacketWorldArenaTopRankAck : JPPacket {
   public const short g_Type = 16841;
   public short m_DataCount;
   public WORLD_ARENA_PLAYER_DATA[] m_Data = new WORLD_ARENA_PLAYER_DATA[20];
   public JPPacketWorldArenaTopRankAck() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      MUtil.Write(Write, m_DataCount, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      for(int i=0;i<20;i++) {
         // Each entry is written and then skipped by its Size(), so each one must occupy a
         // constant number of bytes.
         m_Data[i].Write(Write, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public void Set(JPPacketWorldArenaTopRankAck pIn) {
      base.Set(pIn);
      m_DataCount = pIn.m_DataCount;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      for(int i=0;i<20;i++) {
         m_Data[i].Set(pIn.m_Data[i]);
      }
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      m_DataCount = BitConverter.ToInt16(Read, iOffset);
      iOffset += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      // Reads 20 entries regardless of m_DataCount, so the count is available to callers but does
      // not affect parsing.
      for(int i=0;i<20;i++) {
         m_Data[i].Read(Read, iOffset);
iOffset += m_Data[i].Size();
      }
      return iOffset;
   }
   public override int Size() {
      int iSize = base.Size();
      iSize += 2;
      if(m_Data == null) {
         m_Data = new WORLD_ARENA_PLAYER_DATA[20];
      }
      // Adds 20 times the size of slot 0, relying on all entries sharing that size.
      iSize += m_Data[0].Size()*20;
      return iSize;
   }
};
/// <summary>
/// No fields of its own: Write, Read and Size add nothing beyond the base part.
/// </summary>
public class JPPacketWorldArenaGradeReq : JPPacket {
   public const short g_Type = 16850;
   public JPPacketWorldArenaGradeReq() {
   }
   public override int Write(byte[] Write, int iOffset) {
      iOffset += base.Write(Write, iOffset);
      return iOffset;
   }
   public void Set(JPPacketWorldArenaGradeReq pIn) {
      base.Set(pIn);
   }
   public override int Read(byte[] Read, int iOffset) {
      iOffset += base.Read(Read, iOffset);
      return iOffset;
   }
   /// <summary>
   /// Returns base.Size() unchanged, since this class adds no bytes.
   /// </summary>
   public override int Size() {
      int iSize = base.Size();
      return iSize;
   }
};
