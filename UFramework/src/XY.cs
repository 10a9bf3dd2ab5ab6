/*
 * Integer grid coordinate with value equality, arithmetic and a unit-step direction helper; (-1,
 * -1) serves as the invalid marker.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public struct XY
{
    [SerializeField] 
    public int X;

    [SerializeField]
    public int Y;

    public XY(int x,int y)
    {
        X = x;
        Y = y;
    }
    /// <summary>
    /// True only for the exact pair (-1, -1); other negative coordinates are not treated as
    /// invalid.
    /// </summary>
    public bool IsInvalid()
    {
        return X == -1 && Y == -1;
    }
    public static XY InvalidValue
    {
        get { return new XY(-1, -1); }
    }
    public static XY Zero
    {
        get { return new XY(0, 0); }
    }
    public static bool operator ==(XY a, XY b)
    {
        return a.X == b.X && a.Y == b.Y;
    }
    public static XY operator +(XY a, XY b)
    {
        return new XY(a.X + b.X, a.Y + b.Y);
    }
    public static XY operator -(XY a, XY b)
    {
        return new XY(a.X - b.X, a.Y - b.Y);
    }
    public static bool operator !=(XY a, XY b)
    {
        return a.X != b.X || a.Y != b.Y;
    }

    public override bool Equals(object obj)
    {
        XY aXy = (XY)obj;
        return aXy == this;
    }

    public override string ToString()
    {
        return string.Format("X = {0}, Y = {1}", X, Y);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    /// <summary>
    /// Comparer for dictionaries and sets keyed by XY, with equality on both coordinates.
    /// </summary>
    public class EqualityComparer : IEqualityComparer<XY>
    {
        public bool Equals(XY a, XY b)
        {
            return (a.X == b.X) && (a.Y == b.Y);
        }

        public int GetHashCode(XY obj)
        {
            // The hash packs both parts into one int: (3, 7) gives 300007.
            return (obj.X * 100000 + obj.Y);
        }
    }

    /// <summary>
    /// Reduces each axis of to - from to -1, 0 or 1: from (2, 5) to (7, 3) gives (5, -2), then (1,
    /// -1).
    /// </summary>
    public static XY GetNormalDirection(XY from, XY to)
    {
        XY value = to - from;
        if (value.X != 0)
        {
            value.X /= Mathf.Abs(value.X);
        }
        if (value.Y != 0)
        {
            value.Y /= Mathf.Abs(value.Y);
        }
        return value;
    }
}
