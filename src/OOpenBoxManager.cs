/*
 * Draws a random reward from a box and then grants it. Initail builds one SOpenBuxResoult per
 * EOpenBoxReward value. ResetFreq gives each reward a value and lays the rewards end to end as
 * ranges whose width is 1/value, so higher values are rarer and a value of -1 leaves a reward out.
 * Open draws a number over the total width, picks the reward whose range holds it (or a forced one
 * chosen by iGoodThing), fills in its count, grade and text, and marks a result as pending. Reward
 * grants the pending result, clears it, saves and logs the reward name.
 */
using UnityEngine;

public class OOpenBoxManager
{
    /// <summary>
    /// Set by Open and read by Reward, both to grant the reward and, after the pending flag is
    /// cleared, to build the logged name.
    /// </summary>
    public EOpenBoxReward m_eLastResult;
    /// <summary>
    /// Indexed by (int)EOpenBoxReward, so slot i describes reward i. Each slot holds the weight
    /// value, the draw range, and the count, grade and text that Open fills in.
    /// </summary>
    public SOpenBuxResoult[] m_pAllRewards;
    /// <summary>
    /// Set by Open and cleared by Reward. While it is true, Open will not roll again, so a result
    /// cannot be replaced before it is granted.
    /// </summary>
    public bool      m_bHasResult;
    /// <summary>
    /// Set only by Initail. Open and Reward return at once until it is true.
    /// </summary>
    public bool      m_bInitialed;
    /// <summary>
    /// Sum of 1/value over rewards with a positive value. It is the upper bound of the draw in Open
    /// and equals the end of the last range.
    /// </summary>
    public float     m_fTotalNumber;

    public void Initail()
    {
        m_bHasResult = false;

        // The array is sized by EOBR_Max, so any reward added to the enum gets a slot here
        // automatically.
        m_pAllRewards = new SOpenBuxResoult[(int)EOpenBoxReward.EOBR_Max];
        for (int i = 0; i < (int)EOpenBoxReward.EOBR_Max; i++)
        {
            // Each slot gets its own object that records its reward, so Open can turn a matched
            // range back into an enum value.
            m_pAllRewards[i] = new SOpenBuxResoult();
            m_pAllRewards[i].m_eResult = (EOpenBoxReward)i;
        }

        m_bHasResult = false;

        m_bInitialed = true;
    }

