/*
 * Stateless static helpers for a Unity game. They convert between Unix seconds and DateTime, push
 * a layer or tag down a GameObject hierarchy, and map between direction vectors and clockwise
 * angles on the XZ plane. They also build flat rectangle, fan and circle meshes into a
 * caller-supplied MeshFilter, mask or reject listed keywords, map small integer types to colors or
 * rich-text color tags, format countdowns, and validate account and password strings. The only
 * shared state is the read-only UTC epoch used by the time conversions.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public static class Utility
{
    /// <summary>
    /// The Unix epoch in UTC. The time conversions either add to it or compare against it.
    /// </summary>
    private static readonly DateTime s_StartTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Packs typeId into the top 8 bits and ORs dbId into the low bits. For example, typeId 2 and
    /// dbId 5 give 0x0200000000000005.
    /// </summary>
    public static long GetInstanceId(byte typeId, int dbId)
    {
        return ((long)typeId << 56) | dbId;
    }

    /// <summary>
    /// Convert UTC unix timestamp to the local DateTime;
    /// </summary>
    /// <param name="timestamp"></param>
    /// <returns></returns>
    public static DateTime UnixTimestampToDateTime(uint timestamp)
    {
        // Adds the seconds to the UTC epoch, then shifts the result into the machine's local time
        // zone.
        return s_StartTime.AddSeconds(timestamp).ToLocalTime();
    }

    /// <summary>
    ///  Convert local DateTime to UTC unix timestamp;
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static uint DateTimeToUnixTimestamp(DateTime time)
    {
        // Measures the difference against the epoch expressed in local time, so a local DateTime
        // is compared on the same clock. The fractional part is truncated by the uint cast.
        DateTime zoneTime = TimeZone.CurrentTimeZone.ToLocalTime(s_StartTime);
        return (uint)(time - zoneTime).TotalSeconds;
    }

    public static ulong DateTimeToUnixMilliseconds(DateTime time)
    {
        DateTime zoneTime = TimeZone.CurrentTimeZone.ToLocalTime(s_StartTime);
        return (ulong)(time - zoneTime).TotalMilliseconds;
    }

    /// <summary>
    /// Encodes today's local date as a decimal number of the form yyyymmdd. For example, month 3
    /// and day 5 contribute 305 after the year times 10000.
    /// </summary>
    public static int GetCustomTimeValue()
    {
        DateTime tmpTime = DateTime.Now;
        int value = tmpTime.Year * 10000 + tmpTime.Month * 100 + tmpTime.Day;
        return value;
    }

    public static void SetGameObjectLayer(GameObject root, string layerName)
    {
        // An empty or null layer name leaves the hierarchy untouched.
        if (string.IsNullOrEmpty(layerName))
        {
            return;
        }

        int layer = LayerMask.NameToLayer(layerName);
        root.layer = layer;

        // Passing true includes inactive children. The array also contains root's own Transform,
        // so root is assigned again here.
        var spawns = root.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i].gameObject.layer = layer;
        }
    }

    public static void SetGameObjectTag(GameObject root, string tag)
    {
        // An empty or null tag leaves the hierarchy untouched.
        if (string.IsNullOrEmpty(tag))
        {
            return;
        }

        root.tag = tag;

        var spawns = root.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < spawns.Length; i++)
        {
            spawns[i].tag = tag;
        }
    }

    public static string GetFullPathOfStreamingAsset(string strRelativePath)
    {
        string strFullPath = string.Empty;
        strFullPath = Path.Combine(Application.streamingAssetsPath, strRelativePath);
        return strFullPath;
    }

    /// <summary>
    /// Returns a clockwise angle from +Z in the range 0 to 360, viewed from above. Vector3.Angle
    /// only yields 0 to 180, so vectors with negative x are mirrored. For example, (-1,0,0) gives
    /// 90, which becomes 270.
    /// </summary>
    public static float VectorToAngle(Vector3 vector)
    {
        float angle = Vector3.Angle(Vector3.forward, vector);
        if (vector.x < 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }

    /// <summary>
    /// Inverse of VectorToAngle. It returns an unnormalized XZ vector whose z is always 1 or -1.
    /// The angle is first wrapped into 0 to 360: for example, -90 becomes 270.
    /// </summary>
    public static Vector3 AngleToVerctor(float angleValue)
    {
        angleValue %= 360;
        if (angleValue < 0)
        {
            angleValue += 360;
        }
        float zx = Mathf.Tan(angleValue * Mathf.Deg2Rad);
        // Between 90 and 270 degrees the vector points toward -Z, so both components flip. For
        // example, 135 gives tan = -1, which becomes (1,0,-1), and VectorToAngle maps that back to
        // 135.
        if (angleValue >= 90 && angleValue < 270)
        {
            return new Vector3(-zx, 0, -1);
        }
        else
        {
            return new Vector3(zx, 0, 1);
        }
    }

    /// <summary>
    /// Diagonal directions are not normalized, so their length is the square root of 2. Unlisted
    /// values give Vector2.zero.
    /// </summary>
    public static Vector2 GetVec2ByDirectionType(DirectionType dirTp)
    {
        Vector2 dirOut = Vector2.zero;
        switch (dirTp)
        {
            case DirectionType.U:
                {
                    dirOut = Vector2.up;
                }
                break;
            case DirectionType.D:
                {
                    dirOut = Vector2.down;
                }
                break;
            case DirectionType.L:
                {
                    dirOut = Vector2.left;
                }
                break;
            case DirectionType.R:
                {
                    dirOut = Vector2.right;
                }
                break;
            case DirectionType.Ru:
                {
                    dirOut = new Vector2(1, 1);
                }
                break;
            case DirectionType.Rd:
                {
                    dirOut = new Vector2(1, -1);
                }
                break;
            case DirectionType.Ld:
                {
                    dirOut = new Vector2(-1, -1);
                }
                break;
            case DirectionType.Lu:
                {
                    dirOut = new Vector2(-1, 1);
                }
                break;
            default:
                {
                    dirOut = Vector2.zero;
                }
                break;
        }

        return dirOut;
    }

    public static GameObject DrawLine( Vector3[] points, Color color)
    {
        // Fewer than two points yields null and creates no object.
        if (points.Length < 2)
            return null;
        GameObject go = new GameObject("drawer");
        LineRenderer render = go.AddComponent<LineRenderer>();

        render.startWidth = 0.1f;
        render.endWidth = 0.1f;
        render.startColor = color;
        render.endColor = color;

        render.positionCount = points.Length;
        render.SetPositions(points);

        return go;
    }

    /// <summary>
    /// Replaces drawer's mesh with a flat quad centred on cPoint. Its length z runs along dir, and
    /// its width x runs along dir rotated 90 degrees about Y. The drawer must already carry a
    /// MeshFilter.
    /// </summary>
    public static void DrawRect(GameObject drawer,Vector3 cPoint, Vector3 dir, float x, float z)
{
        Vector3 v = (Quaternion.AngleAxis(90, new Vector3(0, 1, 0))) * dir;
        // p1 is the corner half a width and half a length back from the centre. The other three
        // corners are offset from it. Triangles (0,1,2) and (2,1,3) share the p2 to p3 diagonal.
        Vector3 p1 = cPoint - v * x * 0.5f - dir * z * 0.5f;
        Vector3 p2 = p1 + dir * z;
        Vector3 p3 = p1 + v * x;
        Vector3 p4 = p2 + v * x;
        Vector3[] vers = new Vector3[] { p1, p2, p3, p4 };
        int[] indexs = new int[] { 0, 1, 2, 2, 1, 3 };
        Mesh mesh = new Mesh();
        mesh.vertices = vers;
        mesh.triangles = indexs;
        MeshFilter filter = drawer.GetComponent<MeshFilter>();
        filter.mesh = mesh;
    }

    /// <summary>
    /// Builds a fan mesh of 8 triangles around fanPos. It has 10 vertices: the centre, then 9 rim
    /// points that sweep from -angle/2 to +angle/2 in steps of angle/8 about Y.
    /// </summary>
    public static void DrawFan(GameObject drawer, Vector3 fanPos,  Vector3 dir, float r, float angle)
    {
        int pNum = 8;
        int vNum = pNum + 2;
        Vector3[] vers = new Vector3[vNum];
        vers[0] = fanPos;
        float tmpAngle = angle * 0.5f;
        Vector3 end = Quaternion.AngleAxis(-tmpAngle, new Vector3(0, 1, 0)) * dir;
        Vector3 leftP = fanPos + end * r;
        vers[1] = leftP; 
        float cuAngle = angle / pNum; 
        for (int i = 0; i < pNum; i++)
        {
            end = Quaternion.AngleAxis(cuAngle, new Vector3(0, 1, 0)) * end;
            leftP = fanPos + end * r;
            vers[2 + i] = leftP; 
        }

        int[] indexs = new int[pNum * 3];
        // Each pass emits (tmpV, tmpV+1, 0) and then steps back one, so triangle i is (i+1, i+2,
        // 0). For example, i = 0 gives 1,2,0 and the last gives 8,9,0.
        int tmpV = 1; 
        for (int i = 0; i < pNum; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (j == 2)
                {
                    indexs[i * 3 + j] = 0;
                    tmpV -= 1;
                }
                else
                {
                    indexs[i * 3 + j] = tmpV;
                    tmpV++;
                }
            }
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vers;
        mesh.triangles = indexs;
        MeshFilter filter = drawer.GetComponent<MeshFilter>();
        filter.mesh = mesh;
    }

    /// <summary>
    /// Builds a 36-slice disc of 10-degree slices. Its 37 vertices are the centre and 36 rim
    /// points, the first offset by -5 degrees from dir.
    /// </summary>
    public static void DrawCircle(GameObject drawer,Vector3 circlePos, Vector3 dir, float r)
    {
        int pNum = 36;
        int back = 360 / pNum;
        Vector3[] vers = new Vector3[pNum + 1];
        vers[0] = circlePos;
        float tmpAngle = back * 0.5f;
        Vector3 end = Quaternion.AngleAxis(-tmpAngle, new Vector3(0, 1, 0)) * dir;
        Vector3 leftP = circlePos + end * r;
        vers[1] = leftP;
        for (int i = 0; i < pNum - 1; i++)
        {
            end = Quaternion.AngleAxis(back, new Vector3(0, 1, 0)) * end;
            leftP = circlePos + end * r;
            vers[2 + i] = leftP;
        }

        int[] indexs = new int[pNum * 3];
        int tmpV = 1;
        for (int i = 0; i < pNum; i++)
        {
            for (int j = 0; j < 3; j++)
            {
                if (j == 2)
                {
                    indexs[i * 3 + j] = 0;
                    tmpV -= 1;
                }
                else
                {
                    // Same index pattern as DrawFan, but the last slice would point past the final
                    // vertex. Index 1 is used instead, so slice 35 becomes (36, 1, 0) and closes
                    // the ring.
                    if(tmpV < vers.Length)
                    {
                        indexs[i * 3 + j] = tmpV;
                        tmpV++;
                    }
                    else
                    {
                        indexs[i * 3 + j] = 1;
                    }
                }
            }
        }

        Mesh mesh = new Mesh();
        mesh.vertices = vers;
        mesh.triangles = indexs;
        MeshFilter filter = drawer.GetComponent<MeshFilter>();
        filter.mesh = mesh;
    }

    /// <summary>
    /// Replaces every occurrence of each listed word with the same number of asterisks. For
    /// example, "bad" becomes "***". Words are processed in list order, so a word masked earlier
    /// can hide a later match.
    /// </summary>
    public static string CheckKeyword(string strText, List<string> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (strText.Contains(list[i]))
            {
                int length = list[i].Length;
                string xText = string.Empty;
                for (int j = 0; j < length; ++j)
                {
                    xText += "*";
                }
                strText = strText.Replace(list[i], xText);
            }
        }
        return strText;
    }

    /// <summary>
    /// Returns false as soon as any listed word occurs as a substring. An empty list returns true.
    /// </summary>
    public static bool IsLegitimate(string strText, List<string> list)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (strText.Contains(list[i]))
            {
                return false;
            }
        }

        return true;
    }

    public static Color GetColor(int type)
    {
        // Types 1 to 5 map to fixed colors. Any other value returns white, as type 1 does.
        switch (type)
        {
            case 1:
                return new Color(1f, 1f, 1f);
            case 2:
                return new Color(0.317f, 0.831f, 0.000f);
            case 3:
                return new Color(0.000f, 0.701f, 0.988f);
            case 4:
                return new Color(0.862f, 0.576f, 0.000f);
            case 5:
                return new Color(0.905f, 0.086f, 0.858f);
            default:
                return Color.white;
        }
    }

    public static void SetColorForText(int type, ref string str)
    {
        // Built in two passes. The first Format fills only the hex, and the {0} appended
        // afterwards receives str. For example, type 2 and "Hi" give
        // "<color=#51CA00FF>Hi</color>".
        string color = "<color=#{0}>";
        switch (type)
        {
            case 1:
                color = string.Format(color, "FFFFFFFF");
                break;
            case 2:
                color = string.Format(color, "51CA00FF");
                break;
            case 3:
                color = string.Format(color, "00B3FEFF");
                break;
            case 4:
                color = string.Format(color, "DC9300FF");
                break;
            case 5:
                color = string.Format(color, "E716DBFF");
                break;
            default:
                color = string.Format(color, "FFFFFFFF");
                break;
        }
        //处理好开始标签，开始拼接不可变部分
        color += "{0}</color>";

        str = string.Format(color, str);
    }

    public static Color GetColorForChat(int type)
    {
        switch (type)
        {
            case 1:
                return new Color(1f, 1f, 1f);
            case 2:
                return new Color(0.223f, 0.843f, 1);
            case 3:
                return new Color(0.862f, 0.576f, 0.000f);
            case 4:
                return new Color(0.509f, 1.038f, 0.149f);
            case 5:
                return new Color(1, 0.349f, 0.149f);
            default:
                return Color.white;
        }
	}
		
	/// <summary>
	/// Count 3 formats hh:mm:ss. Any other Count gives mm:ss with minutes left uncapped. For
	/// example, 3725 seconds gives "01:02:05" with Count 3 and "62:05" otherwise.
	/// </summary>
	public static string GetCountDown(int Sec,int Count)
	{
		string str = string.Empty;
		int time = Sec;
	//表示含小时
		if(Count==3)
		{
			int hour = time/3600;
			str += ShowTwoDigitNumber(hour) + ":";
			time %=3600;
		}
		int minute = time/60;
		str += ShowTwoDigitNumber(minute) + ":";
		time %= 60;
		str += ShowTwoDigitNumber(time);
		return str;
	}
	
	
	
	public static string ShowTwoDigitNumber(int number)
	{
		// Pads values below 10 with a leading zero. For example, 7 gives "07".
		if(number < 10)
			return "0" + number;
		else
			return number.ToString();
	}
	
	public static bool  CheckAcctPwdValid(string str)
	{
		// Accepts a letter followed by 3 to 12 letters or digits, 4 to 13 characters in all, in
		// either case.
		Regex regex = new Regex(@"^[a-z][a-z0-9]{3,12}$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		return regex.IsMatch(str);
	}
	
	public static bool  CheckPwdValid(string str)
	{
		// Accepts 4 to 12 letters or digits in either case.
		Regex regex = new Regex(@"^[a-z0-9]{4,12}$", RegexOptions.Singleline | RegexOptions.IgnoreCase);
		return regex.IsMatch(str);
	}
}
