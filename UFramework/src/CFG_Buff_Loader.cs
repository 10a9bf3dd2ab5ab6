/*
 * Keeps buff config rows in a dictionary keyed by ID, filled when the base loader calls OnLoaded
 * and read by GetValue.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class CFG_Buff_Loader : ConfigLoaderT<CFG_Buff_ARRAY>
{
	public static readonly string resName = "CFG_Buff";

	private Dictionary<int, CFG_Buff> m_valueDic = new Dictionary<int, CFG_Buff> ();

	protected override void OnLoaded(CFG_Buff_ARRAY table)
	{
		for(int i=0;i<table.Items.Count;i++)
		{
			if( m_valueDic.ContainsKey(table.Items[i].ID) )
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}",tableName,table.Items[i].ID));
			}
			else
			{
				CFG_Buff item = table.Items[i];
				m_valueDic.Add( table.Items[i].ID, item);
			}
		}
	}
	public CFG_Buff GetValue( int id )
	{
		// A missing ID is logged and yields null, so callers must check the result before using
		// it.
		if( m_valueDic.ContainsKey( id ) )
		{
			return m_valueDic[id];
		}
		Debug.LogError(string.Format("Failed to find value by id[{0}] in CFG_Buff.xls",id));
		return null;
	}
}
