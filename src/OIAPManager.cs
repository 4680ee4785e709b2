using UnityEngine;
using System;

// 内购管理器。
public class OIAPManager
{
    /// <summary>
    /// Coins or stars of each pack, indexed by EIAPType. Only the packs sold on this platform are
    /// non-zero; the shop lists those and skips the zeros.
    /// </summary>
    public int[] m_iRewardQuantity;
    public float[] m_fPrices;   // 美元价格。
    public float[] m_fPricesCN; // 人民币价格。
    /// <summary>
    /// Sale tier, 0 when nothing is on sale; the menu sends it to Flash as value + 1.
    /// </summary>
    public int m_iOnSale = 0;
    /// <summary>
    /// One entry per ENonConsumableIAP; m_bObtained is kept in PlayerPrefs.
    /// </summary>
    public SNonconsumable[] m_sAllNonCusumable;

    // 每个包的奖励（包括本平台不卖的）。
    protected int[] m_iPackReward;

    // Free coins for following the game's page, once per network.
    const int FREE_COINS_REWARD = 1500;
    // LikeResoult codes the menu understands.
    const int LIKE_GOT_COINS = 12;
    const int LIKE_NO_FOLLOW = 4;
    const int LIKE_HAD_GOTTEN = 7;
    // BuyNonConsumable / AskForRestore: 0 owned, 1 failed, 2 the answer comes later.
    const int NONCONSUMABLE_OWNED = 0;
    const int NONCONSUMABLE_FAILED = 1;
    const int NONCONSUMABLE_WAIT = 2;

    public OIAPManager()
    {
    }

    // 初始化。
    public void Initial(EGameMode eMode)
    {
        int iCount = (int)EIAPType.EIAPT_Max;
        m_iPackReward = new int[iCount];
        m_fPrices = new float[iCount];
        m_fPricesCN = new float[iCount];

        // 金币包。
        SetPack(EIAPType.EIAPT_3000, 3000, 0.99f, 6f);
        SetPack(EIAPType.EIAPT_18000, 18000, 4.99f, 30f);
        SetPack(EIAPType.EIAPT_50000, 50000, 9.99f, 68f);
        SetPack(EIAPType.EIAPT_150000, 150000, 19.99f, 128f);
        // 星星包。
        SetPack(EIAPType.EIAPT_Star099, 5, 0.99f, 6f);
        SetPack(EIAPType.EIAPT_Star499, 30, 4.99f, 30f);
        SetPack(EIAPType.EIAPT_Star999, 70, 9.99f, 68f);
        SetPack(EIAPType.EIAPT_Star1999, 150, 19.99f, 128f);
        // Android 短信计费（1、3、5、9、15、20元）。
        SetPack(EIAPType.EIAPT_Star01, 1, 0.16f, 1f);
        SetPack(EIAPType.EIAPT_Star03, 3, 0.49f, 3f);
        SetPack(EIAPType.EIAPT_Star05, 5, 0.79f, 5f);
        SetPack(EIAPType.EIAPT_Star09, 10, 1.49f, 9f);
        SetPack(EIAPType.EIAPT_Star15, 18, 2.49f, 15f);
        SetPack(EIAPType.EIAPT_Star20, 25, 2.99f, 20f);
        // Ouya。
        SetPack(EIAPType.EIAPT_Star099Ouya, 5, 0.99f, 6f);
        SetPack(EIAPType.EIAPT_Star499Ouya, 30, 4.99f, 30f);
        SetPack(EIAPType.EIAPT_Star999Ouya, 70, 9.99f, 68f);
        SetPack(EIAPType.EIAPT_Star1999Ouya, 150, 19.99f, 128f);

        // The shop lists what this platform sells: the SMS tiers on Android, the store packs
        // elsewhere. Free entries, offer walls and the Ouya packs are never listed.
        m_iRewardQuantity = new int[iCount];
        for (int i = 0; i < iCount; ++i)
        {
            EIAPType eType = (EIAPType)i;
            bool bListed;
            if (Application.platform == RuntimePlatform.Android)
            {
                bListed = IsSMSPack(eType);
            }
            else
            {
                bListed = IsCoinPack(eType) || (eType >= EIAPType.EIAPT_Star099 && eType <= EIAPType.EIAPT_Star1999);
            }
            m_iRewardQuantity[i] = bListed ? m_iPackReward[i] : 0;
        }

        m_sAllNonCusumable = new SNonconsumable[(int)ENonConsumableIAP.ENCIAP_Max];
        for (int i = 0; i < m_sAllNonCusumable.Length; ++i)
        {
            SNonconsumable sItem = new SNonconsumable();
            sItem.m_eType = (ENonConsumableIAP)i;
            sItem.m_ePlatform = ENonConsumablePlatform.ENCP_Ouya;
            sItem.m_sID = sItem.m_eType.ToString();
            sItem.m_fPrice = 4.99f;
            sItem.m_fPriceCN = 30f;
            sItem.m_bObtained = PlayerPrefs.GetInt(NonConsumableKey(sItem), 0) == 1;
            m_sAllNonCusumable[i] = sItem;
        }
    }

