/*
 * Displays the master's five currency amounts; UpdateSelf copies their current values into the
 * text fields and has to be called again whenever they change.
 */
using UnityEngine;
using UnityEngine.UI;
public class CurrencyTitle : MonoBehaviour {
	public Text Wood;
	public Text Ore;
	public Text Copper;// 铜钱

	public Text SpiritOfJade;//元宝
    public Text Acer;//枫叶

    private Master mMaster
    {
        get { return Map.master; }
    }
    public void UpdateSelf(){
		Wood.text=mMaster.GetCurrency.m_Wood.ToString();
		Ore.text=mMaster.GetCurrency.m_Ore.ToString();
		SpiritOfJade.text=mMaster.GetCurrency.m_SpiritOfJade.ToString();
        Acer.text = mMaster.GetCurrency.m_Acer.ToString();
        Copper.text = mMaster.GetCurrency.m_Copper.ToString();
	}
}
