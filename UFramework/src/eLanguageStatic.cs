/// <summary>
/// 客户端固定文字的语言Id(CFG_Language)
/// </summary>
public enum eLanguageStatic
{
    NeedPassMap = 11400057, //进入地图前需先通过的副本
}