    public void OnTick(float fDeltaTime)
    {
        // 商店的回复。
        StoreService.Tick();
    }

    /// <summary>
    /// Buys a pack from the store, or gives the free coins of a followed page. The menu hears the
    /// answer through OnIAPDone / OnIAPFail (packs) or LikeResoult (free coins).
    /// </summary>
    public void BuyIAP(EIAPType eType)
    {
        switch (eType)
        {
            case EIAPType.EIAPT_Free:
                FreeCoinsForFollow(ESocialType.EST_Facebook, "facebook");
                return;
            case EIAPType.EIAPT_Twitter:
                FreeCoinsForFollow(ESocialType.EST_Twitter, "twitter");
                return;
            case EIAPType.EIAPT_Sina:
                FreeCoinsForFollow(ESocialType.EST_Sina, "sina");
                return;
        }

        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (m_iPackReward[(int)eType] <= 0)
        {
            // Nothing to sell for this entry.
            Debug.Log("IAP: nothing to buy for " + eType.ToString());
            if (pMenu != null)
            {
                pMenu.OnIAPDone(eType, false, m_iOnSale + 1);
            }
            return;
        }
        if (Application.platform == RuntimePlatform.Android && IsSMSPack(eType))
        {
            // Android 计费走 AndroidWarper，结果回到 AndroidIAPResult。
            AndroidWarper.CallIAP((int)eType - (int)EIAPType.EIAPT_Star01 + 1, 1);
            return;
        }
        EIAPType eBought = eType;
        StoreService.Buy(eType.ToString(), delegate(bool bPaid) { OnStoreAnswer(eBought, bPaid); });
    }

    /// <summary>
    /// 0 when already owned, 1 when it cannot be bought, 2 when the store answers later through
    /// OnBuyNonCumsumableResult (2 bought, 1 failed).
    /// </summary>
    public int BuyNonConsumable(ENonConsumableIAP eType)
    {
        SNonconsumable sItem = FindNonConsumable(eType);
        if (sItem == null)
        {
            return NONCONSUMABLE_FAILED;
        }
        if (sItem.m_bObtained)
        {
            return NONCONSUMABLE_OWNED;
        }
        StoreService.Buy(sItem.m_sID, delegate(bool bPaid)
        {
            if (bPaid)
            {
                SetObtained(sItem);
            }
            ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
            if (pMenu != null)
            {
                pMenu.OnBuyNonCumsumableResult(sItem.m_eType, bPaid ? 2 : 1);
            }
        });
        return NONCONSUMABLE_WAIT;
    }

    /// <summary>
    /// 0 when already owned, 1 when it cannot be restored, 2 when the store answers later through
    /// OnRestoreResult.
    /// </summary>
    public int AskForRestore(ENonConsumableIAP eType)
    {
        SNonconsumable sItem = FindNonConsumable(eType);
        if (sItem == null)
        {
            return NONCONSUMABLE_FAILED;
        }
        if (sItem.m_bObtained)
        {
            return NONCONSUMABLE_OWNED;
        }
        StoreService.Restore(sItem.m_sID, delegate(bool bRestored)
        {
            if (bRestored)
            {
                SetObtained(sItem);
            }
            ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
            if (pMenu != null)
            {
                // Same flag the menu uses for its own answers to this request.
                pMenu.OnRestoreResult(sItem.m_eType, bRestored, 0);
            }
        });
        return NONCONSUMABLE_WAIT;
    }

    public bool GetNonConsumableState(ENonConsumableIAP eType)
    {
        SNonconsumable sItem = FindNonConsumable(eType);
        return sItem != null && sItem.m_bObtained;
    }

    /// <summary>
    /// Result of an Android payment (iResult 0 = paid) for items 1 to 6, the SMS tiers EIAPT_Star01
    /// to EIAPT_Star20 (item 0, the activation, is settled by its callers).
    /// </summary>
    public void AndroidIAPResult(int iResult, int iIAP)
    {
        bool bPaid = iResult == 0;
        Debug.Log("IAP: Android result " + iResult.ToString(System.Globalization.CultureInfo.InvariantCulture) + " for item " + iIAP.ToString(System.Globalization.CultureInfo.InvariantCulture));
        int iSMSCount = (int)EIAPType.EIAPT_Star20 - (int)EIAPType.EIAPT_Star01 + 1;
        if (iIAP < 1 || iIAP > iSMSCount)
        {
            return;
        }
        EIAPType eType = (EIAPType)((int)EIAPType.EIAPT_Star01 + iIAP - 1);
        // OnIAPDone counts a sale of the SMS tier on the rank server, so an unpaid one goes to OnIAPFail.
        OnStoreAnswer(eType, bPaid);
    }

