using UnityEngine;

public class Access {
	/// <summary>
	/// 访问类型
	/// </summary>
	eAccessType m_AccessType;
	/// <summary>
	/// 比较值
	/// </summary>
	int m_DataMin;
	/// <summary>
	/// 比较值
	/// </summary>
	int m_DataMax;
	
	/// <summary>
	/// 访问
	/// </summary>
	/// <param name="str">
	/// A <see cref="System.String"/>
	/// </param>
	public Access(string str){
		string[] strs = str.Split(',');
		if(strs.Length!=3){
			MyDebug.LogError("传入的字符串不正确");
			return;
		}
		m_AccessType = (eAccessType)int.Parse(strs[0]);
		m_DataMin = int.Parse(strs[1]);
		m_DataMax = int.Parse(strs[2]);
	}
	
	/// <summary>
	/// 访问
	/// </summary>
	/// <param name="type">
	/// A <see cref="eAccessType"/>
	/// </param>
	/// <param name="min">
	/// A <see cref="System.Int32"/>
	/// </param>
	/// <param name="max">
	/// A <see cref="System.Int32"/>
	/// </param>
	public Access(eAccessType type,int min,int max){
		m_AccessType = type;
		m_DataMin = min;
		m_DataMax = max;
	}
	
	/// <summary>
	/// 主角
	/// </summary>
	public Master mMaster{
		get{
			return Map.master;
		}
	}
	
	public bool IsQualified(){
		switch(m_AccessType){
			case eAccessType.None:
				return true;
			case eAccessType.Level:
				return Level();

		}
		return true;
	}

	bool Level(){
		if(mMaster.m_MasterLevel<m_DataMin || mMaster.m_MasterLevel>m_DataMax)
			return false;
		else
			return true;
	}

}
