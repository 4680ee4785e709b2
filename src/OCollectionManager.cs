/*
 * Tracks the collection items a player buys with stars: each item has a star cost, an unlock flag
 * and three display strings, held in parallel arrays indexed by ECollectionType.
 * InitialCollectionData allocates the arrays and must run before LoadCollectionData, which fills
 * the fixed tables and reads the star count and flags from PlayerPrefs. Unlock checks CanUnlock,
 * spends stars through ODataManager and saves. It then applies the item's side effect to the
 * shared prop data in StaticInfo.m_pPropManager. The ECT_BombFire grenade discount is applied on
 * unlock and again on every load while its flag is 1.
 */
using UnityEngine;

/// <summary>
/// Keeps the star cost, unlock state and display text of every collection item, all indexed by
/// ECollectionType and sized to ECT_Max.
/// </summary>
public class OCollectionManager {

	/// <summary>
	/// Star cost per item. CanUnlock compares the current star total against this value.
	/// </summary>
	public int[] m_iUnlockStarNumber;
	/// <summary>
	/// A value of 1 means unlocked; CanUnlock and IsUnlocked treat any other stored value as
	/// locked.
	/// </summary>
	public int[] m_iUnlockState;
	public string[] m_sTitle;
	public string[] m_sDescrib;
	public string[] m_sDescrib2;


    /// <summary>
    /// Allocates the arrays before filling them, because LoadCollectionData writes into them by
    /// index.
    /// </summary>
    public void Initial(EGameMode eMode)
    {
        InitialCollectionData();
        LoadCollectionData();
    }



    public void InitialCollectionData()
	{
		// Starts the star total at zero; LoadCollectionData replaces it with the saved count
		// straight after.
		ODataManager.SetStar (0);
		// Every array gets ECT_Max entries; the loops below walk 0..ECT_Max-1, so a new enum
		// value needs an entry in each table.
		m_iUnlockStarNumber = new int[(int)ECollectionType.ECT_Max];
		m_iUnlockState = new int[(int)ECollectionType.ECT_Max];
		m_sTitle = new string[(int)ECollectionType.ECT_Max];
		m_sDescrib = new string[(int)ECollectionType.ECT_Max];
		m_sDescrib2 = new string[(int)ECollectionType.ECT_Max];
		LoadCollectionData ();
	}

