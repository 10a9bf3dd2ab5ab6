/*
 * Rotates a ring of selectable formation transforms between fixed anchor points with DOTween and
 * tells the owning window which slot was chosen. Awake records each Choose entry's starting slot
 * in mDicMove. ChooseClick reads the clicked entry's slot and sets a direction and a step count.
 * MoveUp or MoveDown then shifts every entry one slot per step, starting each next step from the
 * first tween's OnComplete until MoveCount reaches zero. Init separately sets lock overlays and
 * radios from the master's formation unlock list.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BattleArraies : MonoBehaviour {

	public List<Transform> Point;
	public List<Transform> Choose;
	public List<Radio> mListNum;
	public List<GameObject> mUnActive;
	/// <summary>
	/// Maps each Choose transform to the index of the Point it currently sits on; every step
	/// rewrites it, so it is the only record of the ring's layout.
	/// </summary>
	Dictionary<Transform,int> mDicMove = new Dictionary<Transform,int>();
	public WindowBattleArray mScript;

	
	/// <summary>
	/// Total duration of one click's rotation; SetMoveCount splits it evenly over the steps.
	/// </summary>
	readonly float ConstTime = 1f;
	
	void Awake(){
		for(int i=0; i<Choose.Count; i++)
		{
			mDicMove.Add(Choose[i], i);
		}
	}
	
	public void Init()
	{
		for(int i=0; i<Map.master.GetFormation.UnLockList.Count; i++)
		{
			// Matched by index, so mUnActive and mListNum need at least as many entries as
			// UnLockList; the radio is 1 when the slot has no formation in use and 0 otherwise.
			mUnActive[i].SetActive(Map.master.GetFormation.UnLockList[i].IsLock);
			mListNum[i].SetRadio(Map.master.GetFormation.UnLockList[i].UseFormation==null?1:0);
		}
	}

	
	public void ChooseClick(int Id)
	{
		// Clicking the current choice does nothing, not even SetChooseSlot.
		if(ChooseId == Id) return;
		Transform mTra = Choose[Id];
		mDicMove.ContainsKey(mTra);
		// Switches on the clicked entry's slot, not its list index: slot 1 or 2 rotates up by that
		// many steps, slot 7 or 6 rotates down by 1 or 2, and any other slot leaves the ring still
		// before the window is told.
		switch (mDicMove[mTra]) {
		case 6:
			SetMoveCount = 2;
			MoveDown();
			break;
		case 7:
		{
			SetMoveCount = 1;
			MoveDown();
		}
			break;
		case 1:
		{
			SetMoveCount = 1;
			MoveUp();
		}
			break;
		case 2:
			SetMoveCount = 2;
			MoveUp();
			break;
		default:
			break;
		}
		// Runs at once, while the tweens are still playing.
		mScript.SetChooseSlot(Id);
	}
	int ChooseId;
	int MoveCount;
	float MoveTime;
	/// <summary>
	/// Also fixes each step's duration, for example 2 steps give MoveTime = 1 / 2 = 0.5 seconds.
	/// </summary>
	int SetMoveCount
	{
		set{
			MoveCount = value;
			MoveTime = ConstTime/MoveCount;
		}
	}
	/// <summary>
	/// One upward step: each entry's slot drops by one, wrapping from 0 to Choose.Count - 1, and it
	/// tweens to that Point; ChooseId advances with wrap-around. From slot 2 with two steps an
	/// entry goes to 1, then 0.
	/// </summary>
	void MoveUp(){

		if(MoveCount==0){return;}

		for(int i=0; i<Point.Count; i++)
		{
			int ChoosePoint = mDicMove[Choose[i]]-1;
			if (ChoosePoint < 0) {
				ChoosePoint = Choose.Count -1;
			}
			mDicMove[Choose[i]] = ChoosePoint;
			// Copied per iteration because a for-loop variable is shared, so each lambda keeps its
			// own entry.
			int index = i;

			if(i==0)
			{
				// Only the first entry's tween chains the next step, so steps run one after
				// another until MoveCount is 0.
				DOTween.To(()=> Choose[index].localPosition, x=> Choose[index].localPosition = x, Point[ChoosePoint].localPosition, MoveTime).OnComplete(MoveUp);
			}
			else{
				DOTween.To(()=> Choose[index].localPosition, x=> Choose[index].localPosition = x, Point[ChoosePoint].localPosition, MoveTime);
			}
		}


		ChooseId++;
		if(ChooseId == Choose.Count)
		{
			ChooseId = 0;
		}
		MoveCount--;
	}


	/// <summary>
	/// Mirror of MoveUp: slots rise by one, wrapping from Choose.Count - 1 to 0, the first tween
	/// chains MoveDown, and ChooseId steps back with wrap-around.
	/// </summary>
	void MoveDown(){

		if(MoveCount==0){return;}

		for(int i=0; i<Point.Count; i++)
		{
			int ChoosePoint = mDicMove[Choose[i]]+1;
			if (ChoosePoint == Choose.Count) {
				ChoosePoint = 0;
			}
			mDicMove[Choose[i]] = ChoosePoint;
			int index = i;
			
			if(i==0)
			{
				DOTween.To(()=> Choose[index].localPosition, x=> Choose[index].localPosition = x, Point[ChoosePoint].localPosition, MoveTime).OnComplete(MoveDown);
			}
			else{
				DOTween.To(()=> Choose[index].localPosition, x=> Choose[index].localPosition = x, Point[ChoosePoint].localPosition, MoveTime);
			}
		}

		ChooseId--;
		if(ChooseId < 0)
		{
			ChooseId = Choose.Count - 1;
		}

		MoveCount--;
	}
	
	/// <summary>
	/// Only positions are restored; mDicMove and ChooseId keep their values.
	/// </summary>
	public void Reset(){
		for(int i=0; i<Choose.Count; i++)
		{
			Choose[i].transform.localPosition = Point[i].transform.localPosition;
		}
	}
}
