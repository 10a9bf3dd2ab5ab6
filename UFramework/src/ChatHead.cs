using UnityEngine;
/// <summary>
/// Shows a chat icon loaded from the pool by name. Init stores the name and sizes the rect, and
/// Load must be called afterwards to start the preload. Update spawns the icon under this transform
/// once loading finishes and enables its Image.
/// </summary>
public class ChatHead : MonoBehaviour {
    GameObject IconModel;
    public string IconName = string.Empty;
    private PoolResLoadOperation IconLoader = null;
    readonly Vector2 V1 = new Vector2(48, 24);
    readonly Vector2 V2 = new Vector2(24, 24);
  
    
    public void Load()
    {
        IconLoader = Kernel<MapPool>.Instance().PreLoadTempRes(IconName);
        if (IconModel != null)
        {
            Kernel<MapPool>.Instance().DespawnObj(IconModel.transform);
            IconModel = null;
        }
    }
    public void Init(string IconStr = "")
    {
        IconName = IconStr;
        int mtitle = 0;
        // A name that doesn't parse, and an empty name, leave mtitle at 0, so the size stays
        // unchanged.
        int.TryParse(IconName, out mtitle);
        if (mtitle == 0)
            return;
        // Numbers 1 to 899 get 24 by 24; any other nonzero value, such as 900 or -3, gets 48 by
        // 24.
        if (mtitle > 0 && mtitle < 900)
            gameObject.GetComponent<RectTransform>().sizeDelta = V2;
        else
            gameObject.GetComponent<RectTransform>().sizeDelta = V1;
    }

	void Update()
    {
        if (IconLoader != null && IconLoader.IsDone())
        {
            Transform trans = Kernel<MapPool>.Instance().SpawnObj(IconName, transform);
            IconLoader = null;
            if (trans != null)
            {
                IconModel = trans.gameObject;
                IconModel.transform.localPosition = Vector3.zero;
                IconModel.transform.localScale = new Vector3(1f, 1f, 1f);
                IconModel.transform.localRotation = Quaternion.identity;
                IconModel.GetComponent<UnityEngine.UI.Image>().enabled = true;
            }
        }
	}
    void OnDestroy()
    {
    }
}
