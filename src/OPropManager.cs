/*
 * Holds one instance of each prop in an array indexed by EPropType, creates and initializes them
 * at startup, and exposes fixed selections for equipping and for the shop. Other code reaches a
 * prop by casting its EPropType to int, as the mission manager does when pricing the skip-mission
 * prop. Every index used must therefore stay within the 24 slots. Save asks each prop to write its
 * own state.
 */
using UnityEngine;
using System.Collections.Generic;

// 道具管理器
public class OPropManager
{
    /// <summary>
    /// Length 24; indexes with no prop assigned below remain null.
    /// </summary>
    public PropBase[] m_pAllProps;

    public OPropManager()
    {
    }

    // 初始化。
    public void Initial(EGameMode eGameMode)
    {
        m_pAllProps = new PropBase[24];

        for(int i = 0; i < m_pAllProps.Length; ++ i) 
        {
            m_pAllProps[i] = null;
        }
        
        // Each enum value used here must be below 24, or the assignment throws.
        m_pAllProps[(int)EPropType.EIPT_Grenede_Fire] = new ItemProp_Fire();
        m_pAllProps[(int)EPropType.EIPT_Grenede_Flash] = new ItemProp_Flash();
        m_pAllProps[(int)EPropType.EIPT_Grenede_Ice] = new ItemProp_Ice();
        m_pAllProps[(int)EPropType.EIPT_Grenede_Poison] = new ItemProp_Poison();
        m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse] = new ItemProp_Confuse();
        m_pAllProps[(int)EPropType.EIPT_Grenede_Stum] = new ItemProp_Stum();
        m_pAllProps[(int)EPropType.EIPT_Magnet] = new ItemProp_Mag();
        m_pAllProps[(int)EPropType.EIPT_SupperNature] = new EatProp_Superman();
        m_pAllProps[(int)EPropType.EIPT_UpgradeCloth] = new Upgrade_Cloth();// 布丁护盾。
        m_pAllProps[(int)EPropType.EIPT_UpgradeHP] = new Upgrade_HP();// 星仔体质。
        m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet] = new Upgrade_Helmet();// 烤羊的头盔。
        m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank] = new Upgrade_PiggyBank();// 微笑的存钱罐。
        m_pAllProps[(int)EPropType.EIPT_SkipMission] = new Buyuse_Mission(); // 任务刷新牌。
        m_pAllProps[(int)EPropType.EIPT_SmallCase] = new Buyuse_SmallCase();//小宝箱。
        m_pAllProps[(int)EPropType.EIPT_BigCase] = new Buyuse_BigCase(); // 大宝箱。
        m_pAllProps[(int)EPropType.EIPT_LuckBox] = new Buyuse_Openbox(); // 开箱器。
        m_pAllProps[(int)EPropType.EIPT_ParidiseBird] = new Prop_Paradise();
        
        // 利用物品。
        m_pAllProps[(int)EPropType.EIPT_Star5] = new Buyuse_Star5();
        m_pAllProps[(int)EPropType.EIPT_Star10] = new Buyuse_Star10();
        m_pAllProps[(int)EPropType.EIPT_Star20] = new Buyuse_Star20();
        m_pAllProps[(int)EPropType.EIPT_Star50] = new Buyuse_Star50();
        m_pAllProps[(int)EPropType.EIPT_Star100] = new Buyuse_Star100();

        // Initial all props。
        foreach (PropBase pProp in m_pAllProps)
        {
            // Null slots are skipped, so gaps in the enum are allowed.
            if (pProp != null)
            {
                pProp.Initial();
            }
        }

        // 第一次运行游戏时保存所有道具。
        if (ODataManager.m_iLaunchTimes == 1)
        {
            // Runs only when ODataManager reports a launch count of 1, writing each prop's state
            // right after initialization.
            Save();
        }
    }

    // 所有可以装备的道具。
    public PropBase[] ListAllEquipable()
    {
        // Fixed order of eight: fire, flash, poison, ice, confuse and stun grenades, then the
        // magnet, then the super-nature prop.
        PropBase[] pProps = new PropBase[8];
        pProps[0] = m_pAllProps[(int)EPropType.EIPT_Grenede_Fire];
        pProps[1] = m_pAllProps[(int)EPropType.EIPT_Grenede_Flash];
        pProps[2] = m_pAllProps[(int)EPropType.EIPT_Grenede_Poison];
        pProps[3] = m_pAllProps[(int)EPropType.EIPT_Grenede_Ice];
        pProps[4] = m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse];
        pProps[5] = m_pAllProps[(int)EPropType.EIPT_Grenede_Stum];
        pProps[6] = m_pAllProps[(int)EPropType.EIPT_Magnet];
        pProps[7] = m_pAllProps[(int)EPropType.EIPT_SupperNature];
        return pProps;    
    }

    // 所有商店里的道具。
    public PropBase[] ListAllInShop()
    {
        // Array position, not assignment order, sets the list: big case at 0, paradise at 1,
        // super-nature at 2, through small case at 16.
        PropBase[] pProps = new PropBase[17];
        pProps[0] = m_pAllProps[(int)EPropType.EIPT_BigCase];
        pProps[16] = m_pAllProps[(int)EPropType.EIPT_SmallCase];

        pProps[15] = m_pAllProps[(int)EPropType.EIPT_UpgradeCloth]; // 布丁
        pProps[14] = m_pAllProps[(int)EPropType.EIPT_UpgradePiggyBank]; // 微笑
        pProps[13] = m_pAllProps[(int)EPropType.EIPT_UpgradeHelmet]; // 头盔
        pProps[12] = m_pAllProps[(int)EPropType.EIPT_UpgradeHP]; // 星仔
        pProps[11] = m_pAllProps[(int)EPropType.EIPT_SkipMission]; // 任务刷新器。
        pProps[10] = m_pAllProps[(int)EPropType.EIPT_Magnet]; // 火莲磁场。
        pProps[9] = m_pAllProps[(int)EPropType.EIPT_Grenede_Poison]; // 毒弹。
        pProps[8] = m_pAllProps[(int)EPropType.EIPT_Grenede_Flash]; // 闪光弹 
        pProps[7] = m_pAllProps[(int)EPropType.EIPT_Grenede_Stum]; // 电磁暴弹
        pProps[6] = m_pAllProps[(int)EPropType.EIPT_Grenede_Confuse]; // 迷惑弹
        pProps[5] = m_pAllProps[(int)EPropType.EIPT_Grenede_Ice]; // 冰弹
        pProps[4] = m_pAllProps[(int)EPropType.EIPT_Grenede_Fire]; // 火弹
        pProps[3] = m_pAllProps[(int)EPropType.EIPT_LuckBox]; // 开箱器
        pProps[2] = m_pAllProps[(int)EPropType.EIPT_SupperNature]; // 无敌原子甜甜圈。

        pProps[1] = m_pAllProps[(int)EPropType.EIPT_ParidiseBird]; // 天园通行证。
        return pProps;
    }

    // 获取可购买的道具数量。
    public int GetShopNumber()
    {
        // Counts only entries that exist and whose CanBuy returns true.
        int iResult = 0;
        PropBase[] pProps = this.ListAllInShop();
        foreach (PropBase pProp in pProps)
        {
            if (pProp != null && pProp.CanBuy())
            {
            	iResult ++;
            }
        }
        return iResult;
    }

    // 获取有效的道具列表。
    public PropBase[] ListAllInShopHasNumber()
    {
        // Keeps props with a positive count or grade, in shop order.
        PropBase[] pProps = this.ListAllInShop();
        List<PropBase> pResult = new List<PropBase>();
        foreach (PropBase pProp in pProps)
        {
            if (pProp.GetNumber() > 0 || pProp.GetGrade() > 0)
            {
                pResult.Add(pProp);
            }
        }
        PropBase[] pResultArray = pResult.ToArray();
        return pResultArray;
    }

    // 存储所有的道具。
    public void Save()
    {
        // Null slots are skipped, and each prop writes its own state through WriteNativeInfo.
        foreach (PropBase prop in m_pAllProps)
        {
            if (prop != null)
            {
                prop.WriteNativeInfo();
            }
        }
    }
}
