/*
 * Manages UI windows by name. OpenWindow queues a WindowOpenOperation that either reactivates a
 * cached window or loads its asset. UIManager.Update advances every queued operation each frame
 * and drops it once IsDone is true. On creation the manager parents the window under UIRoot and
 * caches it in _allWindows. After a successful Init it focuses the window, records its name in
 * _openedWindowIds and notifies WindowOpenedListener. Closing clears an in-flight operation's
 * callbacks, which makes that operation destroy or exit the window instead of finishing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 窗口打开操作
/// </summary>
public class WindowOpenOperation : CustomYieldInstruction
{
	/// <summary>
	/// Null until the window exists. It is set from the cache in the constructor, or by
	/// instantiating the loaded asset in Update.
	/// </summary>
	private WindowBase window;
	private AssetBundleLoadAssetOperation _loadAssetOpe;

	public Action<WindowBase> AfterInitedAction;
	public Action<WindowBase> AfterCreatedAction;

	public string LoadAssetFailedMsg { get; private set; } //加载失败信息

	/// <summary>
	/// A cached window is activated at once and needs no load. A missing window starts an async
	/// load, and a null load operation is recorded as a failure.
	/// </summary>
	public WindowOpenOperation( string name, params object[] args )
	{
		WindowName = name;
		window = Kernel<UIManager>.Instance ().GetWindow (name);
		LoadAssetFailedMsg = null;
		Args = args;

		// null说明window还没有实例化
		if (window == null)
		{
			_loadAssetOpe = Kernel<AssetBundleManager>.Instance().LoadAssetAsync(name, typeof(UnityEngine.Object));
			if(_loadAssetOpe == null)
			{
				LoadAssetFailedMsg = string.Format ("加载窗口[{0}]资源失败", name);
			}

		}
		else//已经实例化的情况
		{
			window.gameObject.SetActive(true);
			_loadAssetOpe = null;
		}
	}

	// 协程使用
	override public bool keepWaiting
	{
		get
		{
			return !IsDone ();
		}
	}

	public bool IsDone()
	{
		// Done when loading failed, when the window reports Opened, or when there is neither a
		// window nor a pending load. The last case occurs after a cancelled load destroyed the new
		// object (Unity's == null is true for destroyed objects) or after a cancelled window was
		// exited and dropped.
		return !string.IsNullOrEmpty (LoadAssetFailedMsg) || (window != null && window.CurState == WindowState.Opened) || (window == null && _loadAssetOpe == null);
	}

	public string WindowName { get;private set; }
	public object[] Args { get; set; }

	/// <summary>
	/// 非常坑爹，没有统一的YieldInstruction。
	/// 所以aop这些，都不能使用协程~
	/// </summary>
	public void Update()
	{
		// Once a failure is recorded, no further work happens, and IsDone already reports true.
		if ( !string.IsNullOrEmpty ( LoadAssetFailedMsg ) )
		{
			return;
		}

		if ( window == null )
		{
			if ( _loadAssetOpe != null )
			{
				if(_loadAssetOpe.IsDone())
				{
					UnityEngine.Object unityObject = _loadAssetOpe.GetAsset<UnityEngine.Object> ();
					if (unityObject != null)
					{
						GameObject windowGo = UnityEngine.Object.Instantiate (unityObject) as GameObject;
						window = windowGo.GetComponent<WindowBase> ();
						// AfterCreatedAction also acts as the cancel flag. CloseWindow sets it to
						// null, so a load that finishes after a close is destroyed instead of
						// kept.
						if (AfterCreatedAction != null)
						{
							window.gameObject.SetActive (true);
							AfterCreatedAction (window);
							window.AfterCreated ();
						}
						else
						{
							window.gameObject.SetActive( false );
							UnityEngine.Object.DestroyImmediate( window.gameObject );
						}
					}
					else
					{
						LoadAssetFailedMsg = string.Format("加载窗口[{0}]资源失败", WindowName);
					}
					// Cleared in every branch, so a finished load is handled only once.
					_loadAssetOpe = null;
				}
			}
		}
		else if ( window.CurState == WindowState.Closed )
		{
			if ( AfterCreatedAction != null )
			{
				// Init receives the latest Args, which OpenWindow may have replaced while this
				// operation was waiting.
				if ( window.Init ( Args ) )
				{
					window.Enter ( true );
					if ( AfterInitedAction != null )
					{
						AfterInitedAction ( window );
					}
				}
				else
				{
					LoadAssetFailedMsg = string.Format("窗口[{0}]初始化失败", WindowName);
					window.Exit ();
				}
			}
			else
			{
				// Cancelled before init: the window is exited and forgotten, which makes IsDone
				// true.
				window.Exit ();
				window = null;
			}
		}
	}
}


/// <summary>
/// UI界面管理类
/// </summary>
public class UIManager : Kernel<UIManager>
{
	public static readonly string ANIM_NAME_ENTER = "Enter";
	public static readonly string ANIM_NAME_EXIT = "Exit";

	/// <summary>
	/// 所有打开过的窗口，包含没有显示的
	/// </summary>
	private Dictionary<string, WindowBase> _allWindows;

	/// <summary>
	/// 当前打开的窗口
	/// </summary>
	private List<string> _openedWindowIds;

	/// <summary>
	/// 当前获取焦点的窗口
	/// </summary>
	private WindowBase _lastFocusWindow;

	/// <summary>
	/// 默认根节点
	/// </summary>
	public Transform UIRoot;

	/// <summary>
	/// Operations still in progress. There is at most one per window name, because OpenWindow
	/// reuses a matching entry.
	/// </summary>
	public List<WindowOpenOperation> _openingWindowOperations = new List<WindowOpenOperation>();

	public Action<WindowBase> WindowOpenedListener;
	public Action<string> WindowClosedListener;

	/// <summary>
	/// Indexed by the int value of MaterialEnums. Slot 0 holds the UI/Default material and slot 1
	/// the gray-scale one, in the order Init adds them.
	/// </summary>
	private List<Material> _materials = new List<Material>();


	void Awake()
	{
		AssignInstance();

		Init();
	}

	/// <summary>
	/// 根据枚举获取对应的材质
	/// </summary>
	public Material GetMaterial( MaterialEnums matEnum )
	{
		int i = ( int )matEnum;
		// Any value at or beyond the list count logs an error and returns null.
		if( i < _materials.Count )
		{
			return _materials[i];
		}

		Debug.LogError( string.Format( "没有找到对应的材质: [{0}]", matEnum.ToString() ) );
		return null;
	}

	public Material GetGrayMaterial()
	{
		return GetMaterial( MaterialEnums.Gray );
	}

	public void Init()
	{
		// A repeat call empties the window caches but still creates a fresh UIRoot and appends two
		// more materials to _materials.
		if ( _allWindows == null )
		{
			_allWindows = new Dictionary<string, WindowBase> ();
		}
		else
		{
			_allWindows.Clear ();
		}

		if ( _openedWindowIds == null )
		{
			_openedWindowIds =new List<string> ();
		}
		else
		{
			_openedWindowIds.Clear ();
		}

		GameObject uiRootGo = new GameObject ("UIRoot");
		// DontDestroyOnLoad keeps the root, and every window parented under it, alive across scene
		// loads.
		UnityEngine.Object.DontDestroyOnLoad( uiRootGo );
		uiRootGo.transform.position = new Vector3 ( 0, 0, 1000 );
		UIRoot = uiRootGo.transform;

		_materials.Add( new Material( Shader.Find( "UI/Default" ) ) );

		Material grayScaleMat = new Material( Shader.Find( "SRPG/UI/Default" ) );
		// The same shader used with _GrayScale set to 1 produces the gray material.
		grayScaleMat.SetFloat( "_GrayScale", 1f );
		_materials.Add( grayScaleMat );
	}

	public WindowBase GetWindow( string name )
	{
		return _allWindows.ContainsKey( name ) ? _allWindows[name]: null;
	}

	public bool IsWindowOpened( string name )
	{
		return _openedWindowIds.Contains( name );
	}

	public T GetWindow< T >(string name) where T : WindowBase
	{
		WindowBase window = GetWindow (name);
		if (window != null)
		{
			// A cached window of another type throws InvalidCastException here rather than
			// returning null.
			return (T)window;
		}
		else
		{
			return default(T);
		}
	}

	/// <summary>
	/// 注册窗口
	/// </summary>
	private void RegisterNewWindow(WindowBase window)
	{
		// Keyed by the window's m_name. If the name is already present, the first window is kept.
		if ( !_allWindows.ContainsKey( window.m_name ) )
		{
			_allWindows.Add( window.m_name, window );
		}
	}

	/// <summary>
	/// 注册默认窗口，不需要走资源加载流程
	/// </summary>
	public void RegisterDefaultWindow( WindowBase window )
	{
		// The opened list uses the GameObject name while the cache uses m_name, so the two must
		// match for the close methods to find this window.
		if ( !_openedWindowIds.Contains( window.name ) )
		{
			_openedWindowIds.Add( window.name );
		}

		RegisterNewWindow ( window );
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public WindowOpenOperation OpenWindow( string name, params object[] args )//params 参数
    {
		MyDebug.Log("OpenWindow + "+ name);
        // An already open window returns null, so callers must handle a null operation.
        if ( _openedWindowIds.Contains ( name ) )
        {
            return null;
        }

		// A pending open for the same name is reused and its Args are replaced, so the last
		// caller's arguments reach Init.
		for ( int i = 0; i < _openingWindowOperations.Count; ++i )
		{
			if ( _openingWindowOperations[i].WindowName.Equals ( name ) )
			{
				WindowOpenOperation openOperation = _openingWindowOperations[i];
				openOperation.Args = args;
				return openOperation;
			}
		}

		WindowOpenOperation openWindowOperation = new WindowOpenOperation ( name, args );

		openWindowOperation.AfterCreatedAction = ( WindowBase window ) =>
		{
			if ( window == null )
			{
				return;
			}

			window.transform.SetParent ( UIRoot, false );
			RegisterNewWindow ( window );
		};

		openWindowOperation.AfterInitedAction = ( WindowBase window ) =>
		{
			if ( window == null )
			{
				return;
			}

			FocusWindow ( window );
			// The name is recorded only after Init succeeds, so IsWindowOpened stays false while
			// the window is loading.
			_openedWindowIds.Add ( name );

			if ( WindowOpenedListener != null )
			{
				WindowOpenedListener( window );
			}
		};

		_openingWindowOperations.Add ( openWindowOperation );

		return openWindowOperation;
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public void CloseWindow( string name, bool destroyed = false )
	{
		// 打开中的
		for ( int i = 0; i < _openingWindowOperations.Count; ++i )
		{
			// Clearing both callbacks cancels a pending open. The operation then exits or destroys
			// the window on its own in a later Update.
			WindowOpenOperation operation = _openingWindowOperations[i];
			if ( operation.WindowName.Equals ( name ) )
			{
				operation.AfterCreatedAction = null;
				operation.AfterInitedAction = null;
			}
		}

		if ( !_openedWindowIds.Contains( name ) )
		{
			return;
		}

		WindowBase window = GetWindow ( name );

		_openedWindowIds.Remove ( name );

		if ( window !=null )
		{
			// Exit closes the window, but it stays cached for a quick reopen unless destroyed is
			// true.
			window.Exit ();
			if ( destroyed )
			{
				GameObject.Destroy ( window.gameObject );
				_allWindows.Remove ( name );
			}
		}
		else if ( destroyed )
		{
			if ( _allWindows.ContainsKey ( name ) )
			{
				_allWindows.Remove ( name );
			}
		}

		if ( WindowClosedListener != null )
		{
			WindowClosedListener( name );
		}
	}

	public void DestroyWindow( string name )
	{
		if ( _openedWindowIds.Contains ( name ) )
		{
			_openedWindowIds.Remove ( name );
		}

		if(_allWindows.ContainsKey (name))
		{
			WindowBase window = _allWindows [name];
			GameObject.Destroy (window.gameObject);
			_allWindows.Remove (name);
		}
	}

	/// <summary>
	/// 关闭打开过的所有窗口
	/// </summary>
	public void CloseAllWindow()
	{
		// Walks backward because CloseWindow removes entries from the same list.
		for(int i = _openedWindowIds.Count -1; i >=0; --i)
		{
			CloseWindow( _openedWindowIds[i] );
		}
	}

	/// <summary>
	/// 关闭除了传入name外的所有窗口
	/// </summary>
	public void CloseAllWithoutExcludeNames( List<string> names, bool destroyed = false )
	{
		// The loop stops above index 0, so the earliest opened window stays open whether or not
		// its name is listed.
		for ( int i = _openedWindowIds.Count - 1; i > 0; i-- )
		{
			string name = _openedWindowIds[i];
			if ( !names.Contains ( name ) )
			{
				CloseWindow ( name, destroyed );
			}
		}

		// 打开中的
		for ( int j = 0; j < _openingWindowOperations.Count; ++j )
		{
			WindowOpenOperation operation = _openingWindowOperations[j];
			if ( !names.Contains ( operation.WindowName ) )
			{
				operation.AfterCreatedAction = null;
				operation.AfterInitedAction = null;
			}
		}
	}
	
	/// <summary>
	/// 关闭除了传入name外的所有窗口
	/// </summary>
	public void ClearAllWithoutExcludeNames( List<string> names )
	{

        // Names are collected and removed after the loop, because removing from a Dictionary
        // during enumeration throws. Entries with a null window stay in the cache.
        Dictionary<string, WindowBase>.Enumerator iter = _allWindows.GetEnumerator();

        List<string> closeWindowNames = new List<string>();
        while (iter.MoveNext()) 
        {
            string name = iter.Current.Key;
            if (!names.Contains(name))
			{
                if (_openedWindowIds.Contains(name))
                {
                    _openedWindowIds.Remove(name);
                }

                WindowBase window = iter.Current.Value;
                if (window != null)
                {
                    window.Exit();
                    GameObject.Destroy(window.gameObject);
                    closeWindowNames.Add(name);
                }

                
			}
        }

		for ( int j = 0; j < closeWindowNames.Count; ++j )
		{
            _allWindows.Remove(closeWindowNames[j]);
		}
	}

	public void ReductionWindow()
	{
		List<string> excludeNames = new List<string> ();
		// Only WindowMainUI is excluded, and the index-0 rule of CloseAllWithoutExcludeNames still
		// applies.
		excludeNames.Add (  "WindowMainUI" );
		CloseAllWithoutExcludeNames ( excludeNames,false );
	}

	/// <summary>
	/// 关闭名称不在数组内的所有窗口
	/// </summary>
	public void CloseAllGeneralWindow( string[] excludeNames )
	{
		for ( int i = _openedWindowIds.Count - 1; i > 0; i-- )
		{
			string windowName = _openedWindowIds[i];
			WindowBase window = _allWindows [windowName];

			// Only Common windows are candidates for closing; windows of other types stay open.
			if ( window.m_windowTp == WindowType.Common )
			{
				bool isNameExist = true;
				for ( int j = 0; j < excludeNames.Length; ++j )
				{
					if ( windowName == excludeNames[j] )
					{
						isNameExist = false;
						break;
					}
				}

				if ( isNameExist )
				{
					CloseWindow ( windowName );
				}
			}
		}
	}


	/// <summary>
	/// 关闭界面
	/// </summary>
	public void CloseWindows( List<string> names )
	{

		for ( int i = names.Count-1; i >= 0; i-- )
		{
			CloseWindow( names[i] );
		}
	}

	/// <summary>
	/// 将窗口获取焦点
	/// </summary>
	public void FocusWindow(WindowBase window)
	{
		if ( window == null )
		{
			Debug.LogError( "传入的窗口不能为空" );
			return;
		}
		else if ( window.m_windowTp != WindowType.Common )
		{
			return;
		}

		if ( _lastFocusWindow != null )
		{
			_lastFocusWindow.UpdateSortingOrder();
		}

		// The previous focus is reset through the no-argument overload before the new window gets
		// 599. Windows that are not Common never take focus.
		window.UpdateSortingOrder( 599 );
		_lastFocusWindow = window;
	}

    void Update()
    {
        int count = 0;
        // The index advances only when the entry stays, because RemoveAt shifts the next item into
        // the same slot.
        while ( count < _openingWindowOperations.Count )
        {
            WindowOpenOperation openingWindow = _openingWindowOperations[count]; //当前打开过程的窗口
            openingWindow.Update();

            if ( openingWindow.IsDone() )
            {
                _openingWindowOperations.RemoveAt( count );
                continue;
            }
            else
            {
                ++count;
            }
        }
    }

    #region Scene
    /// <summary>
    /// 场景进入接口
    /// </summary>
    /// <param name="type">场景类型</param>
    /// <param name="windownames">进入场景时需要打开的窗口比如说,小地图,玩家uid</param>
    public void EnterScene(eSceneType type, List<string> windownames = null)
    {
        // The loading window is closed first, then each requested window is queued to open.
        CloseWindow("WindowLoading");
        if(windownames != null)
        {
            for(int i = 0;i<windownames.Count;i++)
            {
                OpenWindow(windownames[i]);
            }
        }
        switch (type)
        {
            case eSceneType.eSceneType_Map:
                EnterMap();
                break;
            case eSceneType.eSceneType_War:
                break;
            case eSceneType.eSceneType_Login:
                break;
        }
    }

    /// <summary>
    /// 进入地图场景
    /// </summary>
    private void EnterMap()
    {
        WindowNameHead window = GetWindow<WindowNameHead>("WindowNameHead");
        if (window != null)
        {
            window.SetActive(true);
        }
    }

	public void HideScene(eSceneType type)
	{
        switch (type)
        {
            case eSceneType.eSceneType_Map:
                HideMap();
                break;
            case eSceneType.eSceneType_War:
                HideWar();
                break;
            case eSceneType.eSceneType_Login:
                HideLogin();
                break;
        }

        // After the scene-specific step, every open window except WindowLoading is closed, subject
        // to the index-0 rule of CloseAllWithoutExcludeNames.
        var excludeNames = new List<string>();
        excludeNames.Add("WindowLoading");
        CloseAllWithoutExcludeNames(excludeNames);
	}

    /// <summary>
    /// 隐藏地图场景
    /// </summary>
    private void HideMap()
    {
        WindowNameHead window = GetWindow<WindowNameHead>("WindowNameHead");
        if (window != null)
        {
            window.SetActive(false);
        }
    }

    /// <summary>
    /// 隐藏战斗场景
    /// </summary>
    private void HideWar()
    {
        WindowNameHead window = GetWindow<WindowNameHead>("WindowNameHead");
        if (window != null)
        {
            window.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏登录场景
    /// </summary>
    private void HideLogin()
    {

    }
    #endregion
}
