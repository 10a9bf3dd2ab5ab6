/*
 * Serves as a singleton hub between a joystick and gameplay. Listeners subscribe to
 * direction-change, hold-drag, start, stop and click events, and each Dispatch method invokes
 * whatever is subscribed, or does nothing if no one is. Direction, hold, start and stop use
 * multicast delegates. The click handler and the touch-down checker each hold a single callback
 * that a new registration replaces. CheckTouchDownPosValid asks the registered checker, or falls
 * back to accepting touches on the left half of the screen.
 */
using System;
using UnityEngine;

public class InputManager : Kernel<InputManager>
{
	private Action<DirectionType> _joystickDirectionChangeListener;
	private Action _joystickStopListener;
	private Action _joystickStartListener;

	private Action<DirectionType> _joystickHoldListener;
	private Action<Vector2> _joystickValidClickListener;

	/// <summary>
	/// 检查触碰位置是否可移动
	/// </summary>
	public delegate bool CheckTouchDownValid( Vector2 touchDownPos );

	private CheckTouchDownValid _touchDownChecker;

	void Awake()
	{
		AssignInstance();

		// Lets touch input also drive Unity's mouse input API.
		Input.simulateMouseWithTouches = true;
	}
	#region 摇杆监听
	/// <summary>
	/// 注册摇杆方向监听
	/// </summary>
	public void RegisterJoystickDirectionChangeListener( Action<DirectionType> listener )
	{
		_joystickDirectionChangeListener += listener;
	}

	/// <summary>
	/// 取消摇杆方向监听事件
	/// </summary>
	public void UnregisterJoystickDirectionChangeListener( Action<DirectionType> listener )
	{
		_joystickDirectionChangeListener -= listener;
	}
    #region 监听DragHold计数，第一次由DirectionChanger触发
    public void RegisterJoystickHoldDragListener(Action<DirectionType> listener)
    {
        _joystickHoldListener += listener;
    }

    public void UnregisterJoystickHoldDragListener(Action<DirectionType> listener)
    {
        _joystickHoldListener -= listener;
    }
    #endregion

	public void RegisterJoystickStopListener( Action listener )
	{
		_joystickStopListener += listener;
	}
    public void UnregisterJoystickStopListener(Action listener)
    {
        _joystickStopListener -= listener;
    }

	public void RegisterJoystickStartDragListener( Action listener )
	{
		_joystickStartListener += listener;
	}
    public void UnregisterStartDragListener(Action listener)
    {
        _joystickStartListener -= listener;
    }
	#region 派发消息
	public void DispatchJoystickDirectionChangeMsg( DirectionType dirTp )
	{
		if ( _joystickDirectionChangeListener != null )
		{
			_joystickDirectionChangeListener( dirTp );
		}
	}

	public void DispatchJoystickClickMsg( Vector2 clickPos )
	{
		if ( _joystickValidClickListener != null )
		{
			_joystickValidClickListener( clickPos );
		}
	}

	/// <summary>
	/// 派发摇杆拖动消息 里面包含了方向信息
	/// </summary>
	public void DispatchJoystickHoldDragMsg( DirectionType dirTp )
	{
		if ( _joystickHoldListener != null )
		{
			_joystickHoldListener( dirTp );
		}
	}

	public void DispatchJoystickStopMsg()
	{
		if ( _joystickStopListener != null )
		{
			_joystickStopListener();
		}
	}

	public void DisatchJoystickStartMsg()
	{
		if ( _joystickStartListener != null )
		{
			_joystickStartListener();
		}
	} 
	#endregion
	#endregion
	public void RegisterCheckTouchDownChecker( CheckTouchDownValid checker )
	{
		// Replaces any earlier checker, so only one can be active at a time.
		_touchDownChecker = checker;
	}

	public void UnregisterCheckTouchDownChecker( CheckTouchDownValid checker )
	{
		// Clears only when the given checker is the current one, so an older owner cannot remove a
		// newer registration.
		if ( _touchDownChecker == checker )
		{
			_touchDownChecker = null;
		}
	}

	public void RegisterClickValidHandler( Action<Vector2> action )
	{
		// Assignment, not +=, so the latest handler replaces the previous one.
		_joystickValidClickListener = action;
	}

	public void UnregisterClickValidHandler( Action<Vector2> action )
	{
		if ( _joystickValidClickListener == action )
		{
			_joystickValidClickListener = null;
		}
	}

	public bool CheckTouchDownPosValid( Vector2 touchPos )
	{
		if ( _touchDownChecker != null )
		{
			return _touchDownChecker( touchPos );
		}

		// Default rule when no checker is set: on a 1080-pixel-wide screen, x below 540 is valid
		// and 540 or more is not.
		return touchPos.x < Screen.width * 0.5f;
	}
}
