/*
 * Keeps a square minimap camera at its parent CameraController's position every LateUpdate. It
 * sizes the view from the main camera's orthographic size and the screen aspect, then shifts the
 * camera so its view stays within the current map's rectangle. The parent controller is looked up
 * again each frame until it is found. SetRenderTexture sends the camera output to a texture.
 */
using UnityEngine;

public class MiniMapCamera:MonoBehaviour
{
    private Camera _camera;
    private CameraController _mainCamera;

    void Awake()
    {
        _camera = GetComponent<Camera>();
        // An aspect of 1 makes the view square, which DoKeepInsideMapBounds uses when it sets the
        // width equal to the height.
        _camera.aspect = 1;
        _mainCamera = transform.GetComponentInParent<CameraController>();
    }

    void LateUpdate()
    {
        if (_mainCamera == null)
        {
            // The controller may only become a parent after Awake, so it is searched for again;
            // nothing below runs without it.
            _mainCamera = transform.GetComponentInParent<CameraController>();
        }
        if (_mainCamera == null)
        {
            return;
        }
        _camera.orthographicSize = _mainCamera.GetOrthorgSize() * Screen.width / Screen.height * 1.2f;
        // The camera is reset to the parent's position every frame before clamping, so clamp
        // offsets never accumulate from frame to frame.
        transform.localPosition = Vector3.zero;

        DoKeepInsideMapBounds();
    }

    public void SetRenderTexture(RenderTexture texture)
    {
        if (_camera != null)
        {
            _camera.targetTexture = texture;
        }
    }

    private void DoKeepInsideMapBounds()
    {
        if (_mainCamera.CurrentMap == null)
        {
            return;
        }

        float halfCamH = _camera.orthographicSize;
        Rect viewRect  = new Rect ();
        viewRect.height	    = halfCamH * 2 ;
        viewRect.width		= viewRect.height * _camera.aspect;
        viewRect.center        = transform.position;

        Rect mapRection = new Rect();
        // The map rectangle starts at the world origin and spans the tile map's scene size.
        mapRection.width	= _mainCamera.CurrentMap.MapSceneWidth;
        mapRection.height   = _mainCamera.CurrentMap.MapSceneHeight;

        mapRection.x		  = 0;
        mapRection.y          = 0;

        Vector3 offsetpos     = Vector3.zero;

        // An overshoot of 0.01 units or less leaves the matching check at 0.
        const float offset = 0.01f;

        // Each check holds the shift needed to bring that edge back inside the map. A view
        // spanning x -1 to 9 on a 0 to 20 map gives leftcheck 1 and rightcheck 0, which moves the
        // camera +1.
        float leftcheck		= offset < ( mapRection.x - viewRect.x )       ? ( mapRection.x - viewRect.x ) : 0;
        float rightcheck		= ( viewRect.xMax - mapRection.xMax ) > offset  ? ( mapRection.xMax - viewRect.xMax ) : 0;
        float upcheck		    = offset < ( mapRection.y - viewRect.y )       ? ( mapRection.y - viewRect.y ) : 0;
        float downcheck		= ( viewRect.yMax - mapRection.yMax ) > offset  ? ( mapRection.yMax - viewRect.yMax ) : 0;

        Vector3 pos        = transform.position;

        // When the view is at least as wide as the map, the camera is centred on the map
        // horizontally instead of clamped.
        if (viewRect.width >= mapRection.width)
        {
            pos.x = mapRection.x + mapRection.width * 0.5f;
            transform.position = pos;
        }
        else if (leftcheck != 0 || rightcheck != 0)
        {
            // If both edges stick out, the camera moves to the map centre; otherwise the single
            // non-zero check supplies the shift.
            offsetpos.x	= leftcheck != 0 && rightcheck != 0 ? mapRection.center.x - transform.position.x : leftcheck + rightcheck;
            transform.position += offsetpos;
        }

        // The vertical pass repeats the same logic with the up and down checks.
        offsetpos = Vector3.zero;
        pos       = transform.position;
        if (viewRect.height >= mapRection.height)
        {
            pos.y = mapRection.y + mapRection.height * 0.5f;
            transform.position = pos;
        }
        else if (upcheck != 0 || downcheck != 0)
        {
            offsetpos.y = upcheck != 0 && downcheck != 0 ? mapRection.center.y - transform.position.y : downcheck + upcheck;
            transform.position += offsetpos;
        }
    }
}
