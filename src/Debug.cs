/*
 * Code in the global namespace that writes Debug resolves to this class and not UnityEngine.Debug,
 * because a type declared in that namespace is found before types imported by using directives.
 * The two properties forward straight to UnityEngine.Debug. Every logging and drawing method has
 * an empty body and carries Conditional("MUTE_LOG"), so when the symbol is absent the compiler
 * removes the calls. When the symbol is defined, the calls compile against these empty bodies.
 */
using System.Diagnostics;

/// Our own Debug class to temporary remove all Debug.Log etc...
/// Note: Change => Player Settings => Other Settings => Scripting Define Symbols = MUTE_LOG
/// Note: The class name is coincidentally the same as UnityEngine.Debug, it is intentional.
public class Debug
{
	/// <summary>
	/// Both the getter and the setter pass through to UnityEngine.Debug, so this property still
	/// works with or without the symbol.
	/// </summary>
	public static bool developerConsoleVisible
	{
		get { return UnityEngine.Debug.developerConsoleVisible;  }
		set { UnityEngine.Debug.developerConsoleVisible = value; }
	}

	public static bool isDebugBuild { get { return UnityEngine.Debug.isDebugBuild; } }
	

	[Conditional("MUTE_LOG")]
	public static void Break()
	{
	}

	[Conditional("MUTE_LOG")]
	public static void ClearDeveloperConsole()
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DebugBreak()
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration, bool depthTest)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration, bool depthTest)
	{
	}

	/// <summary>
	/// When the call is removed, its argument expressions are not evaluated either, so
	/// Debug.Log(BuildText()) never calls BuildText.
	/// </summary>
	[Conditional("MUTE_LOG")]
	public static void Log(object message)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogError(object message)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogException(System.Exception exception)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogException(System.Exception exception, UnityEngine.Object context)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogWarning(object message)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}

	/// <summary>
	/// The format argument is typed as object, not string, and no formatting happens in any of
	/// these variants.
	/// </summary>
	[Conditional("MUTE_LOG")]
	public static void LogFormat(object message, params object[] contexts)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogWarningFormat(object message, params object[] contexts)
	{
	}

	[Conditional("MUTE_LOG")]
	public static void LogErrorFormat(object message, params object[] contexts)
	{
	}
}
