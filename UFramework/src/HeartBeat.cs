/*
 * Decides when to send a heartbeat carrying the stored message id, using Unity's Time.time in
 * seconds.
 */
using UnityEngine;
public class HeartBeat
{
	private float m_GetMsgTime;
	private float m_IntervalTime;
	private float m_SendHeartTime;
	private short m_MsgId;
	public HeartBeat(short Msgid,float IntervalTime)
	{
		m_MsgId = Msgid;
		m_IntervalTime = IntervalTime;
		m_GetMsgTime = 0;
		m_SendHeartTime = 0;
		
	}
	/// <summary>
	/// Fires only when more than the interval has passed since both m_GetMsgTime and the last send,
	/// then records the send. With interval 5, a send at 6 and Time.time 12, it returns true and
	/// stores 12; at 15 it returns false.
	/// </summary>
	public bool IsSendUpdate()//如果Update 的心跳包已经过去了，则发
	{
		if(Time.time - m_GetMsgTime >m_IntervalTime && Time.time - m_SendHeartTime > m_IntervalTime)//如果时间差超过间隔时间的话
		{
			m_SendHeartTime = Time.time;
			return true;
		}
		else
		{
			return false;
		}
	}
	public void ResetTime()
	{
	}
	public short GetMsgId()
	{
		return m_MsgId;
	}
}