    /// <summary>
    /// Schedules (bOn) the news that were marked for a native push (news_state 2) at their show
    /// time, in the menu language; always clears what was scheduled before.
    /// </summary>
    public void InstallLocalNotification(bool bOn)
    {
        LocalNotifications.CancelAll();
        if (!bOn || StaticInfo.m_pNews == null || StaticInfo.m_pNews.m_pAllNews == null)
        {
            return;
        }
        bool bChinese = ODataManager.m_iLaunguage == (int)EUILaunguage.EUIL_Chinese;
        DateTime dtNow = DateTime.Now;
        foreach (SNewsContent sNews in StaticInfo.m_pNews.m_pAllNews)
        {
            if (!sNews.m_bNativePush || sNews.m_dtShowTime <= dtNow)
            {
                continue;
            }
            if (ALocalNotificationAndNews.IsNewsEverShow(sNews.m_iNewsID) != 2)
            {
                continue;
            }
            LocalNotifications.Schedule(sNews.m_dtShowTime,
                bChinese ? sNews.m_sTitleCN : sNews.m_sTitleEN,
                bChinese ? sNews.m_sContentCN : sNews.m_sContentEN);
        }
    }

    protected void SetPack(EIAPType eType, int iReward, float fPrice, float fPriceCN)
    {
        m_iPackReward[(int)eType] = iReward;
        m_fPrices[(int)eType] = fPrice;
        m_fPricesCN[(int)eType] = fPriceCN;
    }

    protected static bool IsCoinPack(EIAPType eType)
    {
        return eType >= EIAPType.EIAPT_3000 && eType <= EIAPType.EIAPT_150000;
    }

    protected static bool IsSMSPack(EIAPType eType)
    {
        return eType >= EIAPType.EIAPT_Star01 && eType <= EIAPType.EIAPT_Star20;
    }

    protected void OnStoreAnswer(EIAPType eType, bool bPaid)
    {
        if (bPaid)
        {
            Credit(eType);
        }
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu == null)
        {
            return;
        }
        if (bPaid)
        {
            pMenu.OnIAPDone(eType, true, m_iOnSale + 1);
        }
        else
        {
            pMenu.OnIAPFail();
        }
    }

    // 发放金币或星星并存档。
    protected void Credit(EIAPType eType)
    {
        int iReward = m_iPackReward[(int)eType];
        if (IsCoinPack(eType))
        {
            ODataManager.AddCoin(iReward);
        }
        else
        {
            ODataManager.AddStar(iReward);
        }
        ODataManager.Save();
        if (StaticInfo.m_pCollect != null)
        {
            // The star balance is saved with the collection.
            StaticInfo.m_pCollect.SaveCollectionData();
        }
    }

    // 关注送金币。
    protected void FreeCoinsForFollow(ESocialType eSocial, string sNetwork)
    {
        ScaleFormMainMenu pMenu = ScaleFormMainMenu.GetMenu();
        if (pMenu != null)
        {
            pMenu.m_eSocialType = eSocial;
        }
        string sKey = "free_coins_" + sNetwork;
        int iResult;
        if (PlayerPrefs.GetInt(sKey, 0) == 1)
        {
            iResult = LIKE_HAD_GOTTEN;
        }
        else if (!SocialServices.Follows(sNetwork))
        {
            iResult = LIKE_NO_FOLLOW;
        }
        else
        {
            ODataManager.AddCoin(FREE_COINS_REWARD);
            PlayerPrefs.SetInt(sKey, 1);
            ODataManager.Save();
            iResult = LIKE_GOT_COINS;
        }
        if (pMenu != null)
        {
            pMenu.LikeResoult(iResult);
        }
    }

    protected SNonconsumable FindNonConsumable(ENonConsumableIAP eType)
    {
        foreach (SNonconsumable sItem in m_sAllNonCusumable)
        {
            if (sItem.m_eType == eType)
            {
                return sItem;
            }
        }
        return null;
    }

    protected void SetObtained(SNonconsumable sItem)
    {
        sItem.m_bObtained = true;
        PlayerPrefs.SetInt(NonConsumableKey(sItem), 1);
        PlayerPrefs.Save();
    }

    protected static string NonConsumableKey(SNonconsumable sItem)
    {
        return "nonconsumable_" + sItem.m_sID;
    }
}
