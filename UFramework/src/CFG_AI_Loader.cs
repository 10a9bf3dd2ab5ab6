/*
 * Indexes AI config rows by ID once the base loader hands over the table, and serves lookups from
 * that index.
 */
using System.Collections.Generic;
using UnityEngine;
using UFramework;

public class CFG_AI_Loader : ConfigLoaderT<CFG_AI_ARRAY>
{
	public static readonly string resName = "CFG_AI";

	private Dictionary<int, CFG_AI> m_valueDic = new Dictionary<int, CFG_AI> ();

	protected override void OnLoaded(CFG_AI_ARRAY table)
	{
		for(int i=0;i<table.Items.Count;i++)
		{
			// A repeated ID is logged and skipped, so the first row wins: rows with IDs 5, 7, 5
			// store two entries.
			if( m_valueDic.ContainsKey(table.Items[i].ID) )
			{
				Debug.LogErrorFormat(string.Format("配置表[{0}]中配置了重复的数据！{1}",tableName,table.Items[i].ID));
			}
			else
			{
				CFG_AI item = table.Items[i];
				m_valueDic.Add( table.Items[i].ID, item);
			}
		}
	}
	public CFG_AI GetValue( int id )
	{
		// A missing ID is logged and yields null.
		if( m_valueDic.ContainsKey( id ) )
		{
			return m_valueDic[id];
		}
		Debug.LogError(string.Format("Failed to find value by id[{0}] in Map.xls",id));
		return null;
	}
}
