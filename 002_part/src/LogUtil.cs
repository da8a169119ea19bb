/// <summary>
/// Sends log messages to DebugUtil, using the serializer given to EnableLog to turn each object
/// into text. Info and warning calls return early when logging is switched off, but error calls are
/// always written. The prefixed overloads put the prefix on its own line above the serialized text.
/// SerializeFunc starts null, so EnableLog must supply one before any call gets past the switch.
/// </summary>
public static class LogUtil
{
    private static bool IsEnableLog = true;

    private static System.Func<object, string> SerializeFunc = null;

    public static void EnableLog(bool isEnableLog, System.Func<object, string> serializeFunc)
    {
        IsEnableLog = isEnableLog;
        SerializeFunc = serializeFunc;
    }

    public static void Log(object obj)
    {
        if (!IsEnableLog)
        {
            return;
        }

        DebugUtil.Log(SerializeFunc(obj));
    }

    public static void Log(string prefix, object obj)
    {
        if (!IsEnableLog)
        {
            return;
        }

        // For example, the prefix "Login" gives "Login", a line break, then the object's
        // serialized text.
        DebugUtil.LogFormat("{0}\n{1}", prefix, SerializeFunc(obj));
    }

    public static void LogWarning(object obj)
    {
        if (!IsEnableLog)
        {
            return;
        }

        DebugUtil.LogWarning(SerializeFunc(obj));
    }

    public static void LogWarning(string prefix, object obj)
    {
        if (!IsEnableLog)
        {
            return;
        }

        DebugUtil.LogWarningFormat("{0}\n{1}", prefix, SerializeFunc(obj));
    }

    public static void LogError(object obj)
    {
        DebugUtil.LogError(SerializeFunc(obj));
    }

    public static void LogError(string prefix, object obj)
    {
        DebugUtil.LogErrorFormat("{0}\n{1}", prefix, SerializeFunc(obj));
    }
}
