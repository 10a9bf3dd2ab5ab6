/*
 * Forwards log, warning and error calls to Unity's Debug, but only while the shared static
 * isOpenLog flag is true.
 */
using UnityEngine;

public class MyDebug
{
    /// <summary>
    /// An auto-property bool starts false, so nothing is logged until a caller sets this to true.
    /// </summary>
    public static bool isOpenLog { get; set;}


	public static void Log(object message)
	{
		if(isOpenLog)
		Debug.Log(message);
	}
	
	/// <summary>
	/// Object means UnityEngine.Object here; Unity uses this context to pick out the related object
	/// in the console.
	/// </summary>
	public static void Log(object message, Object context)
	{
		if(isOpenLog)
		Debug.Log(message, context);
	}
	
	public static void LogWarning(object message)
	{
		if(isOpenLog)
		Debug.LogWarning(message);
	}
	
	public static void LogWarning(object message, Object context)
	{
		if(isOpenLog)
		Debug.LogWarning(message, context);
	}
	
	public static void LogError(object message)
	{
		if(isOpenLog)
		Debug.LogError(message);
	}
	
	public static void LogError(object message, Object context)
	{
		if(isOpenLog)
		Debug.LogError(message, context);
	}
}
