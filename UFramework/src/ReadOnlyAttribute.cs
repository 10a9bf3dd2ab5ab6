/*
 * Attribute that carries an optional name, m_name, left empty by the parameterless constructor.
 */
using UnityEngine;

/// <summary>
/// 只读属性标记
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute
{
    public string m_name = string.Empty;

    public ReadOnlyAttribute()
    {
    }

    public ReadOnlyAttribute(string name)
    {
        m_name = name;
    }
}
