/*
 * Holds one non-consumable purchase's type, platform, ID, obtained flag and two prices, with no
 * behaviour yet.
 */
using UnityEngine;

public class SNonconsumable {
	
  public ENonConsumableIAP m_eType;
  public ENonConsumablePlatform m_ePlatform;
  public bool m_bObtained;
  public string m_sID;
  public float m_fPrice;
  public float m_fPriceCN;

  public SNonconsumable()
  {

  }

  public void LoadData()
  {

  }

}
