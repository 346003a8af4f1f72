/// <summary>
/// Party a character is placed in. Each value indexes the 60-byte m_PlaySlot array that the server
/// keeps per character (a byte there is the 1-based position, 0 = not placed), and the slot
/// requests send the value itself, so the numbers are the wire's: Leader 0 and Stage 1 (the
/// tutorial writes those two indexes directly), guild war attack 17 and defence 18 (sent as
/// m_SlotType). Indexes 35 and 48 hold conquest HP and SP (ECharacterPlaySlot) and are no party.
/// Numbered parties (Raid1-6, Dungeon1-3, DailyDungeon1-5, Explore1-5) run consecutively, since
/// callers add a group index to the first one and test ranges.
/// </summary>
public enum EPlaySlotType
{
	EPlaySlotType_Leader = 0,
	EPlaySlotType_Stage = 1,
	EPlaySlotType_Arena = 2,
	EPlaySlotType_Conquest = 3,
	EPlaySlotType_ConquestRaid = 4,
	EPlaySlotType_Raid1 = 5,
	EPlaySlotType_Raid2 = 6,
	EPlaySlotType_Raid3 = 7,
	EPlaySlotType_Raid4 = 8,
	EPlaySlotType_Raid5 = 9,
	EPlaySlotType_Raid6 = 10,
	EPlaySlotType_Dungeon1 = 11,
	EPlaySlotType_Dungeon2 = 12,
	EPlaySlotType_Dungeon3 = 13,
	EPlaySlotType_Tutorial = 14,
	EPlaySlotType_EventDungeon = 15,
	EPlaySlotType_WorldArena = 16,
	EPlaySlotType_GuildWar1 = 17,
	EPlaySlotType_GuildWar2 = 18,
	EPlaySlotType_DailyDungeon1 = 19,
	EPlaySlotType_DailyDungeon2 = 20,
	EPlaySlotType_DailyDungeon3 = 21,
	EPlaySlotType_DailyDungeon4 = 22,
	EPlaySlotType_DailyDungeon5 = 23,
	EPlaySlotType_Explore1 = 24,
	EPlaySlotType_Explore2 = 25,
	EPlaySlotType_Explore3 = 26,
	EPlaySlotType_Explore4 = 27,
	EPlaySlotType_Explore5 = 28,
	EPlaySlotType_GuildMaze = 29,
	EPlaySlotType_GuildMazeHelper = 30,

	// Other spellings the callers use for the same parties.
	E_PLAY_SLOT_ARENA_DEFENCE = EPlaySlotType_Arena,
	E_PLAY_SLOT_CONQUEST_DEFENCE = EPlaySlotType_Conquest,
	E_PLAY_SLOT_CONQUEST_RAID = EPlaySlotType_ConquestRaid,
	ePlaySlot_Stage1 = EPlaySlotType_Dungeon1,
	ePlaySlot_DailyDungeon1 = EPlaySlotType_DailyDungeon1
}
