/*
 * Drives the main orthographic camera: it follows a target Entity, handles two-finger pinch zoom
 * within a size range, and keeps the view inside the current TileMap. Awake finds the Camera,
 * starts it at the minimum size and creates a child mini-map camera. Each frame LateUpdate applies
 * zoom, then follow, then bounds, and does nothing while WorldManager is absent or its fight is
 * playing. _curOrthogSize holds the desired size; pinch and InitOrthogSize change it, and
 * LateUpdate copies it to the camera.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CameraController : MonoBehaviour 
{	
    public ulong entityInstanceID = 0;
    
	// The target we are following
	private Entity m_target = null;

	private Camera _camera;

	private const float ORTHO_ZOOM_SPEED = 0.1f;

	public float DampTime = 0.15f;

	private Vector3 velocity = Vector3.zero;

	public Entity Target
	{
	    get
	    {
	        return m_target;
	    }
	    set
        {
	        m_target = value;
	        // Setting a target moves the camera at once so the target sits at the viewport centre,
	        // and LateUpdate then follows it smoothly. Until Awake has found the Camera, the value
	        // is only stored.
	        if (m_target != null && _camera != null)
	        {
                entityInstanceID = m_target.instanceId;

                // Calculate the initial offset
                var targetPosition = m_target.GetPosition();
	            Vector3 targetPos = new Vector3(targetPosition.x, targetPosition.y, 0);

	            //把targetPos(世界坐标系)转换到视窗坐标系中
	            Vector3 pos = _camera.WorldToViewportPoint(targetPos);
                // The offset runs from the world point at the viewport centre, taken at the
                // target's depth, to the target. Adding it to the camera position puts the target
                // in the centre.
                Vector3 offset = targetPos - _camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, pos.z));
	            Vector3 newPos = this.transform.position + offset;
	            this.transform.position = newPos;
	        }
        }
	}
	
    /// <summary>
    /// Limits are given as view heights and turned into orthographic sizes. They change only the
    /// clamp range, which is applied at the next pinch.
    /// </summary>
    public int MaxViewHeight
    {
        set 
        {
            _maxOrthogSize = GetOrthorgSizeRangeByHeight(value);
        }
    }
    
	public int MinViewHeight
	{
	    set 
        {
	        _minOrthogSize = GetOrthorgSizeRangeByHeight(value);
        }
	}

    public TileMap CurrentMap { get; set; }
	// 摄像机视野大小
	private float _maxOrthogSize = 3.2f;

	private float _minOrthogSize = 2.24f;

    private float _curOrthogSize = 3.6f;


    /// <summary>
    /// The size is half the view height scaled by 0.64. A height of 10 gives 0.64 * 10 * 0.5 = 3.2,
    /// the default maximum; the default minimum 2.24 matches a height of 7.
    /// </summary>
    public static float GetOrthorgSizeRangeByHeight(int height)
    {
        // 竖屏
        return 0.64f * height * 0.5f;
    }

	public float GetHeightByCurrentOrthorgSize()
	{
		return _curOrthogSize / (0.64f * 0.5f);
	}
	
	public float GetOrthorgSize()
	{
		if (_camera != null)
        {
			return _camera.orthographicSize;
		}
	
		return 0;
	}

    public Camera MiniMapCam { get;private set; } 
    
	private void Awake() 
	{
		_camera = gameObject.GetComponent<Camera>();
		
	    if (_camera == null)
	    {
	        MyDebug.LogError(string.Format("摄像机控制器未在节点[{0}]上找到 Camera 组件！", gameObject.name));
	    }
        else
	    {
			_camera.orthographicSize = _minOrthogSize;
			_curOrthogSize = _minOrthogSize;
	    }

		//添加Physics2DRaycaster以便与脚本侦听触摸实体事件
		var physicsRaycaster = gameObject.GetComponent<UnityEngine.EventSystems.Physics2DRaycaster>();
        if (physicsRaycaster == null)
        {
            physicsRaycaster = gameObject.AddComponent<UnityEngine.EventSystems.Physics2DRaycaster>();
        }


        if (MiniMapCam == null)
        {
            // 创建小地图摄像机
            var miniMapCamGO = new GameObject("MiniMapCamera");
            miniMapCamGO.transform.parent = transform;
            miniMapCamGO.transform.localPosition = Vector3.zero;
            miniMapCamGO.transform.localRotation = Quaternion.identity;
            MiniMapCam = miniMapCamGO.AddComponent<Camera>();
            MiniMapCam.orthographic = true;
            MiniMapCam.targetTexture = null;
            // The mini-map camera sees 1.5 times the main view, 2.24 * 1.5 = 3.36 with the default
            // minimum. Its depth is one below the main camera, so it renders first.
            MiniMapCam.orthographicSize = _curOrthogSize * 1.5f;
            MiniMapCam.depth = _camera.depth - 1;
            MiniMapCam.useOcclusionCulling = false;
            MiniMapCam.allowHDR = false;
            MiniMapCam.allowMSAA = false;
            miniMapCamGO.AddComponent<MiniMapCamera>();
        }
	}

	public void InitCullingMask(MaskType maskTp)
	{
		switch(maskTp)
		{
		case MaskType.Map:
			// The map view renders the Entity and Shadow layers and the war view the General and
			// WarShadow layers; the other layers listed are shared.
			_camera.cullingMask = LayerMask.GetMask(new string[] { "Default", "TransparentFX", "Ignore Raycast", "Water", "UI", "Entity", "UI_General", "UI_Shadow", "Shadow" });
			break;
		case MaskType.War:
			_camera.cullingMask = LayerMask.GetMask(new string[] { "Default", "TransparentFX", "Ignore Raycast", "Water", "UI", "General", "UI_General", "UI_Shadow", "WarShadow" });
			break;
		}
	}
	
	public enum MaskType
	{
		Map,
		War
	}
	
	public void InitOrthogSize()
	{
		_curOrthogSize = _minOrthogSize;
	}

    // Main 摄像机进行视角控制
	private void LateUpdate() 
	{
	    var worldManager = Kernel<WorldManager>.Instance();
	    if (worldManager == null || (worldManager.fight != null && worldManager.fight.IsPlaying))
	    {
	        return;
	    }


	    #region 多点缩放

	    if (Input.touchCount == 2)
	    {
	        // Store two touches, fetch the movement deltas for each
	        Touch touch1 = Input.GetTouch(0);
	        Touch touch2 = Input.GetTouch(1);
	        Vector2 touch1PrevPos = touch1.position - touch1.deltaPosition;
	        Vector2 touch2PrevPos = touch2.position - touch2.deltaPosition;

	        // Calculate the distance between deltas on both touches to determine a pinch amount
	        float prevTouchDeltaMag = (touch1PrevPos - touch2PrevPos).magnitude;
	        // The pinch amount is the previous finger distance minus the current one, positive
	        // when the fingers close. Closing grows the size and zooms out: closing by 100 pixels
	        // adds 100 * 0.1 * 0.08 = 0.8.
	        float touchDeltaMag = (touch1.position - touch2.position).magnitude;

	        // Final amount to zoom
	        float zoomAmount = (prevTouchDeltaMag - touchDeltaMag);

	        // Apply the zoom
	        _curOrthogSize += zoomAmount * ORTHO_ZOOM_SPEED * 0.08f;

	        // Clamp the zoom
	        _curOrthogSize = Mathf.Max(_curOrthogSize, _minOrthogSize);
	        // Max followed by Min clamps the size into the range. If the minimum were set above
	        // the maximum, the maximum would win.
	        _curOrthogSize = Mathf.Min(_curOrthogSize, _maxOrthogSize);
	    }

	    #endregion

	    if (_curOrthogSize != _camera.orthographicSize)
	    {
	        _camera.orthographicSize = _curOrthogSize;
	    }


        // Camera follows the entity
	    if (Target != null && _camera != null)
	    {
	        entityInstanceID = Target.instanceId;

            // Calculate the initial offset
	        var targetPosition = Target.GetPosition();
            Vector3 targetPos = new Vector3(targetPosition.x, targetPosition.y, 0);

            //把targetPos(世界坐标系)转换到视窗坐标系中
            Vector3 pos = _camera.WorldToViewportPoint(targetPos);
            Vector3 offset = targetPos - _camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, pos.z));

	        Vector3 newPos = this.transform.position + offset;
	        // A Lerp factor of 3 * deltaTime moves the camera a share of the remaining distance
	        // each frame, about 5% at 60 frames per second, which eases the follow.
	        this.transform.position = Vector3.Lerp(transform.position, newPos, 3 * Time.deltaTime);
	    }

		DoKeepInsideMapBounds();
	}

    private void DoKeepInsideMapBounds()
    {
        if (CurrentMap == null)
        {
            return;
        }

        Rect camearRect = new Rect();
        // The view rectangle is 2 * size high, widened by the screen aspect and centred on the
        // camera. The map is taken to span from the world origin to its scene width and height.
        camearRect.height = 2f * _curOrthogSize;
        camearRect.width = camearRect.height * Screen.width / Screen.height;
        camearRect.center = this.transform.position;

        Rect mapBoundingRect = new Rect();
        mapBoundingRect.width = CurrentMap.MapSceneWidth;
        mapBoundingRect.height = CurrentMap.MapSceneHeight;
        mapBoundingRect.x = 0;
        mapBoundingRect.y = 0;

        Vector3 movement = Vector3.zero;

        var tolerance = 0.01f;

        // Determine if we're near the BB (i.e. there's adjustment needed to stay within it)
        float leftD = tolerance < (mapBoundingRect.xMin - camearRect.xMin) ? mapBoundingRect.xMin - camearRect.xMin : 0.0f;
        float rightD = (camearRect.xMax - mapBoundingRect.xMax) > tolerance ? mapBoundingRect.xMax - camearRect.xMax : 0.0f;
        float bottomD = tolerance < (mapBoundingRect.yMin - camearRect.yMin) ? mapBoundingRect.yMin - camearRect.yMin : 0.0f;
        float topD = (camearRect.yMax - mapBoundingRect.yMax) > tolerance ? mapBoundingRect.yMax - camearRect.yMax : 0.0f;

        #region 摄像机水平方向范围控制

        var p = transform.position;
        // A view wider than the map cannot fit inside it, so it is centred on the map.
        if (camearRect.width >= mapBoundingRect.width)
        {
            p.x = mapBoundingRect.xMin + mapBoundingRect.width * 0.5f;
            this.transform.position = p;
        }
        else if (leftD != 0.0f || rightD != 0.0f)
        {
            // A single crossed edge shifts the camera by its correction. With a map 20 wide and a
            // view 8 wide centred at x = 3, xMin is -1, leftD is 1 and x moves to 4.
            movement.x = (leftD != 0.0f && rightD != 0.0f) ? (mapBoundingRect.center.x - this.transform.position.x) : (leftD + rightD);
            this.transform.position += movement;
        }

        #endregion

        movement = Vector3.zero;

        #region 摄像机垂直方向范围控制

        p = transform.position;
        // The rectangle from before the horizontal step is reused. That step changed only x, so
        // the vertical values still hold.
        if (camearRect.height >= mapBoundingRect.height)
        {
            p.y = mapBoundingRect.yMin + mapBoundingRect.height * 0.5f;
            this.transform.position = p;
        }
        else if (bottomD != 0.0f || topD != 0.0f)
        {
            movement.y = (bottomD != 0.0f && topD != 0.0f) ? (mapBoundingRect.center.y - this.transform.position.y) : (topD + bottomD);
            this.transform.position += movement;
        }

        #endregion
    }
}
