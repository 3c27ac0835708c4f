/*
 * Runs the checker as a separate process under mono, passing a folder that holds Summary.txt and
 * the rules report it names, then checks the exit code and any dialog shown. Dialog text is
 * captured from the X desktop with xdotool and xclip, so these tests need a display and both
 * tools. Passing rules are expected to give exit code 0 and no dialog. Failed rules, or a missing
 * argument, summary or readable report, are expected to give 255 and a dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public class PendingRebootCheckerTests
{
    const string Title = "ElriDex Installation Failed";

    // Writes Summary.txt naming a rules report with the given RunRuleResult elements.
    static string Folder(string results)
    {
        string folder = Path.Combine(Path.GetTempPath(), "prc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        string report = Path.Combine(folder, "report.htm");
        // The RunRuleResult elements sit inside an xml element within the HTML page, and
        // Summary.txt names the report by its full path after "Rules report file: ".
        File.WriteAllText(report, "<html><head><title>SQL Rules</title></head><xml><RunRuleResults><group>" + results + "</group></RunRuleResults></xml></html>");
        File.WriteAllText(Path.Combine(folder, "Summary.txt"), "Overall summary:\nRules report file: " + report + "\n");
        return folder;
    }

    static Process Start(params string[] args)
    {
        string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PendingRebootChecker.exe");
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args));
        info.UseShellExecute = false;
        info.EnvironmentVariables["MONO_IOMAP"] = "all";
        return Process.Start(info);
    }

    static string Tool(string name, string args)
    {
        ProcessStartInfo info = new ProcessStartInfo(name, args);
        info.UseShellExecute = false;
        info.RedirectStandardOutput = true;
        using (Process tool = Process.Start(info))
        {
            // Standard output is read to the end before WaitForExit, so the child does not block
            // on a full pipe.
            string output = tool.StandardOutput.ReadToEnd();
            tool.WaitForExit();
            return output.Trim();
        }
    }

    // Runs the checker; when its dialog appears, copies the dialog's text (Ctrl+C) and closes it with Return.
    static int Run(out string dialog, params string[] args)
    {
        dialog = null;
        using (Process process = Start(args))
        {
            // Polls for up to 300 rounds of 100 ms, about 30 seconds, and stops once the dialog is
            // captured or the process exits.
            for (int i = 0; i < 300 && dialog == null && !process.WaitForExit(100); i++)
            {
                string window = Tool("xdotool", "search --name \"" + Title + "\"");
                if (window.Length == 0) continue;
                window = window.Split('\n')[0];
                // The pauses give the window time to take the keystroke and the clipboard time to
                // hold the copied text; xclip runs under a 5 second timeout.
                Thread.Sleep(300);
                Tool("xdotool", "key --window " + window + " ctrl+c");
                Thread.Sleep(300);
                dialog = Tool("timeout", "5 xclip -o -selection clipboard");
                Tool("xdotool", "key --window " + window + " Return");
            }
            // After Return closes the dialog, the process must exit within 10 seconds.
            Assert.True(process.WaitForExit(10000));
            return process.ExitCode;
        }
    }

    [Fact]
    public void NoFailedRuleExitsZeroWithoutDialog()
    {
        string dialog;
        Assert.Equal(0, Run(out dialog, Folder("<RunRuleResult id=\"1\" result=\"Passed\" message=\"ok\"/>")));
        Assert.Null(dialog);
    }

    [Fact]
    public void FailedRulesShowTheErrorDialog()
    {
        string dialog;
        Assert.Equal(255, Run(out dialog, Folder("<RunRuleResult id=\"3\" result=\"Failed\" message=\"Must Be Set\"/>"
            + "<RunRuleResult id=\"4\" result=\"Passed\" message=\"Fine\"/><RunRuleResult id=\"5\" result=\"Failed\" message=\"Too Old\"/>")));
        Assert.Contains(Title, dialog);
        // Only failed rules are listed, numbered from 1 in report order; carriage returns are
        // removed first so the text compares the same whatever line endings the clipboard gives.
        Assert.Contains("SQL Rules resulted in : \n1.  Must Be Set\n2.  Too Old\n", dialog.Replace("\r", ""));
        Assert.DoesNotContain("Fine", dialog);
        Assert.Contains("ElriDex installation will abort now, please take corrective action(s).", dialog);
    }

    [Fact]
    public void MissingArgumentSummaryOrReportShowsTheGenericDialog()
    {
        const string Generic = "SQL Express Configuration Check Failed. ElriDex installation will abort now.";
        string dialog;
        Assert.Equal(255, Run(out dialog));
        Assert.Contains(Generic, dialog);
        // An existing but empty folder has no Summary.txt, and the last case names a report cut
        // off after its head, so no rule results can be read.
        string empty = Path.Combine(Path.GetTempPath(), "prc-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(empty);
        Assert.Equal(255, Run(out dialog, empty));
        Assert.Contains(Generic, dialog);
        string broken = Folder("");
        File.WriteAllText(Path.Combine(broken, "report.htm"), "<html><head>");
        Assert.Equal(255, Run(out dialog, broken));
        Assert.Contains(Generic, dialog);
    }
}
