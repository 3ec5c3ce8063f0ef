namespace MelsaVo
{
	public enum TrophiesTypes
	{
		Blank,
		TrophiesType1,
		TrophiesType2,
		TrophiesType3,
		TrophiesType4,
		TrophiesType5,
		TrophiesType6,
		TrophiesType7,
		TrophiesType8,
		TrophiesType9,
		TrophiesType10,
		TrophiesType11,
		TrophiesType12,
		TrophiesType13,
		TrophiesType14,
		TrophiesType15,
		TrophiesType16,
		TrophiesType17,
		TrophiesType18,
		TrophiesType19,
		TrophiesType20,
		/// <summary>
		/// Keep EnumCount last: its value equals the number of entries before it, here 21 (Blank
		/// plus twenty), so new types go above it.
		/// </summary>
		EnumCount
	}

	public enum LevelStates
	{
		Available,
		Passed,
		Open
	}

	// The dialog characters' Animator states: the 10th character of a name is the character's ID.
	public enum DialogAnimations
	{
		NULL,
		Character1Talk,
		Character2Talk,
		Character3Talk
	}

	public enum EmojiType
	{
		Neutral,
		Happy,
		Sad,
		Angry
	}
}
