/*
 * These xUnit tests drive the merge engine and the WinForms windows directly, reading private
 * fields and calling private methods through reflection. Temporary folders hold versioned copies
 * of a small sectioned text, written in code page 1252 with increasing timestamps. Helpers pump
 * the message loop, so timers, dialogs and background work can finish on the test thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class Tests
{
    /// <summary>
    /// Finds instance or static fields by name, public or not; a misspelled name fails with a null
    /// reference.
    /// </summary>
    static T F<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(o);
    static void Call(object o, string name) => o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, null);
    static readonly Encoding Cp1252 = Encoding.GetEncoding(1252);

    /// <summary>
    /// Posts from forms come back to the test thread, where Pump's DoEvents runs them.
    /// </summary>
    public Tests() => SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());

    static void Pump(Func<bool> done)
    {
        // Polls up to 500 times at 20 ms, about ten seconds, before the assert fails.
        for (int i = 0; i < 500 && !done(); i++) { Application.DoEvents(); Thread.Sleep(20); }
        Assert.True(done());
    }

    // Hands each dialog that the action waits in to the handler.
    static void InDialog(Action action, Action<Form> handle)
    {
        bool seen = false;
        var timer = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
        // The ticks run inside the blocking dialog's own message loop, so the handler can act on
        // any visible owned form; seen proves at least one appeared.
        timer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Owner != null && f.Visible).ToList().ForEach(f => { seen = true; handle(f); });
        action();
        timer.Dispose();
        Assert.True(seen);
    }

    static string Folder(params string[] names)
    {
        string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        // The first file gets the older text and every later file the newer one, which drops
        // old=x, changes color, adds new=y and an accented comment line.
        var texts = new[] { "top\r\n; base\r\n[main]\r\nname=one\r\ncolor=red\r\nold=x\r\n", "top\r\n[main]\r\nname=one\r\n// bleu é\r\ncolor=blue\r\nnew=y\r\n" };
        for (int i = 0; i < names.Length; i++)
        {
            string path = Path.Combine(root, names[i]);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, texts[Math.Min(i, 1)], Cp1252);
            // Each file is one day newer than the previous, so the merge order follows the
            // argument order.
            File.SetLastWriteTime(path, new DateTime(2026, 1, 1).AddDays(i));
        }
        return root;
    }

    /// <summary>
    /// Name is the bare file name, so same-named files in different subfolders group together.
    /// </summary>
    static List<SourceFile> Files(string root) => Directory.GetFiles(root, "*", SearchOption.AllDirectories).Select(p => new SourceFile { Path = p, Name = Path.GetFileName(p), LastWriteTime = File.GetLastWriteTime(p) }).ToList();

    [Fact]
    public void StartShowsSplashThenMainWindow()
    {
        Application.Run(new SplashForm());
        var form = new MainForm();
        Assert.Same(form, F<MainForm>(form, "instance"));
        Assert.Equal("TalbeBex ICS Merge Tool 1.0.0.0", form.Text);
    }

    [Fact]
    public void MergeFollowsTheRulesAndFillsTheReport()
    {
        string root = Folder("v1/a.ics", "v2/a.ics", "v3/a.ics");
        // big.h and the nonexistent gone.h account for the single skipped warning and the single
        // error asserted below.
        File.WriteAllText(root + "/big.h", new string('x', 1048577));
        var files = Files(root);
        files.Add(new SourceFile { Path = root + "/gone.h", Name = "gone.h" });
        var report = new MergeEngine().Merge(files, root);
        var item = report.Items.Single();
        Assert.Equal("top\r\n[main]\r\n; base\r\nname=one\r\n// bleu é\r\ncolor=blue\r\nnew=y\r\n", item.Text);
        Assert.Equal((1, 1, 1), (item.Added, item.Changed, item.Removed));
        Assert.Matches("khaki\">color=blue.*\n.*lightgreen\">new=y.*\n.*lightpink\">old=x", item.Html);
        // Five files are the three a.ics copies, big.h and gone.h. v3 repeats v2's text, so it
        // counts as the duplicate.
        Assert.Equal((5, 2, 1, 1, 1, 1), (report.TotalFiles, report.MergedFiles, report.SkippedFiles, report.DuplicateCount, report.ErrorCount, report.WarningCount));
        // Three changes is Added plus Changed plus Removed, one each, and the merged text has
        // seven lines.
        Assert.Matches("Completed with errors(.|\n)*3 changes, 7 lines", F<TextBox>(new OptionsForm(report), "optionsTextBox").Text);
    }

    [Fact]
    public void MainWindowOpensScansMergesAndWatches()
    {
        string root = Folder("v1/a.ics", "v2/a.ics", "v1/b.h", "notes.txt");
        var form = new MainForm();
        form.Show();
        // Confirming before any folder is chosen is expected to raise a dialog, which is simply
        // closed.
        InDialog(() => Call(F<PathSelectionForm>(form, "pathPicker"), "Confirm"), dialog => dialog.Close());
        // The handler types root into the picker and confirms it.
        InDialog(() => Call(form, "OpenSources"), dialog => { F<TextBox>(dialog, "folderTextBox").Text = root; Call(dialog, "Confirm"); });
        Assert.Equal(root, PathSelectionForm.DefaultPath);
        Pump(() => form.versionLabel.Text == "1");
        // notes.txt is not among the three files counted.
        Assert.StartsWith("3 of 3 merged, 2 items, 3 changes", form.countLabel.Text);
        Assert.Equal(2, F<FlowLayoutPanel>(form, "infoFlowPanel").Controls.Count);
        // Changing a source file is expected to trigger a rescan that raises the version to 2.
        File.AppendAllText(root + "/v1/b.h", "d");
        Pump(() => form.versionLabel.Text == "2");
    }

    [Fact]
    public void ExportWritesCheckedItemsAndSkipsOthers()
    {
        var engine = new MergeEngine();
        engine.Merge(Files(Folder("v1/a.ics", "v2/a.ics", "b.h")), "");
        var form = new ExportOptionsForm(engine);
        form.Show();
        // Exporting without an output folder is expected to raise a dialog.
        InDialog(() => Call(form, "StartExport"), dialog => dialog.Close());
        string output = Folder();
        F<TextBox>(form, "outputTextBox").Text = output;
        F<TreeView>(form, "fileTreeView").Nodes.Cast<TreeNode>().First(n => n.Text == "b.h").Checked = false;
        Action export = () => { Call(form, "StartExport"); Pump(() => !F<bool>(form, "isRunning")); };
        export();
        // The accented letter must be written as its single code page 1252 byte.
        Assert.Contains((byte)0xE9, File.ReadAllBytes(output + "/a.ics"));
        Assert.False(File.Exists(output + "/b.h"));
        // Re-exporting unchanged output writes nothing and skips the already current a.ics.
        export();
        Assert.Equal("0 written, 1 skipped to " + output, F<Label>(form, "resultLabel").Text);
        F<CheckBox>(form, "dateFilterCheckBox").Checked = true;
        // A start date of tomorrow filters out every item.
        F<DateTimePicker>(form, "fromDatePicker").Value = DateTime.Today.AddDays(1);
        export();
        Assert.Equal("0 written, 0 skipped to " + output, F<Label>(form, "resultLabel").Text);
    }

    [Fact]
    public void AboutShowsLicenceAndMachine()
    {
        var about = new AboutForm();
        // No licence is present in the test environment.
        Assert.Equal(("Not licensed", Environment.MachineName), (F<Label>(about, "licenseLabel").Text, F<Label>(about, "machineLabel").Text));
    }
}