	public void LoadCollectionData()
	{
		// The star total lives in ODataManager, not in this class. This line seeds it from the
		// saved key and uses 0 when nothing was saved.
		ODataManager.SetStar (PlayerPrefs.GetInt ("collection_starnumber", 0));
		// Fixed costs for indices 0 to 10, so ECT_Max must be at least 11 or these writes throw
		// IndexOutOfRangeException. Costs do not rise with index; for example, index 10 costs 40.
		m_iUnlockStarNumber [0] = 5;
		m_iUnlockStarNumber [1] = 10;
		m_iUnlockStarNumber [2] = 15;
		m_iUnlockStarNumber [3] = 25;
		m_iUnlockStarNumber [4] = 30;
		m_iUnlockStarNumber [5] = 50;
		m_iUnlockStarNumber [6] = 80;
		m_iUnlockStarNumber [7] = 80;
		m_iUnlockStarNumber [8] = 100;
		m_iUnlockStarNumber [9] = 200;
		m_iUnlockStarNumber [10] = 40;
		m_sTitle [0] = "Piggy Bank";
		m_sTitle [1] = "Wormhole Helmet";
		m_sTitle [2] = "Big Magnet";
		m_sTitle [3] = "Medic Kit";
		m_sTitle [4] = "Chicken Drumstick";
		m_sTitle [5] = "Sky Stormer";
		m_sTitle [6] = "V9 Rocket";
		m_sTitle [7] = "Heinkel He 113";
		m_sTitle [8] = "Dragonfly Bomb";
		m_sTitle [9] = "LZ 131 Battle Zeppelin";
		m_sTitle [10] = "Grenades";
		m_sDescrib [0] = "A brand new piggy bank saves every single penny for you.";
		m_sDescrib [1] = "The rumor said this future-tech helmet will take you to a mysterious outer space.";
		m_sDescrib [2] = "An object that produces a strong magnetic field making you attract something special.";
		m_sDescrib [3] = "A First-Aid kit sealed in a metal container that can save your life.";
		m_sDescrib [4] = "A well-preserved chicken drumstick made for the purpose of replenishing stamina on the battlefield.";
		m_sDescrib [5] = "An elite solider specialized in air combat wears advanced pulse-jet tubes.";
		m_sDescrib [6] = "V-9, a single-stage rocket fueled by alcohol and liquid oxygen.";
		m_sDescrib [7] = "HE-113 is armed with twin machine guns housed ingeniously in the engine sides.";
		m_sDescrib [8] = "A powerful explosive weapon designed to kill enemy personnel, ejected by LZ 131 Battle Zeppelin.";
		m_sDescrib [9] = "LZ 131 is a giant Battle Zeppelin attached with 8 powerful turrets as well as a launcher bay to fire dragonfly bombs in the air.";
		m_sDescrib [10] = "Grenades are essential supplies in the battlefield. They are everyone’s favorite weapon.";
		m_sDescrib2 [0] = "You are awarded with a piggy bank  and have access to its upgrade in the shop.";
		m_sDescrib2 [1] = "Good or Evil, you never know.";
		m_sDescrib2 [2] = "It will grant you quite a fortune if you use it properly.";
		m_sDescrib2 [3] = "First-aid kit will restore your health points to full.";
		m_sDescrib2 [4] = "Chicken drumstick will substantially increase your stamina regeneration rate and removes harmful effects.";
		m_sDescrib2 [5] = "You will score more points if you defeat a Sky Stormer.";
		m_sDescrib2 [6] = "You will score more points if you have a near miss with V9 Rocket.";
		m_sDescrib2 [7] = "You will score more points if you destroy an HE-113 Fighter.";
		m_sDescrib2 [8] = "Dragonfly bomb damage is reduced and you will have a chance to see something funny.";
		m_sDescrib2 [9] = "Finally you are able to destroy the battle zeppelin. You will be greatly rewarded for your efforts.";
		m_sDescrib2 [10] = "On Sale! 50% off on all grenades in the shop!";


		// Flags are stored under one key per index, so index 3 reads key collection_3. A missing
		// key yields 0, which means locked.
		for (int i = 0; i < (int)ECollectionType.ECT_Max; ++i) {
			m_iUnlockState[i]=PlayerPrefs.GetInt("collection_"+i.ToString(),0);
		}

		// Mirrors the ECT_BombFire branch of Unlock, so a saved unlock brings back the grenade
		// price of 50 and the case descriptions on each load.
		if (m_iUnlockState [(int)ECollectionType.ECT_BombFire] == 1) {
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Ice].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Flash].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Fire].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Poison].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Confuse].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_Grenede_Stum].m_iPrices [0] = 50;
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_BigCase].m_sDescription = "Bird of Paradise X 10; Force Shield X 10; All types of Grenades X 100";
			StaticInfo.m_pPropManager.m_pAllProps [(int)EPropType.EIPT_SmallCase].m_sDescription = "Bird of Paradise X 2; Force Shieldr X 5; All types of Grenades X 40";
		}
	}

	/// <summary>
	/// Writes the star total and every flag, then flushes with PlayerPrefs.Save so they reach disk
	/// at once.
	/// </summary>
	public void SaveCollectionData()
	{
		PlayerPrefs.SetInt ("collection_starnumber", ODataManager.GetStar ());
		for (int i = 0; i < (int)ECollectionType.ECT_Max; ++i) {
			PlayerPrefs.SetInt("collection_"+i.ToString(),m_iUnlockState[i]);
		}
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// An item that is already unlocked is never reported as affordable again. Example: with 12
	/// stars, index 1 (cost 10) returns true and index 2 (cost 15) returns false.
	/// </summary>
	public bool CanUnlock(ECollectionType eCollect)
    {
		if (m_iUnlockState [(int)eCollect] == 1)
			return false;

		return ODataManager.GetStar () >= m_iUnlockStarNumber [(int)eCollect];
	}

	/// <summary>
	/// Counts items that are each affordable on their own, not a set that can be bought together.
	/// With 12 stars, indices 0 and 1 both count, although together they cost 15.
	/// </summary>
	public int GetCanUnlockNumber()
	{
		int iNum = 0;
		for (int i = 0; i < (int)ECollectionType.ECT_Max; ++i) {
			if (CanUnlock ((ECollectionType)i))
				iNum++;
		}
		return iNum;
	}

	/// <summary>
	/// Returns false and changes nothing when CanUnlock fails. Stars are spent and the flag is
	/// saved before the side effects run; for example, 12 stars minus a cost of 10 saves 2.
	/// </summary>
	public bool Unlock(ECollectionType eCollect)
    {
		if (!CanUnlock (eCollect))
			return false;

		ODataManager.SubStar (m_iUnlockStarNumber [(int)eCollect]);
		m_iUnlockState [(int)eCollect] = 1;
		SaveCollectionData ();

        if (eCollect == ECollectionType.ECT_PiggyBank)
        {
            // Raises the piggy bank upgrade to grade 1 only when it is lower, so a higher grade is
            // kept. WriteNativeInfo stores the new grade.
            if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetGrade() < 1)
            {
                StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].SetGrade(1);
                StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].WriteNativeInfo();
            }
        }
        else if (eCollect == ECollectionType.ECT_BombFire)
        {
            // Changes only in-memory prop data; LoadCollectionData reapplies these values on later
            // loads, based on the saved flag.
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].m_iPrices[0] = 50;
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_BigCase].m_sDescription = "Bird of Paradise X 10; Force Shield X 10; All types of Grenades X 100";
            StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SmallCase].m_sDescription = "Bird of Paradise X 2; Force Shieldr X 5; All types of Grenades X 40";
        }

        // Logs the enum name without its first four characters, so ECT_PiggyBank becomes
        // PiggyBank.
        Jumpmaster_Flurry.Jumpmaster_LogUnlockResearch(eCollect.ToString().Substring(4, eCollect.ToString().Length-4));
        return true;
	}

	public bool IsUnlocked(ECollectionType eCollect)
    {
		// Only the exact value 1 counts as unlocked.
		return 1==m_iUnlockState [(int)eCollect];
	}

	/// <summary>
	/// Relocks every item and saves. The star total is saved as it currently stands, and prop
	/// prices already changed in memory stay as they are.
	/// </summary>
	public void ClearAll()
	{
		for (int i = 0; i < (int)ECollectionType.ECT_Max; ++i) {
			m_iUnlockState[i]=0;
		}
		SaveCollectionData ();
	}
}
