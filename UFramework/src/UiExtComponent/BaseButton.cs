/*
 * Makes a UI element act as a button with five looks: normal, highlighted, pressed, disabled and
 * selected. Unity's event system calls the pointer handlers, which move the button between states
 * through SetState. SetState stores the new state, calls DoTransition to apply image colours or
 * sprites, text colour and animation clips, then fires OnStateChanged. A click on a selectable
 * button asks its BaseButtonGroup to clear the group's other selected children before this one
 * becomes Selected. While Selected or Disabled, the button ignores pointer input. The
 * _isPointerDown flag is shared across the handlers and decides between the pressed and
 * highlighted looks on enter and exit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using UnityEngine.Serialization;
using UnityEngine.EventSystems;

namespace UiExtComponent
{
    /// <summary>
    /// Pointer events arrive through the five EventSystems interfaces, so the object must be hit by
    /// a UI raycast to receive them.
    /// </summary>
    public class BaseButton : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// When false, clicks and SetSelectedState never move the button to Selected, IsSelected
        /// always returns false, and a click returns the button to Normal.
        /// </summary>
        [SerializeField]
        public bool m_selectStateEnable;

        /// <summary>
        /// Key that BaseButtonGroup matches to find, select or enable this button among its
        /// children. Keys are not checked for uniqueness, so several children can share one.
        /// </summary>
        [SerializeField]
        public int m_insKey;

        [SerializeField]
        private Image m_image;
        [SerializeField]
        protected Text m_text;
        [SerializeField]
        private Animation m_anim;

        /// <summary>
        /// Optional group that is told about each enabled left or right click of a selectable
        /// button, so it clears the other selected children first.
        /// </summary>
        [FormerlySerializedAs("buttongroup")]
        [SerializeField]
        protected BaseButtonGroup _group;

        /// <summary>
        /// Chooses how m_image reacts to state: ColorTint sets its colour, SpriteSwap sets its
        /// override sprite, and any other value leaves it alone. Text colour and animation are
        /// switched on separately by textTransitionActive and animTransitionActive.
        /// </summary>
        [FormerlySerializedAs("transition")]
        [SerializeField]
        private ButtonTransitionType m_transition;

        /// <summary>
        /// Serialized, so the state chosen in the Inspector is applied by OnEnable when the object
        /// starts.
        /// </summary>
        [SerializeField]
        private ButtonStateType _state;

        [FormerlySerializedAs("spriteState")]
        [SerializeField]
        private SpriteState m_SpriteState;

        /// <summary>
        /// Both colour blocks start from defaultColorBlock, so a new component tints white when
        /// normal and light grey when pressed.
        /// </summary>
        [FormerlySerializedAs("imgColors")]
        [SerializeField]
        private ColorBlock m_imgColors = ColorBlock.defaultColorBlock;

        [FormerlySerializedAs("txtColors")]
        [SerializeField]
        private ColorBlock m_txtColors = ColorBlock.defaultColorBlock;

        [FormerlySerializedAs("animState")]
        [SerializeField]
        private AnimState m_AnimState;

        [FormerlySerializedAs("textTransition")]
        [SerializeField]
        public bool textTransitionActive;

        [FormerlySerializedAs("animTransition")]
        [SerializeField]
        public bool animTransitionActive;

        /// <summary>
        /// Each trigger invokes its UnityEvent with this button as the argument.
        /// </summary>
        [SerializeField]
        public OnClickEventTrigger m_onClickLeft = new OnClickEventTrigger();
        [SerializeField]
        public OnClickEventTrigger m_onClickRight = new OnClickEventTrigger();
        [SerializeField]
        public OnClickEventTrigger m_onDoubleClick = new OnClickEventTrigger();
        
        /// <summary>
        /// Unless this is set, right-button down, up and click change nothing except the clicked
        /// animation.
        /// </summary>
        [SerializeField]
        public bool IsOpenMouseRight = false;

        [Serializable]
        public class OnClickEventTrigger
        {
            [Serializable]
            public class OnClickEvent : UnityEvent<UnityEngine.Object> { }

            [SerializeField]
            public OnClickEvent m_OnClickEvent = new OnClickEvent();
        }

        //状态发生改变时的回调
        public System.Action<ButtonStateType, ButtonStateType> OnStateChanged = null;

        /// <summary>
        /// Set by an enabled left or right press and cleared by release, click or OnDisable. It is
        /// read only by OnPointerEnter and OnPointerExit.
        /// </summary>
        protected bool _isPointerDown = false; // Tracks whether the pointer is down

        protected BaseButton()
        { }

        public ButtonTransitionType transition
        {
            get { return m_transition; }
            set { m_transition = value; }
        }

        /// <summary>
        /// Assigning goes through SetState, so transitions and OnStateChanged run. The getter reads
        /// the field directly.
        /// </summary>
        public ButtonStateType state
        {
            get { return _state; }
            set { SetState(value); }

        }

        public Image image
        {
            get { return m_image; }
            set { m_image = value; }
        }
        public Text text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        /// <summary>
        /// The struct setters store only changed values and never call DoTransition, so new
        /// colours, sprites or clips show at the next state change or OnEnable.
        /// </summary>
        public SpriteState spriteState
        {
            get { return m_SpriteState; }
            set { MySetPropertyUtility.SetStruct(ref m_SpriteState, value); }
        }
        public ColorBlock imgColors
        {
            get { return m_imgColors; }
            set { MySetPropertyUtility.SetStruct(ref m_imgColors, value); }
        }
        public ColorBlock txtColors
        {
            get { return m_txtColors; }
            set { MySetPropertyUtility.SetStruct(ref m_txtColors, value); }
        }
        public AnimState animState
        {
            get { return m_AnimState; }
            set { MySetPropertyUtility.SetStruct(ref m_AnimState, value); }
        }

        public BaseButtonGroup group
        {
            get { return _group; }
            set { _group = value; }
        }


        /// <summary>
        /// Returns the button already on the object, or adds one with default settings, so repeated
        /// calls never add a second component.
        /// </summary>
        static public UiExtComponent.BaseButton Get(GameObject item)
        {
            var btn = item.GetComponent<UiExtComponent.BaseButton>();
            if (btn == null)
            {
                btn = item.AddComponent<UiExtComponent.BaseButton>();
            }

            return btn;
        }

        /// <summary>
        /// Applies the stored state without playing animations. A re-enabled button therefore jumps
        /// straight to each clip's last frame instead of animating.
        /// </summary>
        private void OnEnable()
        {
            DoTransition(this._state, false);
        }


        /// <summary>
        /// Changes the image transition mode and re-applies the current state with animation.
        /// Passing the current mode does nothing.
        /// </summary>
        private void SetTransition(ButtonTransitionType type)
        {
            if (m_transition == type)
            {
                return;
            }

            m_transition = type;
            DoTransition(_state, true);
        }

        /// <summary>
        /// Returns early on an unchanged state, so OnStateChanged sees only real changes, receiving
        /// the old state first and the new one second. Subclasses can override this to add checks.
        /// </summary>
        protected virtual void SetState(ButtonStateType type)
        {
            if (_state == type)
            {
                return;
            }

            ButtonStateType lastStateType = _state;
            _state = type;
            DoTransition(type);

            if (OnStateChanged != null)
            {
                OnStateChanged(lastStateType, _state);
            }
        }

        /// <summary>
        /// 获取是否选中状态
        /// </summary>
        /// <returns></returns>
        public bool IsSelected()
        {
            // With selection turned off, a button whose state is Selected, for example through the
            // state property, still reports false.
            if (m_selectStateEnable)
            {
                return _state == ButtonStateType.Selected ? true : false;
            }
            return false;
        }

        /// <summary>
        /// 设置按钮选择状态
        /// </summary>
        /// <param name="active"></param>
        public void SetSelectedState(bool active)
        {
            // Does nothing on buttons without selection, so a group can call it on any child.
            // Deselecting always goes to Normal, even from Disabled.
            if (!m_selectStateEnable)
            {
                return;
            }

            if (active)
            {
                SetState(ButtonStateType.Selected);
            }
            else
            {
                SetState(ButtonStateType.Normal);
            }
        }

        /// <summary>
        /// 状态切换
        /// </summary>
        /// <param name="type"></param>
        private void DoTransition(ButtonStateType type, bool IsPlayTransition = true)
        {
            // Without an image, only this block is skipped; text colour and animation below still
            // run.
            if (m_image != null)
            {
                if (m_transition == ButtonTransitionType.ColorTint)
                {
                    switch (type)
                    {
                        case ButtonStateType.Normal:
                            {
                                image.color = m_imgColors.normalColor;
                                break;
                            }
                        case ButtonStateType.HighLighted:
                            {
                                image.color = m_imgColors.highlightedColor;
                                break;
                            }
                        case ButtonStateType.Pressed:
                            {
                                image.color = m_imgColors.pressedColor;
                                break;
                            }
                        case ButtonStateType.Disabled:
                            {
                                image.color = m_imgColors.disabledColor;
                                break;
                            }
                        case ButtonStateType.Selected:
                            {
                                image.color = m_imgColors.selectedColor;
                                break;
                            }
                    }
                }
                else if (m_transition == ButtonTransitionType.SpriteSwap)
                {

                    switch (type)
                    {
                        case ButtonStateType.Normal:
                            {
                                // overrideSprite takes precedence over the image's own sprite. A
                                // null entry here clears the override, so the base sprite shows
                                // again.
                                image.overrideSprite = m_SpriteState.normalSprite;
                                break;
                            }
                        case ButtonStateType.HighLighted:
                            {
                                image.overrideSprite = m_SpriteState.highlightedSprite;
                                break;
                            }
                        case ButtonStateType.Pressed:
                            {
                                image.overrideSprite = m_SpriteState.pressedSprite;
                                break;
                            }
                        case ButtonStateType.Disabled:
                            {
                                image.overrideSprite = m_SpriteState.disabledSprite;
                                break;
                            }
                        case ButtonStateType.Selected:
                            {
                                image.overrideSprite = m_SpriteState.selectedSprite;
                                break;
                            }
                    }
                }
            }


            // Text colour and animation follow the state independently of m_transition. Each runs
            // only when its flag is on and its target and clip are set.
            switch (type)
            {
                case ButtonStateType.Normal:
                    {
                        if (textTransitionActive && m_text)
                        {
                            m_text.color = m_txtColors.normalColor;
                        }

                        if (animTransitionActive && m_anim != null && m_AnimState.normalAnim != null)
                        {
                            if (IsPlayTransition)
                            {
                                // Play looks the clip up by name, so the clip must also be among
                                // the Animation component's clips.
                                m_anim.Play(m_AnimState.normalAnim.name);
                            }
                            else
                            {
                                // Samples the clip at time clip.length, placing the object in the
                                // clip's final pose at once without playing it; used when the call
                                // comes from OnEnable.
                                var clip = m_anim.GetClip(m_AnimState.normalAnim.name);
                                clip.SampleAnimation(m_anim.gameObject, clip.length);
                            }
                        }
                        break;
                    }
                case ButtonStateType.HighLighted:
                    {
                        if (textTransitionActive && m_text)
                        {
                            m_text.color = m_txtColors.highlightedColor;
                        }

                        if (animTransitionActive && m_anim != null && m_AnimState.highlightedAnim != null)
                        {
                            if (IsPlayTransition)
                            {
                                m_anim.Play(m_AnimState.highlightedAnim.name);
                            }
                            else
                            {
                                var clip = m_anim.GetClip(m_AnimState.highlightedAnim.name);
                                clip.SampleAnimation(m_anim.gameObject, clip.length);
                            }
                        }
                        break;
                    }
                case ButtonStateType.Pressed:
                    {
                        if (textTransitionActive && m_text)
                        {
                            m_text.color = m_txtColors.pressedColor;
                        }

                        if (animTransitionActive && m_anim != null && m_AnimState.pressedAnim != null)
                        {
                            if (IsPlayTransition)
                            {
                                m_anim.Play(m_AnimState.pressedAnim.name);
                            }
                            else
                            {
                                var clip = m_anim.GetClip(m_AnimState.pressedAnim.name);
                                clip.SampleAnimation(m_anim.gameObject, clip.length);
                            }
                        }
                        break;
                    }
                case ButtonStateType.Disabled:
                    {
                        if (textTransitionActive && m_text)
                        {
                            m_text.color = m_txtColors.disabledColor;
                        }

                        if (animTransitionActive && m_anim != null && m_AnimState.disabledAnim != null)
                        {
                            if (IsPlayTransition)
                            {
                                m_anim.Play(m_AnimState.disabledAnim.name);
                            }
                            else
                            {
                                var clip = m_anim.GetClip(m_AnimState.disabledAnim.name);
                                clip.SampleAnimation(m_anim.gameObject, clip.length);
                            }
                        }
                        break;
                    }
                case ButtonStateType.Selected:
                    {
                        if (textTransitionActive && m_text)
                        {
                            m_text.color = m_txtColors.selectedColor;
                        }

                        if (animTransitionActive && m_anim != null && m_AnimState.selectedAnim != null)
                        {
                            if (IsPlayTransition)
                            {
                                m_anim.Play(m_AnimState.selectedAnim.name);
                            }
                            else
                            {
                                var clip = m_anim.GetClip(m_AnimState.selectedAnim.name);
                                clip.SampleAnimation(m_anim.gameObject, clip.length);
                            }
                        }
                        break;
                    }
            }
        }

        #region 接口实现区域

        /// <summary>
        /// Unity sends pointer up before click, so OnPointerUp has already set Normal when this
        /// runs; the click then moves a selectable button to Selected. IsEventEnable is false while
        /// Selected or Disabled, so such buttons ignore clicks apart from the clicked animation.
        /// </summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            // A left double click (clickCount 2) fires only the double-click event and skips the
            // left-click path. Its first click arrived earlier with clickCount 1 and ran the
            // left-click path. If that first click made the button Selected, the double click is
            // blocked.
            if (IsEventEnable() && eventData.clickCount == 2 && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = false;
                m_onDoubleClick.m_OnClickEvent.Invoke(this);
                return;
            }

            // Runs for any mouse button and in every state, before the enable check.
            if (animTransitionActive && m_anim != null && m_AnimState.clickedAnim != null)
            {
                m_anim.Play(m_AnimState.clickedAnim.name);
            }

            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = false;
                // The group clears the other selected children and also selects this button
                // through SetSelectedState. The SetState call after it therefore finds the state
                // unchanged and does nothing.
                if (m_selectStateEnable)
                {
                    if (_group != null)
                    {
                        _group.SetTargetOn(this);
                    }

                    SetState(ButtonStateType.Selected);
                }
                else
                {
                    SetState(ButtonStateType.Normal);
                }

                // A sound plays only when the object has an AudioSource with a clip and
                // Kernel<AudioManager>.Instance() is not null. The clip and this object are handed
                // to that instance's PlaySound.
                AudioSource audio = gameObject.GetComponent<AudioSource>();
                if (audio != null)
                {
                    AudioClip clip = audio.clip;
                    if (clip != null)
                    {
                        if (Kernel<AudioManager>.Instance() != null)
                        {
                            Kernel<AudioManager>.Instance().PlaySound(gameObject, clip);
                        }
                    }
                }

                // Listeners run after the state change and the sound, so they see the button
                // already Selected or Normal.
                m_onClickLeft.m_OnClickEvent.Invoke(this);
            }

            // Right clicks go through the same selection steps but play no sound and fire
            // m_onClickRight.
            if (IsOpenMouseRight)
            {
                if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Right)
                {
                    _isPointerDown = false;
                    if (m_selectStateEnable)
                    {
                        if (_group != null)
                        {
                            _group.SetTargetOn(this);
                        }

                        SetState(ButtonStateType.Selected);
                    }
                    else
                    {
                        SetState(ButtonStateType.Normal);
                    }

                    m_onClickRight.m_OnClickEvent.Invoke(this);
                }
            }

        }

        /// <summary>
        /// Release returns to Normal, not HighLighted, even while the pointer is still over the
        /// button. The click that follows may then select it.
        /// </summary>
        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = false;
                SetState(ButtonStateType.Normal);
            }

            if (IsOpenMouseRight)
            {
                if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Right)
                {
                    _isPointerDown = false;
                    SetState(ButtonStateType.Normal);
                }
            }

        }

        /// <summary>
        /// Disabled and Selected buttons never enter Pressed here, because IsEventEnable blocks
        /// them.
        /// </summary>
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Left)
            {
                _isPointerDown = true;
                SetState(ButtonStateType.Pressed);
            }

            if (IsOpenMouseRight)
            {
                if (IsEventEnable() && eventData.button == PointerEventData.InputButton.Right)
                {
                    _isPointerDown = true;
                    SetState(ButtonStateType.Pressed);
                }
            }
        }

        /// <summary>
        /// While Pressed, entering and leaving change nothing, so a button pressed and dragged off
        /// keeps its pressed look until release.
        /// </summary>
        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            if (IsEventEnable() && state != ButtonStateType.Pressed)
            {
                if (_isPointerDown)
                {
                    SetState(ButtonStateType.Pressed);
                }
                else
                {
                    SetState(ButtonStateType.HighLighted);
                }
            }
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            if (IsEventEnable() && state != ButtonStateType.Pressed)
            {
                // With the flag set but the state not Pressed, leaving shows HighLighted rather
                // than Normal.
                if (_isPointerDown)
                {
                    SetState(ButtonStateType.HighLighted);
                }
                else
                {
                    SetState(ButtonStateType.Normal);
                }
            }
        }

        /// <summary>
        /// Clears the press flag so the next enter does not treat the pointer as still held. The
        /// stored state itself is kept and is re-applied by OnEnable.
        /// </summary>
        private void OnDisable()
        {
            _isPointerDown = false;
        }

        public void OnDestroy()
        {

        }

        /// <summary>
        /// Selected and Disabled block every pointer handler except the clicked animation.
        /// Subclasses can override this to add conditions.
        /// </summary>
        protected virtual bool IsEventEnable()
        {
            if (state != ButtonStateType.Selected && state != ButtonStateType.Disabled)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region 相关结构体声明

        /// <summary>
        /// Sprites used by SpriteSwap, one per state. FormerlySerializedAs lets data saved under
        /// the names without the m_ prefix still load.
        /// </summary>
        [System.Serializable]
        public struct SpriteState
        {
            [FormerlySerializedAs("normalSprite")]
            [SerializeField]
            private Sprite m_NormalSprite;

            [FormerlySerializedAs("highlightedSprite")]
            [SerializeField]
            private Sprite m_HighlightedSprite;

            [FormerlySerializedAs("pressedSprite")]
            [SerializeField]
            private Sprite m_PressedSprite;

            [FormerlySerializedAs("disabledSprite")]
            [SerializeField]
            private Sprite m_DisabledSprite;

            [FormerlySerializedAs("selectedSprite")]
            [SerializeField]
            private Sprite m_SelectedSprite;

            public Sprite normalSprite { get { return m_NormalSprite; } set { m_NormalSprite = value; } }
            public Sprite highlightedSprite { get { return m_HighlightedSprite; } set { m_HighlightedSprite = value; } }
            public Sprite pressedSprite { get { return m_PressedSprite; } set { m_PressedSprite = value; } }
            public Sprite disabledSprite { get { return m_DisabledSprite; } set { m_DisabledSprite = value; } }
            public Sprite selectedSprite { get { return m_SelectedSprite; } set { m_SelectedSprite = value; } }
        }

        /// <summary>
        /// clickedAnim belongs to no state; only OnPointerClick plays it.
        /// </summary>
        [System.Serializable]
        public struct AnimState
        {
            [FormerlySerializedAs("normalAnim")]
            [SerializeField]
            private AnimationClip m_NormalAnim;

            [FormerlySerializedAs("highlightedAnim")]
            [SerializeField]
            private AnimationClip m_HighlightedAnim;

            [FormerlySerializedAs("pressedAnim")]
            [SerializeField]
            private AnimationClip m_PressedAnim;

            [FormerlySerializedAs("clickedAnim")]
            [SerializeField]
            private AnimationClip m_ClickedAnim;

            [FormerlySerializedAs("disabledAnim")]
            [SerializeField]
            private AnimationClip m_DisabledAnim;

            [FormerlySerializedAs("selectedAnim")]
            [SerializeField]
            private AnimationClip m_SelectedAnim;

            public AnimationClip normalAnim { get { return m_NormalAnim; } set { m_NormalAnim = value; } }
            public AnimationClip highlightedAnim { get { return m_HighlightedAnim; } set { m_HighlightedAnim = value; } }
            public AnimationClip pressedAnim { get { return m_PressedAnim; } set { m_PressedAnim = value; } }
            public AnimationClip clickedAnim { get { return m_ClickedAnim; } set { m_ClickedAnim = value; } }
            public AnimationClip disabledAnim { get { return m_DisabledAnim; } set { m_DisabledAnim = value; } }
            public AnimationClip selectedAnim { get { return m_SelectedAnim; } set { m_SelectedAnim = value; } }
        }

        [Serializable]
        public struct ColorBlock
        {
            [FormerlySerializedAs("normalColor")]
            [SerializeField]
            private Color m_NormalColor;

            [FormerlySerializedAs("highlightedColor")]
            [SerializeField]
            private Color m_HighlightedColor;

            [FormerlySerializedAs("pressedColor")]
            [SerializeField]
            private Color m_PressedColor;

            [FormerlySerializedAs("disabledColor")]
            [SerializeField]
            private Color m_DisabledColor;

            [FormerlySerializedAs("selectedColor")]
            [SerializeField]
            private Color m_SelectedColor;

            public Color normalColor { get { return m_NormalColor; } set { m_NormalColor = value; } }
            public Color highlightedColor { get { return m_HighlightedColor; } set { m_HighlightedColor = value; } }
            public Color pressedColor { get { return m_PressedColor; } set { m_PressedColor = value; } }
            public Color disabledColor { get { return m_DisabledColor; } set { m_DisabledColor = value; } }
            public Color selectedColor { get { return m_SelectedColor; } set { m_SelectedColor = value; } }
            
            /// <summary>
            /// Built fresh on each read, so changing the returned copy never affects other buttons.
            /// Disabled and selected both use grey at alpha 128 of 255, which is about half
            /// opacity.
            /// </summary>
            public static ColorBlock defaultColorBlock
            {
                get
                {
                    ColorBlock color = new ColorBlock();
                    color.m_NormalColor = new Color32(255, 255, 255, 255);
                    color.m_HighlightedColor = new Color32(245, 245, 245, 255);
                    color.m_PressedColor = new Color32(200, 200, 200, 255);
                    color.m_DisabledColor = new Color32(200, 200, 200, 128);
                    color.m_SelectedColor = new Color32(200, 200, 200, 128);
                    return color;
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Change-only assignments: each returns true only when the stored value was replaced.
    /// </summary>
    internal static class MySetPropertyUtility
    {
        public static bool SetColor(ref Color currentValue, Color newValue)
        {
            // Compares each channel as an exact float, so a colour that differs only by rounding
            // counts as changed.
            if (currentValue.r == newValue.r && currentValue.g == newValue.g && currentValue.b == newValue.b && currentValue.a == newValue.a)
                return false;

            currentValue = newValue;
            return true;
        }
        public static bool SetStruct<T>(ref T currentValue, T newValue) where T : struct
        {
            // On structs that do not override Equals, this compares fields, so a ColorBlock,
            // SpriteState or AnimState with identical contents counts as unchanged.
            if (currentValue.Equals(newValue))
                return false;

            currentValue = newValue;
            return true;
        }
        public static bool SetClass<T>(ref T currentValue, T newValue) where T : class
        {
            // Two nulls count as equal, while a null replacing a non-null value counts as a
            // change.
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
                return false;

            currentValue = newValue;
            return true;
        }
    }
}
