/*
 * Shared state and shop logic for props: count and grade are kept as Base64 text of their int
 * bytes and persisted to PlayerPrefs under keys built from the save token. Subclasses set type,
 * token and m_iMaxGrade before calling Initial, which allocates one price per grade and loads
 * saved values. Single-grade props stack a count when bought, while leveled props raise the grade
 * instead, with the current grade indexing the price table.
 */
using UnityEngine;

public class PropBase
{
    public EPropType   m_eType;
    public int[]	m_iPrices;

    public string   	m_sSaveToken = "prop";
    public string   	m_sName = "prop";
    public string   	m_sDescription = "ok";
    public Color    	m_cColor = new Color (1.0f, 1.0f, 1.0f, 1.0f);

    public bool         m_bEquipInRight;
    public bool         m_bEquipInLeft;
	
	public float		m_fColdDown;
    /// <summary>
    /// A negative slot means unequipped; IsEquiped tests for zero or above.
    /// </summary>
    public int          m_iEquiptedGird = -1;
    private string		m_sNumber = string.Empty;
    private string      m_sGrade = string.Empty;
    public int			m_iMaxGrade = 1;
    public int			m_iEquipTimes = 0;
    public int			m_iUseTimes = 0;

    public ItemBase.EItemType   m_eLaunchProp = ItemBase.EItemType.EIT_MaX;

	public float		m_fColdDownFull = 10.0f;
	public float		m_fPowerCost = 10.0f;

    public int GetNumber()
    {
        // Decodes the Base64 text and reads its first four bytes as an int, the inverse of
        // SetNumber.
        byte[]  data = StaticInfo.DecodeBase64 (m_sNumber);
        return System.BitConverter.ToInt32 (data, 0);
    }

    public void SetNumber(int iNumber)
    {
        byte[]  data = System.BitConverter.GetBytes (iNumber);
        m_sNumber = StaticInfo.GetBase64FromData (data);
    }

    public void AddNumber(int iNumber)
    {
        SetNumber (GetNumber () + iNumber);
    }

    public void SubNumber(int iNumber)
    {
        // This is a read-modify-write with no lower bound, so subtracting more than the stock
        // leaves a negative count.
        SetNumber(GetNumber() - iNumber);
    }

    public int GetGrade ()
    {
        byte[] data = StaticInfo.DecodeBase64 (m_sGrade);
        return System.BitConverter.ToInt32 (data, 0);
    }

    public void SetGrade (int iGrade)
    {
        byte[] data = System.BitConverter.GetBytes (iGrade);
        m_sGrade = StaticInfo.GetBase64FromData (data);
    }

    public void AddGrade (int iGrade)
    {
        SetGrade (GetGrade () + iGrade);
    }

    public void GetGrade (int iGrade)
    {
        // Lowers the stored grade by iGrade through the same decode and re-encode path.
        SetGrade (GetGrade () - iGrade);
    }

    public virtual void Initial()
    {
		SetGrade (0);
		SetNumber (0);
		// The array is sized by m_iMaxGrade at this point, so subclasses must set it first.
		// ReadNativeInfo then overwrites the zeroes just set with saved values.
		m_iPrices = new int[m_iMaxGrade];
		ReadNativeInfo ();
	}
	
	public virtual void ReadNativeInfo ()
	{
		// Keys follow propdata_ plus token plus field; for token grenede_fire the count key is
		// propdata_grenede_fire_number. Missing keys give 0 for count and grade, and -1 for the
		// other three.
		SetNumber (PlayerPrefs.GetInt ("propdata_" + m_sSaveToken + "_number", 0));
		SetGrade (PlayerPrefs.GetInt ("propdata_" + m_sSaveToken + "_grade", 0));
		m_iEquiptedGird = PlayerPrefs.GetInt ("propdata_" + m_sSaveToken + "_equip", -1);
		m_iEquipTimes = PlayerPrefs.GetInt ("propdata_" + m_sSaveToken + "_equiptime", -1);
		m_iUseTimes = PlayerPrefs.GetInt ("propdata_" + m_sSaveToken + "_usetime", -1);
    }
	
	public virtual void WriteNativeInfo()
	{
		PlayerPrefs.SetInt ("propdata_" + m_sSaveToken + "_number", GetNumber ());
		PlayerPrefs.SetInt ("propdata_" + m_sSaveToken + "_grade", GetGrade ());
		PlayerPrefs.SetInt ("propdata_" + m_sSaveToken + "_equip", m_iEquiptedGird);
		PlayerPrefs.SetInt ("propdata_" + m_sSaveToken + "_equiptime", m_iEquipTimes);
		PlayerPrefs.SetInt ("propdata_" + m_sSaveToken + "_usetime", m_iUseTimes);
		PlayerPrefs.Save();
	}
    public virtual void Equip( int iEquipGrid )
    {
        m_iEquiptedGird = iEquipGrid;
    }
	
