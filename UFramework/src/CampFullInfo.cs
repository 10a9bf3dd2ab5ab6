/*
 * Holds one camp's hero, level, template id and lost resources, and looks up the campsite config
 * for that level once, in the constructor. Both value methods read per-resource entries from that
 * config by index. Each returns 0 when no config was found or the index is past MakeRes. The
 * shorter constructor leaves the campsite instance id at 0 until SetCampsiteInstanceId sets it.
 */
using System;
using UFramework;

public class CampFullInfo
{
    public CampFullInfo(UInt64 heroInsId, Byte campLv, Int32 templateId, string nickname, int[] lostResoucre) : this(0, heroInsId, campLv, templateId, nickname, lostResoucre)
    {
    }

    public CampFullInfo(Int64 campsiteInstanceId, UInt64 heroInsId, Byte campLv, Int32 templateId, string nickname, int[] lostResoucre)
    {
        CampsiteInstanceId = campsiteInstanceId;
        HeroId = heroInsId;
        CampLv = campLv;
        HeroTemplateID = templateId;
        HeroNickname = nickname;
        LostResoucre = lostResoucre;
        _campsiteTemplate = Kernel<ConfigLoaderManager>.Instance().GetCampsiteConfig(CampLv);
    }

    public Int64 CampsiteInstanceId { get; private set; }
    public UInt64 HeroId { get; private set; }
    public Byte CampLv { get; private set; }
    public Int32 HeroTemplateID { get; private set; }
    public string HeroNickname { get; private set; }
    public int[] LostResoucre { get; private set; }
    public CFG_Campsite _campsiteTemplate { get; private set; }

    // 计算该采集物的实际上次值
    public int GetOnceRabValueInReal(int i)
    {
        if (_campsiteTemplate == null || i >= _campsiteTemplate.MakeRes.Count)
        {
            return 0;
        }
        var res = _campsiteTemplate.MakeRes[i];
        var baseV = res.Cv - LostResoucre[i];
        var saveV = res.Cv * _campsiteTemplate.SaveScale;
        var fireV = res.Cv * _campsiteTemplate.FireScale;
        var realV = baseV - saveV;
        // Example: Cv 100, lost 20, SaveScale 0.2 and FireScale 0.5 give base 80, save 20 and real
        // 60. Since 60 exceeds fire 50, the result is 50, and a negative real value is clamped to
        // 0.
        var val = (int)(realV > fireV ? fireV : (realV > 0 ? realV : 0));
        return val;
    }

    public int GetResMakeValue(int i)
    {
        if (_campsiteTemplate == null || i >= _campsiteTemplate.MakeRes.Count)
        {
            return 0;
        }

        var res = _campsiteTemplate.MakeRes[i];
        return res.Cv;
    }

    public void SetCampsiteInstanceId(Int64 campsiteInstanceId)
    {
        CampsiteInstanceId = campsiteInstanceId;
    }
}
