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
		EnumCount
	}
}
