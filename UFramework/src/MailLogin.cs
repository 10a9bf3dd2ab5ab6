/*
 * Holds the client's mail list and the counts reported for it, and defines how a mail and its
 * rewards are read from a byte buffer. SetCount records the new and total counts, IsNeedLoad
 * compares the total with the held list, and GetSortMailList orders mails for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class MailLogin {
	public Action NewMailChange;//当有新邮件的时候
	public ushort NewCount{ get; private set;}
	public ushort AllCount{ get; private set; }
	public bool IsRemoved{ get; private set; }
	private List<Mail> mMailList=new List<Mail>();
	public void Add(Mail mMail){
		mMailList.Add(mMail);
	}
	public void Remove(){
		if(mMailList.Count>0)
			mMailList.RemoveAt (0);
	}
	public void Remove(Mail mMail){
		mMailList.Remove (mMail);
	}

	public List<Mail> GetMailList {
		get { return mMailList; }
	}
	public Mail GetMail(int Id){
		return mMailList.Find (s=>s.Id==Id);
	}
	public void SetCount(ushort newcount,ushort allcount,bool IsRemove){
		// NewMailChange fires only when the new-mail count actually changes, not on every
		// SetCount.
		if (NewCount != newcount) {
			NewCount=newcount;
			if(NewMailChange!=null)
				NewMailChange();
		}
		AllCount = allcount;
		IsRemoved = IsRemove;
	}
	/// <summary>
	/// 获取当前是否需要更新数据
	/// </summary>
    public bool IsNeedLoad()
    {
        return AllCount != mMailList.Count || IsRemoved;
    }
    /// <summary>
    /// 显示排序
    /// </summary>
    /// <returns></returns>
    public List<Mail> GetSortMailList()
    {

        var sortedById = from s in mMailList orderby s.Id descending select s;
        // LINQ orderby is a stable sort, so sorting by state after Id keeps Id descending within
        // each state; ids 3, 5, 4 with equal state come out 5, 4, 3.
        var sortedByState = from s in sortedById orderby s.state select s;
        return sortedByState.ToList();
    }
}
public class Mail {
	//标题 内容 是否已读 是否已领取 附件
	public int Id;
	public eMailStates state;
	public string Title;
	public string Content;
	public List<ReWard> WardList=new List<ReWard>();
	/// <summary>
	/// Reads an int id, a byte state, the title, the content and a byte reward count, then that
	/// many rewards, advancing offset past each field.
	/// </summary>
	public Mail (byte[] bytes,ref int offset){
		Id = ReadData.ReadInt (bytes, ref offset);
		state = (eMailStates)ReadData.ReadByte (bytes, ref offset);
		Title = ReadData.ReadString (bytes, ref offset);
		Content = ReadData.ReadString (bytes, ref offset);
		int wardCount = ReadData.ReadByte (bytes, ref offset);
		for (int i = 0; i < wardCount; i++) {
			WardList.Add(new ReWard(bytes, ref offset));
		}
	}
}
public class ReWard {
	public eRewardType mType{ get; private set; }
	public int mCount{ get; private set; }
	public int mTpId{ get; private set; }
    public ReWard(byte type,int count,int tpid){
		mType = (eRewardType)type;
		mTpId = tpid;
		mCount = count;
	}
	public ReWard (byte[] bytes, ref int offset){
		mType = (eRewardType)ReadData.ReadByte (bytes, ref offset);
		// The buffer holds type, then TpId, then count, which differs from the parameter order of
		// the other constructor.
		mTpId = ReadData.ReadInt (bytes, ref offset);
		mCount = ReadData.ReadInt (bytes, ref offset);
	}
}
