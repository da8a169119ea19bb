/*
 * Checks LogUtil's console output. Capture swaps Console.Out and Console.Error for string writers,
 * runs the logging and returns both texts. Log goes to standard output, while warnings and errors
 * go to the error stream with a prefix. The converter passed to EnableLog formats each logged
 * object but not the leading text.
 */
using System;
using System.IO;
using BravaZa;
using UnityEngine;
using Xunit;

public class LogTests : SceneTest
{
    static (string output, string errors) Capture(Action log)
    {
        TextWriter oldOut = Console.Out, oldError = Console.Error;
        var output = new StringWriter();
        var errors = new StringWriter();
        Console.SetOut(output);
        Console.SetError(errors);
        try { log(); }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetError(oldError);
        }
        // Stripping \r lets the expected "\n" strings hold with Windows line endings too.
        return (output.ToString().Replace("\r", ""), errors.ToString().Replace("\r", ""));
    }

    [Fact]
    public void LogUtil_WritesEachFormThroughTheConverter()
    {
        var (output, errors) = Capture(() =>
        {
            LogUtil.EnableLog(true, o => "<" + o + ">");
            LogUtil.Log(1);
            LogUtil.Log("prefix", 2);
            LogUtil.LogWarning(3);
            LogUtil.LogWarning("warned", 4);
        });
        Assert.Equal("<1>\nprefix\n<2>\n", output);
        Assert.Equal("Warning: <3>\nWarning: warned\n<4>\n", errors);
    }

    [Fact]
    public void LogUtil_WhenDisabled_WritesOnlyErrors()
    {
        var (output, errors) = Capture(() =>
        {
            LogUtil.EnableLog(false, o => "<" + o + ">");
            LogUtil.Log(1);
            LogUtil.Log("prefix", 2);
            LogUtil.LogWarning(3);
            LogUtil.LogError(4);
            LogUtil.LogError("failed", 5);
        });
        Assert.Equal("", output);
        Assert.Equal("Error: <4>\nError: failed\n<5>\n", errors);
    }

    [Fact]
    public void CoordinateLigature_StartsEmpty_AndDesignCheckAnimatorChangesNothing()
    {
        var go = new GameObject("Design");
        Assert.Empty(go.AddComponent<CoordinateLigature>().coordinates);
        go.AddComponent<DesignCheckAnimator>();
        Host.Frame(1 / 60f);
        Assert.Equal(0, go.transform.childCount);
        Assert.Equal(Vector3.zero, go.transform.localPosition);
    }
}
