/*
 * Builds one mesh that holds a quad for every tile of a Width × Height grid and edits it tile by
 * tile. Tile (x, y) owns four vertices starting at (y * Width + x) * 4, in the order left-bottom,
 * right-bottom, right-top, left-top. It also owns six triangle indices starting at (y * Width + x)
 * * 6. Init prepares the filter, renderer and sorting layer and zeroes the size. ReSize must then
 * allocate the buffers before any Draw, Clear, Flip or Rotate call, since those index into the
 * existing arrays. Each edit reads an array from the mesh, changes one tile's slots and assigns it
 * back.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class MeshController : MonoBehaviour
{
    /// <summary>
    /// Cached components; the properties below fetch them on first use.
    /// </summary>
    MeshFilter _filter;
    MeshRenderer _renderer;
    public MeshFilter Filter
    {
        get
        {
            // Lazily fetches the filter and gives it an empty mesh if it has none, so callers
            // never get a null sharedMesh.
            if (null == _filter)
            {
                _filter = GetComponent<MeshFilter>();
            }
            if (null == _filter.sharedMesh)
            {
                _filter.sharedMesh = new Mesh();
            }
            return _filter;
        }
    }
    public MeshRenderer Renderer
    {
        get
        {
            if (null == _renderer)
            {
                _renderer = GetComponent<MeshRenderer>();
            }

            if (null == _renderer.sharedMaterial)
            {
                // A renderer without a material gets a new one on the SRPG/Ground shader, so
                // texture access below has a material to use.
                _renderer.sharedMaterial = new Material(Shader.Find("SRPG/Ground"));
            }
            return _renderer;
        }
    }

    public int Width = 0;
    public int Height = 0;

    public Mesh mesh
    {
        get
        {
            return Filter.sharedMesh;
        }

        set
        {
            Filter.sharedMesh = value;
        }
    }

    public Texture texture
    {
        get
        {
            return Renderer.sharedMaterial.mainTexture;
        }
        set
        {
            Renderer.sharedMaterial.mainTexture = value;
        }
    }

    /// <summary>
    /// Unity's Mesh array getters return copies, so edits to a returned array show only after it is
    /// assigned back through the setter.
    /// </summary>
    public Vector3[] vertices
    {
        get
        {
            return Filter.sharedMesh.vertices;
        }

        set
        {
            Filter.sharedMesh.vertices = value;
        }
    }

    public Vector2[] uv
    {
        get
        {
            return Filter.sharedMesh.uv;
        }

        set
        {
            Filter.sharedMesh.uv = value;
        }
    }

    public int[] triangles
    {
        get
        {
            return Filter.sharedMesh.triangles;
        }

        set
        {
            Filter.sharedMesh.triangles = value;
        }
    }

    public Color[] colors
    {
        get
        {
            return Filter.sharedMesh.colors;
        }

        set
        {
            Filter.sharedMesh.colors = value;
        }
    }

    public void Init(string sortingLyrName)
    {
        // Zeroing the size means the next ReSize copies no old tiles and starts from an empty
        // grid.
        Width = 0;
        Height = 0;
        if (null == _filter)
        {
            _filter = GetComponent<MeshFilter>();
        }
        if (null == _filter.sharedMesh)
        {
            _filter.sharedMesh = new Mesh();
        }

        if (null == _renderer)
        {
            _renderer = GetComponent<MeshRenderer>();
        }
        _renderer.sortingLayerName = sortingLyrName;
        if (null == _renderer.sharedMaterial)
        {
            _renderer.sharedMaterial = new Material(Shader.Find("SRPG/Ground"));
        }
    }

    public void ReSize(int w, int h)
    {
        // Each tile takes 4 vertices and 6 triangle indices; a 3 × 2 grid needs 24 vertices and 36
        // indices.
        Vector3[] vertices = new Vector3[w * h * 4];
        Vector2[] uvs = new Vector2[vertices.Length];
        int[] tris = new int[w * h * 6];
        Color[] colors = new Color[vertices.Length];
        // Every vertex colour starts white; the mesh's old colours are not carried over.
        for (int i = 0; i < colors.Length; i++)
        {
            colors[i] = Color.white;
        }

        // Two cursors are used: the old buffer is walked with the old Width and the new one is
        // addressed with the new w, because a tile's slot moves when the row length changes.
        int bufferVerticesIdx = 0;
        int bufferTrisIdx = 0;
        Vector3[] oldVertices = Filter.sharedMesh.vertices;
        Vector2[] oldUv = Filter.sharedMesh.uv;
        int[] oldTris = Filter.sharedMesh.triangles;

        for (int y = 0; y < h; y++)
        {
            // Start of row y in the old buffer; it advances 4 per old column below.
            bufferVerticesIdx = Width * y * 4;
            bufferTrisIdx = Width * y * 6;
            for (int x = 0; x < w; x++)
            {
                // Only tiles inside the old grid can be copied; the rest keep zeroed vertices and
                // triangle indices, which draw nothing.
                if (x < Width && y < Height)
                {
                    Vector2 pos = MapHelper.GetPosByXY(x, y);
                    Vector2 lbPos = pos - new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
                    Vector2 rtPos = pos + new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
                    Vector2 uvLB = oldUv[bufferVerticesIdx];
                    Vector2 uvRT = oldUv[bufferVerticesIdx + 1];
                    Vector2 uvRB = oldUv[bufferVerticesIdx + 2];
                    Vector2 uvLT = oldUv[bufferVerticesIdx + 3];
                    // A tile counts as drawn if any of its four UVs differs from (0, 0); tiles
                    // cleared by ClearAtXY fail this and are dropped.
                    if (uvLB != Vector2.zero || uvRT != Vector2.zero || uvRB != Vector2.zero || uvLT != Vector2.zero)
                    {
                        // Example growing 2 × 2 to 3 × 3: tile (1, 1) is read from old slot (1 * 2
                        // + 1) * 4 = 12 and written to new slot (1 * 3 + 1) * 4 = 16.
                        int bufferVerticesIdx_f = (y * w + x) * 4;
                        int buffrTrisIdx_f = (y * w + x) * 6;

                        // Quad corners are rebuilt from the grid position rather than copied, so
                        // old vertex data is never used.
                        vertices[bufferVerticesIdx_f + 0] = new Vector3(lbPos.x, lbPos.y, 0);
                        vertices[bufferVerticesIdx_f + 1] = new Vector3(rtPos.x, lbPos.y, 0);
                        vertices[bufferVerticesIdx_f + 2] = new Vector3(rtPos.x, rtPos.y, 0);
                        vertices[bufferVerticesIdx_f + 3] = new Vector3(lbPos.x, rtPos.y, 0);

                        uvs[bufferVerticesIdx_f + 0] = oldUv[bufferVerticesIdx];
                        uvs[bufferVerticesIdx_f + 1] = oldUv[bufferVerticesIdx + 1];
                        uvs[bufferVerticesIdx_f + 2] = oldUv[bufferVerticesIdx + 2];
                        uvs[bufferVerticesIdx_f + 3] = oldUv[bufferVerticesIdx + 3];

                        // Winding (2, 1, 0) and (0, 3, 2) runs clockwise as seen from negative z,
                        // the side Unity treats as the front face.
                        tris[buffrTrisIdx_f + 0] = bufferVerticesIdx_f + 2;
                        tris[buffrTrisIdx_f + 1] = bufferVerticesIdx_f + 1;
                        tris[buffrTrisIdx_f + 2] = bufferVerticesIdx_f;
                        tris[buffrTrisIdx_f + 3] = bufferVerticesIdx_f;
                        tris[buffrTrisIdx_f + 4] = bufferVerticesIdx_f + 3;
                        tris[buffrTrisIdx_f + 5] = bufferVerticesIdx_f + 2;
                    }
                    bufferVerticesIdx += 4;
                    bufferTrisIdx += 6;
                }
            }
        }

        // A fresh Mesh avoids setting new-length arrays on a mesh whose old triangles still index
        // the old vertex count.
        Mesh oldMesh = Filter.sharedMesh;
        Filter.sharedMesh = new Mesh();
        Destroy(oldMesh);
        // Bounds are set in grid units: centre (w / 2, h / 2), size w × h.
        Filter.sharedMesh.bounds = new Bounds(new Vector3(w * 0.5f, h * 0.5f), new Vector3(w, h));
        Filter.sharedMesh.vertices = vertices;
        Filter.sharedMesh.uv = uvs;
        Filter.sharedMesh.triangles = tris;
        Filter.sharedMesh.colors = colors;
        // Width and Height are updated last, since the copy loop above needs the old values.
        Width = w;
        Height = h;
    }

    public void DrawSpriteAtXY(XY xy, Sprite spr)
    {
        // A null sprite clears the tile instead of drawing it.
        if (null == spr)
        {
            ClearAtXY(xy);
            return;
        }
        // xy must lie inside Width × Height, or the write lands on another tile's slot or throws
        // IndexOutOfRangeException.
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;
        int bufferTrisStartIdx = bufferVerticesIdx * 6;
        Vector2 pos = MapHelper.GetPosByXY(xy);
        Vector2 lbPos = pos - new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
        Vector2 rtPos = pos + new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
        Vector3[] sharedVertices = Filter.sharedMesh.vertices;
        sharedVertices[bufferVerticesStartIdx + 0] = new Vector3(lbPos.x, lbPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 1] = new Vector3(rtPos.x, lbPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 2] = new Vector3(rtPos.x, rtPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 3] = new Vector3(lbPos.x, rtPos.y, 0);
        Filter.sharedMesh.vertices = sharedVertices;
        Rect sprRect = spr.rect;
        // UVs are the sprite's pixel rect divided by its texture size: a 32 × 32 rect at (64, 0)
        // on a 256 × 128 texture spans u 0.25 to 0.375 and v 0 to 0.25.
        float uvLBx = sprRect.x / spr.texture.width;
        float uvRTx = (sprRect.x + sprRect.width) / spr.texture.width;
        float uvRTy = (sprRect.y + sprRect.height) / spr.texture.height;
        float uvLBy = sprRect.y / spr.texture.height;
        Vector2[] sharedUv = Filter.sharedMesh.uv;
        sharedUv[bufferVerticesStartIdx + 0] = new Vector2(uvLBx, uvLBy);
        sharedUv[bufferVerticesStartIdx + 1] = new Vector2(uvRTx, uvLBy);
        sharedUv[bufferVerticesStartIdx + 2] = new Vector2(uvRTx, uvRTy);
        sharedUv[bufferVerticesStartIdx + 3] = new Vector2(uvLBx, uvRTy);
        Filter.sharedMesh.uv = sharedUv;
        int[] sharedTris = Filter.sharedMesh.triangles;
        // The triangle indices are rewritten in case the tile had none, as after a ReSize that
        // left it zeroed.
        sharedTris[bufferTrisStartIdx + 0] = bufferVerticesStartIdx + 2;
        sharedTris[bufferTrisStartIdx + 1] = bufferVerticesStartIdx + 1;
        sharedTris[bufferTrisStartIdx + 2] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 3] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 4] = bufferVerticesStartIdx + 3;
        sharedTris[bufferTrisStartIdx + 5] = bufferVerticesStartIdx + 2;
        Filter.sharedMesh.triangles = sharedTris;
    }
    public void DrawSpriteRectAtXY(XY xy, Rect sprTileRect, Texture texture)
    {
        // Works like DrawSpriteAtXY but takes the pixel rect directly; texture supplies only the
        // width and height for the UV division and is not assigned to the material.
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;
        int bufferTrisStartIdx = bufferVerticesIdx * 6;
        Vector2 pos = MapHelper.GetPosByXY(xy);
        Vector2 lbPos = pos - new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
        Vector2 rtPos = pos + new Vector2(TileMap.sTileWidth * 0.5f, TileMap.sTileHeight * 0.5f);
        Vector3[] sharedVertices = Filter.sharedMesh.vertices;
        sharedVertices[bufferVerticesStartIdx + 0] = new Vector3(lbPos.x, lbPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 1] = new Vector3(rtPos.x, lbPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 2] = new Vector3(rtPos.x, rtPos.y, 0);
        sharedVertices[bufferVerticesStartIdx + 3] = new Vector3(lbPos.x, rtPos.y, 0);
        Filter.sharedMesh.vertices = sharedVertices;
        float uvLBx = sprTileRect.x / texture.width;
        float uvRTx = (sprTileRect.x + sprTileRect.width) / texture.width;
        float uvRTy = (sprTileRect.y + sprTileRect.height) / texture.height;
        float uvLBy = sprTileRect.y / texture.height;
        Vector2[] sharedUv = Filter.sharedMesh.uv;
        sharedUv[bufferVerticesStartIdx + 0] = new Vector2(uvLBx, uvLBy);
        sharedUv[bufferVerticesStartIdx + 1] = new Vector2(uvRTx, uvLBy);
        sharedUv[bufferVerticesStartIdx + 2] = new Vector2(uvRTx, uvRTy);
        sharedUv[bufferVerticesStartIdx + 3] = new Vector2(uvLBx, uvRTy);
        Filter.sharedMesh.uv = sharedUv;
        int[] sharedTris = Filter.sharedMesh.triangles;
        sharedTris[bufferTrisStartIdx + 0] = bufferVerticesStartIdx + 2;
        sharedTris[bufferTrisStartIdx + 1] = bufferVerticesStartIdx + 1;
        sharedTris[bufferTrisStartIdx + 2] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 3] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 4] = bufferVerticesStartIdx + 3;
        sharedTris[bufferTrisStartIdx + 5] = bufferVerticesStartIdx + 2;
        Filter.sharedMesh.triangles = sharedTris;
    }
    public void ClearAtXY(XY xy)
    {
        // Collapses the tile's quad to a point with zero UVs; its triangles stay in place but
        // cover no area, so nothing draws.
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;
        int bufferTrisStartIdx = bufferVerticesIdx * 6;

        Vector3[] sharedVertices = Filter.sharedMesh.vertices;
        sharedVertices[bufferVerticesStartIdx + 0] = Vector3.zero;
        sharedVertices[bufferVerticesStartIdx + 1] = Vector3.zero;
        sharedVertices[bufferVerticesStartIdx + 2] = Vector3.zero;
        sharedVertices[bufferVerticesStartIdx + 3] = Vector3.zero;
        Filter.sharedMesh.vertices = sharedVertices;

        Vector2[] sharedUv = Filter.sharedMesh.uv;
        sharedUv[bufferVerticesStartIdx + 0] = Vector2.zero;
        sharedUv[bufferVerticesStartIdx + 1] = Vector2.zero;
        sharedUv[bufferVerticesStartIdx + 2] = Vector2.zero;
        sharedUv[bufferVerticesStartIdx + 3] = Vector2.zero;
        Filter.sharedMesh.uv = sharedUv;

        int[] sharedTris = Filter.sharedMesh.triangles;
        sharedTris[bufferTrisStartIdx + 0] = bufferVerticesStartIdx + 2;
        sharedTris[bufferTrisStartIdx + 1] = bufferVerticesStartIdx + 1;
        sharedTris[bufferTrisStartIdx + 2] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 3] = bufferVerticesStartIdx + 0;
        sharedTris[bufferTrisStartIdx + 4] = bufferVerticesStartIdx + 3;
        sharedTris[bufferTrisStartIdx + 5] = bufferVerticesStartIdx + 2;
        Filter.sharedMesh.triangles = sharedTris;
    }
    public bool CheckXYIsDrawedSprite(XY xy)
    {
        // Same test ReSize uses: drawn means any of its four UVs differs from (0, 0).
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;

        Vector2 uvLB = uv[bufferVerticesStartIdx + 0];
        Vector2 uvRB = uv[bufferVerticesStartIdx + 1];
        Vector2 uvRT = uv[bufferVerticesStartIdx + 2];
        Vector2 uvLT = uv[bufferVerticesStartIdx + 3];
        return (uvLB != Vector2.zero || uvRB != Vector2.zero || uvRT != Vector2.zero || uvLT != Vector2.zero);
    }

    public void FlipX(XY xy)
    {
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;

        // uv returns a copy, so the swapped array is written back through the setter at the end.
        Vector2[] tmpUV = uv;
        Vector2 uvLB = tmpUV[bufferVerticesStartIdx + 0];
        Vector2 uvRB = tmpUV[bufferVerticesStartIdx + 1];
        Vector2 uvRT = tmpUV[bufferVerticesStartIdx + 2];
        Vector2 uvLT = tmpUV[bufferVerticesStartIdx + 3];
        // Swapping left and right UVs mirrors the image horizontally; calling it twice restores
        // the tile.
        tmpUV[bufferVerticesStartIdx + 0] = uvRB;
        tmpUV[bufferVerticesStartIdx + 1] = uvLB;
        tmpUV[bufferVerticesStartIdx + 2] = uvLT;
        tmpUV[bufferVerticesStartIdx + 3] = uvRT;
        uv = tmpUV;
    }

    public void Rotate(XY xy)
    {
        int bufferVerticesIdx = xy.Y * Width + xy.X;
        int bufferVerticesStartIdx = bufferVerticesIdx * 4;

        Vector2[] tmpUV = uv;
        Vector2 uvLB = tmpUV[bufferVerticesStartIdx + 0];
        Vector2 uvRB = tmpUV[bufferVerticesStartIdx + 1];
        Vector2 uvRT = tmpUV[bufferVerticesStartIdx + 2];
        Vector2 uvLT = tmpUV[bufferVerticesStartIdx + 3];
        // Each corner takes the next corner's UV, turning the image a quarter turn clockwise; four
        // calls restore the tile.
        tmpUV[bufferVerticesStartIdx + 0] = uvRB;
        tmpUV[bufferVerticesStartIdx + 1] = uvRT;
        tmpUV[bufferVerticesStartIdx + 2] = uvLT;
        tmpUV[bufferVerticesStartIdx + 3] = uvLB;
        uv = tmpUV;
    }
}
