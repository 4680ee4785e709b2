/// <summary>
/// Byte-backed purchase kinds: EIAPT_None, a free entry, entries named for services, numbered
/// amount packs, and star tiers with separate Ouya variants. EIAPT_Max follows the last entry and
/// equals the count of all entries before it.
/// </summary>
public enum EIAPType : byte
{
	EIAPT_None,
	EIAPT_Free,
	EIAPT_Twitter,
	EIAPT_Sina,
	EIAPT_APPSPOT,
	EIAPT_SendEmail,
	EIAPT_DOMOB,
	EIAPT_LIME,
	EIAPT_3000,
	EIAPT_18000,
	EIAPT_50000,
	EIAPT_150000,
	EIAPT_Star099,
	EIAPT_Star499,
	EIAPT_Star999,
	EIAPT_Star1999,
	EIAPT_Star01,
	EIAPT_Star03,
	EIAPT_Star05,
	EIAPT_Star09,
	EIAPT_Star15,
	EIAPT_Star20,
	EIAPT_Star099Ouya,
	EIAPT_Star499Ouya,
	EIAPT_Star999Ouya,
	EIAPT_Star1999Ouya,
	EIAPT_Max
}
