/*
 * Maps campsite config rows by their level rather than an ID, filled in OnLoaded and queried by
 * GetValue with a level number.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class CFG_Campsite_Loader : ConfigLoaderT<CFG_Campsite_ARRAY>
{
	public static readonly string resName = "CFG_Campsite";

	private Dictionary<int, CFG_Campsite> m_valueDic = new Dictionary<int, CFG_Campsite> ();

	protected override void OnLoaded(CFG_Campsite_ARRAY table)
	{
		for(int i=0;i<table.Items.Count;i++)
		{
			// The dictionary is not cleared here, so loading the table again logs every level as a
			// duplicate and keeps the earlier rows.
			if( m_valueDic.ContainsKey(table.Items[i].Lv) )
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}",tableName,table.Items[i].Lv));
			}
			else
			{
				CFG_Campsite item = table.Items[i];
				m_valueDic.Add( table.Items[i].Lv, item);
			}
		}
	}
	public CFG_Campsite GetValue( int lv )
	{
		if( m_valueDic.ContainsKey( lv ) )
		{
			return m_valueDic[lv];
		}
		Debug.LogError(string.Format("Failed to find value by id[{0}] in Campsite.xls",lv));
		return null;
	}
}