    /// <summary>
    /// Needs Initail first, since it writes into m_pAllRewards. A reward's chance is proportional
    /// to 1/value, and -1 takes it out. The odds follow prices from GetPriceNow and availability
    /// from CanGet and IsUnlocked as they stand when this runs.
    /// </summary>
    public void ResetFreq()
    {
        // Fixed weights: at 300, SmallMoney is 2.5 times as likely as BigMoney at 750 and about
        // 3.3 times as likely as Star at 1000.
        m_pAllRewards[(int)EOpenBoxReward.EOBR_SmallMoney].m_iValue = 300;                  // coin
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BigMoney].m_iValue = 750;                    // coin
        m_pAllRewards[(int)EOpenBoxReward.EOBR_Star].m_iValue = 1000;                       // star
        // Each grenade is weighed at three times its current price, and Open grants 3 of them. A
        // price of 50 gives value 150, a range width of 1/150.
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombFire].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].GetPriceNow() * 3;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombIce].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].GetPriceNow() * 3;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombFlash].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].GetPriceNow() * 3;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombConfuse].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].GetPriceNow() * 3;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombStum].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].GetPriceNow() * 3;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_BombPoison].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].GetPriceNow() * 3;
        // The factor of 1000 makes SuperNature and Egg far rarer than their price alone would. A
        // price of 10 gives SuperNature a value of 30000 and Egg a value of 10000.
        m_pAllRewards[(int)EOpenBoxReward.EOBR_SuperNature].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SupperNature].GetPriceNow() * 3 * 1000;
        m_pAllRewards[(int)EOpenBoxReward.EOBR_Egg].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].GetPriceNow() * 1000;
        // Magnet can only be drawn once ECT_BigMagnet is unlocked; until then -1 removes it from
        // the pool.
        if (StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_BigMagnet))
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_Magnet].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Magnet].GetPriceNow() * 3;
        }
        else
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_Magnet].m_iValue = -1;
        }
        // Each upgrade is weighed at its current price while CanGet allows it and drops out with
        // -1 otherwise. The piggy upgrade also needs ECT_PiggyBank unlocked.
        if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].CanGet())
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeHP].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetPriceNow();
        }
        else
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeHP].m_iValue = -1;
        }
        if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].CanGet())
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeHelmet].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].GetPriceNow();
        }
        else
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeHelmet].m_iValue = -1;
        }
        if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].CanGet())
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeCloth].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].GetPriceNow();
        }
        else
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradeCloth].m_iValue = -1;
        }
        if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].CanGet() && StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank))
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradePiggy].m_iValue = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetPriceNow();
        }
        else
        {
            m_pAllRewards[(int)EOpenBoxReward.EOBR_UpgradePiggy].m_iValue = -1;
        }

        // Only positive values count, which also keeps 1/value from dividing by zero. Any slot not
        // set above keeps its earlier m_iValue.
        m_fTotalNumber = 0.0f;
        for (int i = 0; i < (int)EOpenBoxReward.EOBR_Max; i++)
        {
            if (m_pAllRewards[i].m_iValue > 0)
            {
                m_fTotalNumber += 1.0f / m_pAllRewards[i].m_iValue;
            }
        }

        // Lays the positive-value rewards end to end in enum order. With only the values 300, 750
        // and 1000, the ranges are [0, 0.00333), [0.00333, 0.00467) and [0.00467, 0.00567), and
        // fFrome ends equal to m_fTotalNumber.
        float fFrome = 0.0f;
        for (int i = 0; i < (int)EOpenBoxReward.EOBR_Max; i++)
        {
            if(m_pAllRewards[i].m_iValue>0)
            {
                m_pAllRewards[i].m_fFrom = fFrome;
                fFrome += 1.0f / m_pAllRewards[i].m_iValue;
                m_pAllRewards[i].m_fTo = fFrome;
            }
            else
            {
                // Both ends at -1 give an empty range, which no draw starting at 0 can hit.
                m_pAllRewards[i].m_fFrom = -1.0f;
                m_pAllRewards[i].m_fTo = -1.0f;
            }
        }
    }

    /// <summary>
    /// iGoodThing 1 forces BigMoney and 2 forces Egg. 3 picks evenly among BigMoney, Egg and
    /// whichever upgrades are available now. Any other value keeps the weighted draw.
    /// </summary>
    public void Open(int iGoodThing)
    {
        // A pending result blocks a new roll, so repeated calls before Reward leave the first
        // result in place.
        if (m_bHasResult || !m_bInitialed)
        {
            return;
        }

        // Fallback when no range matches. For example, if every value was excluded, m_fTotalNumber
        // is 0, the draw is 0 and no range holds it. The float Range can also return its upper
        // end, which lies outside every half-open range.
        m_eLastResult = EOpenBoxReward.EOBR_SmallMoney;
        float fRan = Random.Range(0.0f, m_fTotalNumber);
        for (int i = 0; i < (int)EOpenBoxReward.EOBR_Max; i++)
        {
            // Ranges are half-open, so a draw on a shared boundary goes to the later reward. A
            // draw of 0.004 falls in BigMoney's [0.00333, 0.00467).
            if(fRan>=m_pAllRewards[i].m_fFrom && fRan<m_pAllRewards[i].m_fTo)
            {
                m_eLastResult = m_pAllRewards[i].m_eResult;
                break;
            }
        }

        if (iGoodThing == 1)
        {
            m_eLastResult = EOpenBoxReward.EOBR_BigMoney;
        }
        else if (iGoodThing == 2)
        {
            m_eLastResult = EOpenBoxReward.EOBR_Egg;
        }
        else if (iGoodThing == 3)
        {
            // The list is built fresh on each call. BigMoney and Egg are always in it, so the list
            // is never empty, and Random.Range(0, Count), which excludes Count, always gives a
            // valid index.
            System.Collections.Generic.List<EOpenBoxReward> pMust = new System.Collections.Generic.List<EOpenBoxReward>();
            pMust.Add(EOpenBoxReward.EOBR_BigMoney);
            pMust.Add(EOpenBoxReward.EOBR_Egg);

            // These are the same availability tests ResetFreq uses. Magnet, bombs, Star,
            // SmallMoney and SuperNature are never candidates here.
            if(StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].CanGet())
            {
                pMust.Add(EOpenBoxReward.EOBR_UpgradeHelmet);
            }
            if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].CanGet())
            {
                pMust.Add(EOpenBoxReward.EOBR_UpgradeCloth);
            }
            if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].CanGet())
            {
                pMust.Add(EOpenBoxReward.EOBR_UpgradeHP);
            }
            if (StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].CanGet() && StaticInfo.m_pCollect.IsUnlocked(ECollectionType.ECT_PiggyBank))
            {
                pMust.Add(EOpenBoxReward.EOBR_UpgradePiggy);
            }

            m_eLastResult = pMust[Random.Range(0, pMust.Count)];
        }

        // Only the chosen slot is written; other slots keep whatever an earlier Open left in them.
        switch (m_eLastResult)
        {
            case EOpenBoxReward.EOBR_SmallMoney:
                {
                    // Unity's integer Range excludes its upper end, so this gives 100 to 449
                    // coins, with text such as "250 X Coins!".
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = Random.Range(100, 450);
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X Coins!";
                }
                break;
            case EOpenBoxReward.EOBR_Star:
                {
                    // The 1 shown here matches the AddStar(1) in Reward, which passes its own
                    // constant rather than reading m_iNumber.
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X Star!";
                }
                break;
            case EOpenBoxReward.EOBR_BombFire:
                {
                    // Bomb, Magnet and SuperNature results show 3, the amount Reward adds,
                    // followed by the prop's m_sName.
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BombIce:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BombFlash:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BombPoison:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BombStum:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BombConfuse:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_Magnet:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Magnet].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_SuperNature:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 3;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SupperNature].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeCloth:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    // An upgrade records the grade GetGrade returns when Open runs, before Reward
                    // adds 1 to it.
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].GetGrade();
                    m_pAllRewards[(int)m_eLastResult].m_sString = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].m_sName + " is upgraded!";
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeHP:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].GetGrade();
                    m_pAllRewards[(int)m_eLastResult].m_sString = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].m_sName + " is upgraded!";
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeHelmet:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].GetGrade();
                    m_pAllRewards[(int)m_eLastResult].m_sString = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].m_sName + " is upgraded!";
                }
                break;
            case EOpenBoxReward.EOBR_UpgradePiggy:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].GetGrade();
                    m_pAllRewards[(int)m_eLastResult].m_sString = StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].m_sName + " is upgraded!";
                }
                break;
            case EOpenBoxReward.EOBR_Egg:
                {
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = 1;
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X " + StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].m_sName + "!";
                }
                break;
            case EOpenBoxReward.EOBR_BigMoney:
                {
                    // Gives 600 to 1199 coins, since the integer Range excludes 1200.
                    m_pAllRewards[(int)m_eLastResult].m_iNumber = Random.Range(600, 1200);
                    m_pAllRewards[(int)m_eLastResult].m_iGrade = 0;
                    m_pAllRewards[(int)m_eLastResult].m_sString = m_pAllRewards[(int)m_eLastResult].m_iNumber + " X Coins!";
                }
                break;
        }

        m_bHasResult = true;
    }

    /// <summary>
    /// Grants the pending result once. Coins and stars go through ODataManager, items through
    /// AddNumber and upgrades through AddGrade(1). It then clears the pending flag, saves
    /// ODataManager, the collection and the props, and logs the result.
    /// </summary>
    public void Reward()
    {
        // Without a pending result nothing is granted or saved, so calling it again after a grant
        // does nothing.
        if (!m_bHasResult || !m_bInitialed)
        {
            return;
        }

        switch (m_eLastResult)
        {
            case EOpenBoxReward.EOBR_SmallMoney:
                {
                    // The amount is the m_iNumber that Open rolled for this slot. It is added to
                    // m_iTotalCoin directly and is also passed to AddCoin.
                    ODataManager.m_iTotalCoin += m_pAllRewards[(int)m_eLastResult].m_iNumber;

                    ODataManager.AddCoin(m_pAllRewards[(int)m_eLastResult].m_iNumber);
                }
                break;
            case EOpenBoxReward.EOBR_Star:
                {
                    ODataManager.AddStar(1);
                }
                break;
            case EOpenBoxReward.EOBR_BombFire:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Fire].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BombIce:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Ice].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BombFlash:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Flash].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BombPoison:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Poison].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BombConfuse:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BombStum:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Grenede_Stum].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_SuperNature:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_SupperNature].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_Egg:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_ParidiseBird].AddNumber(1);
                }
                break;
            case EOpenBoxReward.EOBR_Magnet:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_Magnet].AddNumber(3);
                }
                break;
            case EOpenBoxReward.EOBR_BigMoney:
                {
                    ODataManager.m_iTotalCoin += m_pAllRewards[(int)m_eLastResult].m_iNumber;

                    ODataManager.AddCoin(m_pAllRewards[(int)m_eLastResult].m_iNumber);
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeHP:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHP].AddGrade(1);
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeCloth:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeCloth].AddGrade(1);
                }
                break;
            case EOpenBoxReward.EOBR_UpgradeHelmet:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet].AddGrade(1);
                }
                break;
            case EOpenBoxReward.EOBR_UpgradePiggy:
                {
                    StaticInfo.m_pPropManager.m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank].AddGrade(1);
                }
                break;
        }

        // Cleared before saving so Open can roll again. m_eLastResult is kept, and the log below
        // still uses it.
        m_bHasResult = false;
        
        ODataManager.Save();
        StaticInfo.m_pCollect.SaveCollectionData();
        StaticInfo.m_pPropManager.Save();

        // Drops the first five characters of the enum name, so EOBR_BigMoney is logged as
        // BigMoney.
        Jumpmaster_Flurry.Jumpmaster_LuckBox(m_eLastResult.ToString().Substring(5, m_eLastResult.ToString().Length - 5));
    }
}
