/*
 * Shows an on-screen joystick while the map reports a long touch and turns the drag into one of
 * eight move directions for the master character. Awake subscribes Show, Hide and Drag to the
 * map's long-touch down, up and drag events, and OnDestroy removes them. Show places the base
 * under the finger and fades it in. Drag moves the knob and sends a direction only when it
 * changes. Hide stops the move on release. Touch positions are scaled into canvas units before
 * use.
 */
using UnityEngine;


using DG.Tweening;

public class JoystickControler : MonoBehaviour
{
    public RectTransform m_joystickLampstand;
    public RectTransform m_joystick;

    /// <summary>
    /// Distance the knob may travel from the base center: half the base's height.
    /// </summary>
    private float _joystickLanpstandR;

    /// <summary>
    /// Converts screen pixels to canvas units. With a canvas scaleFactor of 2 it is 0.5, so a touch
    /// at (400, 300) maps to (200, 150).
    /// </summary>
    private float _scale = 1.0f;
    /// <summary>
    /// Last direction sent to the master; Drag compares against it so an unchanged direction is not
    /// sent again.
    /// </summary>
    private DirectionType _currentDirType;

    private CanvasGroup _canvaGroup;
    private bool _isVisible;
    private Tweener _tweener;

    void Awake()
    {
        _joystickLanpstandR = m_joystickLampstand.rect.size.y * .5f;

        var canvas = GetComponentInParent<Canvas>();
        if (canvas != null)
        {
            _scale = 1.0f / canvas.scaleFactor;
        }

        _canvaGroup = GetComponent<CanvasGroup>();

        gameObject.SetActive(false);

        if (_canvaGroup != null)
        {
            _canvaGroup.alpha = 0.0f;
        }

        _isVisible = false;

        Kernel<WorldManager>.Instance().map.longTouchDownEvent += this.Show;
        Kernel<WorldManager>.Instance().map.longTouchUpEvent += this.Hide;
        Kernel<WorldManager>.Instance().map.longTouchDragEvent += this.Drag;
    }

    void OnDestroy()
    {
        // The handlers are removed only while both the WorldManager instance and its map still
        // exist.
        if (Kernel<WorldManager>.Instance() != null && Kernel<WorldManager>.Instance().map != null)
        {
            Kernel<WorldManager>.Instance().map.longTouchDownEvent -= this.Show;
            Kernel<WorldManager>.Instance().map.longTouchUpEvent -= this.Hide;
            Kernel<WorldManager>.Instance().map.longTouchDragEvent -= this.Drag;
        }

        if (_tweener != null)
        {
            // Kill(true) completes the fade before killing it, so alpha ends at 1.
            _tweener.Kill(true);
            _tweener = null;
        }
    }

    public void Drag(Vector2 screenPos)
    {
        if (!_isVisible)
            return;

        // Offset of the finger from the base center, in canvas units.
        var dir = screenPos * _scale - m_joystickLampstand.anchoredPosition;

        var length = dir.magnitude;
        var normal = dir.normalized;
        // Clamps the knob to the base's edge: with the finger 120 units away and a radius of 80,
        // the knob sits 80 units out in the same direction.
        if (length >= _joystickLanpstandR)
        {
            m_joystick.anchoredPosition = normal * _joystickLanpstandR;
        }
        else
        {
            m_joystick.anchoredPosition = normal * length;
        }

        // A finger exactly on the center has no direction, so the last direction is kept.
        if (normal.x == 0.0f && normal.y == 0.0f)
            return;

        DirectionType directionType = _currentDirType;

        if (normal.x == 0)
        {
            directionType = normal.y > 0 ? DirectionType.U : DirectionType.D;
        }
        else
        {
            float tan = normal.y / normal.x;
            // Atan yields -90 to 90 degrees (the constant converts radians to degrees). The sign
            // of y picks the upper or lower half, and the angle picks one of the 45-degree sectors
            // centred on the eight directions. For example, (0.707, 0.707) gives 45 degrees in the
            // upper half, which is Ru, while (-0.707, -0.707) also gives 45 degrees but in the
            // lower half, which is Ld.
            float angle = Mathf.Atan(tan) * 57.29578F;

            if (normal.y == 0)
            {
                directionType = normal.x > 0 ? DirectionType.R : DirectionType.L;
            }
            else if (normal.y > 0)
            {
                if (angle < -67.5f || angle >= 67.5f)
                {
                    directionType = DirectionType.U;
                }
                else if (angle >= 22.5f && angle < 67.5f)
                {
                    directionType = DirectionType.Ru;
                }
                else if (angle >= -67.5f && angle <= -22.5f)
                {
                    directionType = DirectionType.Lu;
                }
                else if (angle >= -22.5 && angle <= 0)
                {
                    directionType = DirectionType.L;
                }
                else if (angle >= 0 && angle < 22.5f)
                {
                    directionType = DirectionType.R;
                }
            }
            else
            {
                if (angle < -67.5f || angle >= 67.5f)
                {
                    directionType = DirectionType.D;
                }
                else if (angle >= 22.5f && angle < 67.5f)
                {
                    directionType = DirectionType.Ld;
                }
                else if (angle >= -67.5f && angle <= -22.5f)
                {
                    directionType = DirectionType.Rd;
                }
                else if (angle >= -22.5 && angle <= 0)
                {
                    directionType = DirectionType.R;
                }
                else if (angle >= 0 && angle < 22.5f)
                {
                    directionType = DirectionType.L;
                }
            }
        }
       
        // Only a change of sector restarts the master's move; dragging inside one sector sends
        // nothing.
        if (_currentDirType != directionType)
        {
            _currentDirType = directionType;
            var masterLogic = Map.master;
            if (masterLogic != null)
            {
                masterLogic.StartDirectionMove(directionType);
            }
        }
    }

    public void Show(Vector2 screenPos)
    {
        if (_isVisible)
            return;
        
        _isVisible = true;

        gameObject.SetActive(true);

        if (_canvaGroup != null)
        {
            _canvaGroup.alpha = 0.0f;
        }

        // Centers the base under the touch point; the knob is reset to the base center at the end
        // of Show.
        m_joystickLampstand.anchoredPosition = screenPos * _scale;

        if (_tweener != null)
        {
            _tweener.Kill();
        }

        // Fades alpha from 0 to 1 over 0.3 seconds. The handle is cleared on completion, so Hide
        // and OnDestroy only kill a fade that is still running.
        _tweener = DOTween.To(() => 0.0f, (float alpha) =>
        {
            if (_canvaGroup != null)
            {
                _canvaGroup.alpha = alpha;
            }
        }, 1.0f, 0.3f).OnComplete(() =>
        {
            _tweener = null;
        });

        m_joystick.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// Release handler: hides the joystick and stops the master's move; the position argument is
    /// ignored.
    /// </summary>
    public void Hide(Vector2 screenPos)
    {
        Hide();

        var masterLogic = Map.master;
        if (masterLogic != null)
        {
            masterLogic.StopActiveMove();
        }
    }

    /// <summary>
    /// Does nothing when already hidden. Otherwise it deactivates at once with no fade-out and
    /// cancels any fade still in progress.
    /// </summary>
    public void Hide()
    {
        if (!_isVisible)
            return;

        _isVisible = false;

        gameObject.SetActive(false);

        if (_tweener != null)
        {
            _tweener.Kill();
            _tweener = null;
        }

        m_joystick.transform.localPosition = Vector3.zero;
    }
}
