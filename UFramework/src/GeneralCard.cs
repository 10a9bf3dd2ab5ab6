/*
 * Shows one general slot in the UI. SetGeneral switches between the empty and info roots, reloads
 * the role model only when the war resource name changes, and fills in the name and the HP bar.
 * SetLockState swaps the locked and unlocked roots and clears the general whenever the lock state
 * actually changes. The take-off button passes the current general, which may be null, to
 * TakeOffDelegate.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UFramework;

public class GeneralCard : MonoBehaviour
{
	public GameObject m_lockRoot;               // 上锁的节点
	public GameObject m_nonLockRoot;            // 未上锁的节点
	public GameObject m_emptyRoot;              // 没有武将的节点
	public GameObject m_generalInfoRoot;        // 显示武将信息的根节点
	public Transform m_modelRoot;				// 武将模型的根节点
	public UiExtComponent.BaseButton m_takeOffBtn;// 下阵按钮
	public Action<GeneralLogic> TakeOffDelegate;

	public Text m_nameText;                     // 武将名称
	public Image m_hpProgressImg;               // 武将生命进度条

	/// <summary>
	/// 是否处于Lock状态
	/// </summary>
	public bool IsLocked { get; private set; }

	/// <summary>
	/// 当前关联的武将逻辑
	/// </summary>
	public GeneralLogic CurGeneral { get; private set; }


	/// <summary>
	/// 当前武将实例Id
	/// </summary>
	public ulong GeneralInsId
	{
		// Returns 0 when no general is set.
		get { return CurGeneral != null ? CurGeneral.instanceId : 0; }
	}

	public CreatRoleModel mRoleModel;
	/// <summary>
	/// Resource name last passed to mRoleModel.Init. SetGeneral compares against it, so a new
	/// general that uses the same resource keeps the current model.
	/// </summary>
	private string _curModelResName;

	/// <summary>
	/// 设置当前武将
	/// </summary>
	public void SetGeneral( GeneralLogic general )
	{
		if ( m_emptyRoot != null )
		{
			m_emptyRoot.SetActive( general == null );
		}

		if ( m_generalInfoRoot != null )
		{
			m_generalInfoRoot.SetActive( general != null );
		}

		// A null general clears CurGeneral and returns before any config, name or HP work.
		if ( general == null )
		{
			CurGeneral = general;
			DeleateModel();
			return;
		}

		CurGeneral = general;

		CFG_General conf = general.GetConf();
		// The resource name depends on the general's grade, so a grade change alone can change the
		// model.
		string strModleUIName = conf.GetResNameInWar( general.Attr.Grade );

		if ( string.Equals( strModleUIName, _curModelResName ) == false )
		{
			// 相同资源的武将不用更新
			DeleateModel();

			_curModelResName = strModleUIName;

			if ( mRoleModel != null )
			{
				// GetComponentInParent returns null when no Canvas is above, so the card must sit
				// under a Canvas for this call to work.
				Canvas c = GetComponentInParent<Canvas>();
				mRoleModel.Init( c.transform.localScale, strModleUIName );
			}
		}

		if ( m_nameText != null )
		{
			m_nameText.text = general.GetGeneralName();
		}

		if ( m_hpProgressImg != null )
		{
			// Fill is current HP over HpMaxPlus: 300 / 1200 gives 0.25. A max of 0 gives 0 instead
			// of dividing by zero.
			m_hpProgressImg.fillAmount = general.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus == 0 ? 
				0 : ( float )general.Attr.CurrentHp / ( float )general.Attr.mOfficerAttrs.mBasicsAttr.HpMaxPlus;

		}
	}

	private void DeleateModel()
	{
		if ( mRoleModel != null )
		{
			Canvas c = GetComponentInParent<Canvas>();
		}
	}

	/// <summary>
	/// 设置上锁状态的显示显示
	/// </summary>
	public void SetLockState( bool isLock )
	{
		// A repeated call with the same state is ignored, so the general is cleared only on a real
		// transition.
		if ( isLock == IsLocked )
		{
			return;
		}

		IsLocked = isLock;

		SetGeneral( null );

		if ( m_lockRoot != null )
		{
			m_lockRoot.SetActive( isLock );
		}

		if ( m_nonLockRoot != null )
		{
			m_nonLockRoot.SetActive( !isLock );
		}
	}

	public void OnClickTakeOffBtn()
	{
		if ( TakeOffDelegate != null )
		{
			TakeOffDelegate.Invoke( CurGeneral );
		}
	}
}
