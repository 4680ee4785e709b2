/// <summary>
/// Byte-backed achievement identifiers, grouped under the existing comments by score, kills,
/// recycling and throwing feats, then general milestones. Values follow declaration order from
/// EAT_None at zero. EAT_Max comes after the last entry, so its value equals the number of entries
/// before it, EAT_None included. That makes it usable as a loop bound or array length over all
/// achievements. Because the type is byte, the total number of entries, EAT_Max included, must stay
/// at or below 256.
/// </summary>
public enum EArchievmentsType : byte
{
	EAT_None			,
	//Score
	EAT_100000points	,
	EAT_200000points	,
	EAT_500000points	,
	EAT_untouchable		,
	EAT_payday			,
	EAT_saving_account	,
	EAT_jumpmaster_inc	,
	EAT_millionaire		,
	//Kill EAIFightPlane
	EAT_areo_elite		,
	EAT_flying_ace		,
	EAT_top_gun			,
	EAT_death_from_above,
	//Kill EAICircularFightPlane
	EAT_jump_training	,
	EAT_rich_man		,
	EAT_iron_man		,
	//Kill rocket
	EAT_tomorrow_never_dies,
	//Kill fatcat
	EAT_strong_as_steel	,
	//Recycle chicken
	EAT_cheating_death	,
	//Throw a chick to pig
	EAT_chicken_plucker	,
	EAT_where_am_i		,
	EAT_close_combat	,
	EAT_I_am_a_survivor	,
	EAT_mr_freeze		,
	EAT_pure_poison		,
	EAT_airsick			,
	EAT_disorientation_game,
	EAT_I_am_a_superman	,
	EAT_grenades_lover	,
	EAT_anti_zeppelin	,
	EAT_fat_cat			,
	EAT_fall_guy		,
	EAT_bullet_time		,
	EAT_blinded			,
	EAT_greedy			,
	EAT_enjoy_the_sunshine,
	EAT_winning_streak_5,
	EAT_winning_streak_10,
	EAT_frag_master		,
	EAT_first_blood		,
	EAT_flurry			,
	EAT_tri_star		,
	EAT_never_give_up	,
	EAT_draw_game		,
	EAT_veteran			,
	EAT_captain			,
	EAT_commander		,
	EAT_air_marshal		,
	EAT_blackhole		,
	EAT_perfect			,
	EAT_Max				
}