	public virtual EPropUseResult Use()
	{
		return EPropUseResult.EPUR_Invalid;
	}
	
    public virtual bool Buy( int iCost, EPriceUnit eUnit )
    {
        if( !CanRealyBuy(iCost,eUnit) )
            return false;

        if( eUnit == EPriceUnit.EPU_Coin)
        {
			// Single-grade props add one to the stack, while leveled props gain a grade and have
			// their count set to 1.
			if( 1 == m_iMaxGrade )
			{
				ODataManager.SubCoin (iCost);
				AddNumber (1);
			}
			else
			{
				ODataManager.SubCoin (iCost);
				AddGrade (1);
				SetNumber (1);
			}
        }
        else if( eUnit == EPriceUnit.EPU_Star )
        {
            if( GetPriceUnit () != EPriceUnit.EPU_Star )
                ODataManager.SetCoin (0);

			if(1 == m_iMaxGrade )
			{
				ODataManager.SubStar (iCost);
				AddNumber (1);
			}
			else
			{
				ODataManager.SubStar (iCost);
				AddGrade (1);
                SetNumber(1);
			}
		}
        return true;
    }

    public bool CanRealyBuy( int iCost, EPriceUnit eUnit )
    {
		// Checks funds against the caller's cost and unit. A leveled prop already at m_iMaxGrade
		// can't be bought at any price.
		if( 1 == m_iMaxGrade )
		{
			if( eUnit == EPriceUnit.EPU_Coin)
				return ODataManager.GetCoin () >= iCost;
			else
				return ODataManager.GetStar () >= iCost; 
		}
		else
		{
			if( GetGrade () < m_iMaxGrade )
			{
				if( eUnit == EPriceUnit.EPU_Coin)
					return ODataManager.GetCoin () >= iCost;
				else
					return ODataManager.GetStar () >= iCost; 
			}
		}
        return false;
    }

    public virtual bool CanBuy()
    {
		// Unlike CanRealyBuy, this uses the prop's own price table and GetPriceUnit; a leveled
		// prop at grade 3 is checked against m_iPrices[3].
		if( 1 == m_iMaxGrade )
		{
			if( GetPriceUnit () == EPriceUnit.EPU_Coin )
				return ODataManager.GetCoin () >= m_iPrices[0];
			else
				return ODataManager.GetStar () >= m_iPrices[0]; 
		}
		else
		{
			if( GetGrade () < m_iMaxGrade )
			{
				if( GetPriceUnit () == EPriceUnit.EPU_Coin )
					return ODataManager.GetCoin () >= m_iPrices[GetGrade ()];
				else
					return ODataManager.GetStar () >= m_iPrices[GetGrade ()]; 
			}
        }
		return false;
    }
    
	public virtual bool CanGet()
	{
        if (m_iMaxGrade == 1)
            return true;
		return GetGrade () < m_iMaxGrade;
	}
    
	public virtual bool BuyOrUpgrade()
    {
        if (m_iMaxGrade == 1)
            return true;
        // True for single-grade props and for leveled ones still at grade 0, which separates a
        // first purchase from an upgrade.
        return 0 == GetGrade ();
    }

	public virtual int GetPriceNow()
	{
		if( 1 == m_iMaxGrade)
		{
			return m_iPrices[0];
		}
		else
		{
			if( GetGrade () < m_iMaxGrade )
				return m_iPrices[GetGrade ()];
		}
		// Reached only by a leveled prop at or above its maximum grade.
		return 0;
	}

    public virtual EPriceUnit GetPriceUnit()
    {
        return EPriceUnit.EPU_Coin;
    }

    public virtual void RestartGame()
    {
        m_fColdDown = 0;
    }

    public virtual bool HasProp()
    {
        return GetNumber() > 0;
    }

    public virtual bool IsEquiped ()
    {
        return m_iEquiptedGird >= 0;
    }

    public virtual string GetNumberString ()
    {
        
        // A grade of 3 shows as Lv3; grade 0 falls back to the count.
        if (GetGrade () > 0)
            return "Lv" + GetGrade ().ToString ();
        return GetNumber ().ToString ();
    }
};
