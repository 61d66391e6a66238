/*
 * Holds the state of the main window: tab, tree, panel and label controls, two background workers,
 * a file watcher, an embedded browser and a progress bar, plus the scan bookkeeping they share.
 * Source files are kept both as a flat list and grouped by name, and a private object is kept for
 * locking. The static instance and pathPicker fields give other classes one process-wide handle on
 * the main form and the path dialog. ScanProgress carries a file list and counts, and FileDetails
 * describes one file by path, line count, size, depth and hash.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using WindowsFormsAppConverter.Properties;

public class MainForm : Form
{
    /// <summary>
    /// P/Invoke into the kernel32 SetThreadExecutionState function. The flags below are OR-ed into
    /// esFlags, and the call returns the previous state, or zero on failure.
    /// </summary>
    [DllImport("kernel32.dll")]
    public static extern uint SetThreadExecutionState(uint esFlags);

    /// <summary>
    /// The continuous flag. Combined with the system or display flag, it
    /// keeps that request in force until another call changes it.
    /// </summary>
    public const uint ExecutionContinuous = 0x80000000u;
    public const uint ExecutionSystemRequired = 1u;
    public const uint ExecutionDisplayRequired = 2u;

    public List<string> ExcludedPaths { get; set; } = new List<string>();
    public string StatusText = "";
    internal static PathSelectionForm pathPicker;
    internal static MainForm instance;
    private List<string> pendingPaths;
    private int processedCount;
    private int totalCount;
    /// <summary>
    /// Holds the same value as UpdateInterval, but as a readonly instance field.
    /// </summary>
    private readonly int refreshInterval = UpdateInterval;
    private const int UpdateInterval = 5000;
    private const int MaxPreviewLength = 64000;
    private readonly object syncRoot = new object();
    private List<SourceFile> sourceFiles = new List<SourceFile>();
    /// <summary>
    /// Each key maps to a list, so several source files can share one key, and the default comparer
    /// makes keys case-sensitive.
    /// </summary>
    private readonly Dictionary<string, List<SourceFile>> filesByName = new Dictionary<string, List<SourceFile>>();

    private IContainer components;
    private FileSystemWatcher fileWatcher;
    private Panel headerPanel;
    private Panel contentPanel;
    private TabControl mainTabControl;
    private TabPage sourceTabPage;
    private TabPage targetTabPage;
    private TabPage resultTabPage;
    private TabPage previewTabPage;
    private TreeView sourceTreeView;
    private Panel sourcePanel;
    private Panel trackerPanel;
    private ProgressTracker progressTracker;
    private FlowLayoutPanel infoFlowPanel;
    private Panel infoPanel;
    private Panel statusPanel;
    private Panel targetPanel;
    private TreeView targetTreeView;
    public Label titleLabel;
    public Label pathLabel;
    public Label countLabel;
    public Label timeLabel;
    private Panel titlePanel;
    private Panel pathPanel;
    private Label pathCaptionLabel;
    private Panel countPanel;
    private Label countCaptionLabel;
    private Panel timePanel;
    private Panel timeInnerPanel;
    private Label timeCaptionLabel;
    private Panel versionPanel;
    private Label versionCaptionLabel;
    private Panel sizePanel;
    private Panel sizeInnerPanel;
    public Label versionLabel;
    private Label sizeCaptionLabel;
    private Label elapsedCaptionLabel;
    public Label sizeLabel;
    private Panel elapsedPanel;
    private Panel footerPanel;
    private BackgroundWorker scanWorker;
    public Label elapsedLabel;
    private BackgroundWorker mergeWorker;
    private Panel previewPanel;
    private Panel legendPanel;
    private TableLayoutPanel legendTable;
    private Label addedLegendLabel;
    private Label changedLegendLabel;
    private Label removedLegendLabel;
    private Panel browserPanel;
    private Panel browserContainerPanel;
    public WebBrowser previewBrowser;
    private ProgressBar mergeProgressBar;
    private Panel progressPanel;
    private readonly MergeEngine mergeEngine = new MergeEngine();
    private ProgressForm progressForm;

    public MainForm()
    {
        instance = this;
        Text = AppInfo.Title;
        Icon = Icon.FromHandle(AppResources.IconImage.GetHicon());
        ClientSize = new Size(900, 600);
        PathSelectionForm.DefaultFilter = MergeParser.Filter;
        pathPicker = new PathSelectionForm();
        headerPanel = Fill(new Label { Dock = DockStyle.Fill, Text = AppInfo.Title, Font = new Font(Font, FontStyle.Bold) });
        headerPanel.Dock = DockStyle.Top;
        sourceTreeView = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true, ShowNodeToolTips = true };
        trackerPanel = Fill(progressTracker = new ProgressTracker { Dock = DockStyle.Fill });
        trackerPanel.Dock = DockStyle.Bottom;
        sourcePanel = Fill(sourceTreeView, trackerPanel);
        targetPanel = Fill(targetTreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false });
        statusPanel = new Panel { Dock = DockStyle.Top, Height = 168 };
        statusPanel.Controls.AddRange(new Control[] { elapsedPanel = Row("Elapsed:", out elapsedCaptionLabel, out elapsedLabel), sizePanel = Row("Lines:", out sizeCaptionLabel, out sizeLabel),
            versionPanel = Row("Revision:", out versionCaptionLabel, out versionLabel), timePanel = Row("Finished:", out timeCaptionLabel, out timeLabel),
            countPanel = Row("Files:", out countCaptionLabel, out countLabel), pathPanel = Row("Path:", out pathCaptionLabel, out pathLabel), titlePanel = Row("Status:", out _, out titleLabel) });
        infoPanel = Fill(infoFlowPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true }, statusPanel);
        legendTable = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 3, Height = 24 };
        legendTable.Controls.AddRange(new Control[] { addedLegendLabel = new Label { Text = "Added", BackColor = Color.LightGreen }, changedLegendLabel = new Label { Text = "Changed", BackColor = Color.Khaki }, removedLegendLabel = new Label { Text = "Removed", BackColor = Color.LightPink } });
        previewPanel = Fill(previewBrowser = new WebBrowser { Dock = DockStyle.Fill }, legendPanel = Fill(legendTable));
        legendPanel.Dock = DockStyle.Top;
        mainTabControl = new TabControl { Dock = DockStyle.Fill };
        mainTabControl.TabPages.AddRange(new[] { sourceTabPage = new TabPage("Sources"), targetTabPage = new TabPage("Targets"), resultTabPage = new TabPage("Result"), previewTabPage = new TabPage("Preview") });
        sourceTabPage.Controls.Add(sourcePanel);
        targetTabPage.Controls.Add(targetPanel);
        resultTabPage.Controls.Add(infoPanel);
        previewTabPage.Controls.Add(previewPanel);
        footerPanel = progressPanel = Fill(mergeProgressBar = new ProgressBar { Dock = DockStyle.Fill });
        footerPanel.Dock = DockStyle.Bottom;
        var menu = new MenuStrip();
        menu.Items.Add("Open...", null, (s, e) => OpenSources());
        menu.Items.Add("Merge", null, (s, e) => StartMerge());
        menu.Items.Add("Export...", null, (s, e) => ShowModal(new ExportOptionsForm(mergeEngine)));
        menu.Items.Add("Report...", null, (s, e) => ShowModal(new OptionsForm(mergeEngine.Report)));
        menu.Items.Add("About...", null, (s, e) => ShowModal(new AboutForm()));
        menu.Items.Add("Exit", null, (s, e) => Close());
        Controls.AddRange(new Control[] { contentPanel = Fill(mainTabControl), footerPanel, headerPanel, menu });
        scanWorker = new BackgroundWorker { WorkerReportsProgress = true };
        scanWorker.DoWork += ScanWork;
        scanWorker.ProgressChanged += (s, e) =>
        {
            var scan = (ScanProgress)e.UserState;
            progressTracker.Report(processedCount = scan.ProcessedCount, totalCount = scan.FileCount, scan.FailedCount);
            progressForm.progressBar.Value = e.ProgressPercentage;
        };
        scanWorker.RunWorkerCompleted += ScanDone;
        mergeWorker = new BackgroundWorker { WorkerReportsProgress = true };
        mergeWorker.DoWork += (s, e) => e.Result = mergeEngine.Merge((List<SourceFile>)e.Argument, string.Join(";", pendingPaths), mergeWorker.ReportProgress);
        mergeWorker.ProgressChanged += (s, e) => mergeProgressBar.Value = e.ProgressPercentage;
        mergeWorker.RunWorkerCompleted += MergeDone;
        fileWatcher = new FileSystemWatcher { IncludeSubdirectories = true, SynchronizingObject = this };
        FileSystemEventHandler changed = (s, e) =>
        {
            if (MergeParser.IsSupported(e.FullPath)) StartScan();
        };
        fileWatcher.Created += changed;
        fileWatcher.Changed += changed;
        fileWatcher.Deleted += changed;
        fileWatcher.Renamed += (s, e) => changed(s, e);
        sourceTreeView.AfterCheck += (s, e) =>
        {
            if (e.Action == TreeViewAction.Unknown || e.Node.Checked) return;
            ExcludedPaths.AddRange(e.Node.Nodes.Count > 0 ? e.Node.Nodes.Cast<TreeNode>().Select(n => n.Text) : new[] { e.Node.Text });
            StartScan();
        };
        targetTreeView.AfterSelect += (s, e) =>
        {
            var html = ((MergeItem)e.Node.Tag).Html;
            previewBrowser.DocumentText = html.Length > MaxPreviewLength ? html.Substring(0, MaxPreviewLength) : html;
        };
    }

    private static Panel Fill(params Control[] controls)
    {
        var panel = new Panel { Dock = DockStyle.Fill, Height = 24 };
        panel.Controls.AddRange(controls);
        return panel;
    }

    private static Panel Row(string caption, out Label captionLabel, out Label valueLabel)
    {
        var row = Fill(valueLabel = new Label { Dock = DockStyle.Fill, AutoEllipsis = true }, captionLabel = new Label { Dock = DockStyle.Left, Text = caption });
        row.Dock = DockStyle.Top;
        return row;
    }

    private void ShowModal(Form dialog)
    {
        using (dialog) dialog.ShowDialog(this);
    }

    private void OpenSources()
    {
        if (pathPicker.ShowDialog(this) != DialogResult.OK) return;
        pendingPaths = pathPicker.SelectedPaths;
        ExcludedPaths.Clear();
        fileWatcher.EnableRaisingEvents = false;
        if (Directory.Exists(pathPicker.SelectedPath))
        {
            fileWatcher.Path = pathPicker.SelectedPath;
            fileWatcher.EnableRaisingEvents = true;
        }
        StartScan();
    }

    private void StartScan()
    {
        if (scanWorker.IsBusy || pendingPaths == null) return;
        SetThreadExecutionState(ExecutionContinuous | ExecutionSystemRequired);
        progressForm = new ProgressForm("Scanning " + string.Join(";", pendingPaths));
        progressForm.Show(this);
        scanWorker.RunWorkerAsync(new List<string>(pendingPaths));
    }

    private void ScanWork(object sender, DoWorkEventArgs e)
    {
        var excluded = new HashSet<string>(ExcludedPaths);
        var found = new List<Tuple<string, string>>();
        foreach (var path in (List<string>)e.Argument)
        {
            bool folder = Directory.Exists(path);
            string root = (folder ? path : Path.GetDirectoryName(path)).TrimEnd('/', '\\');
            var files = folder ? Directory.GetFiles(path, "*", SearchOption.AllDirectories) : new[] { path };
            found.AddRange(files.Where(f => MergeParser.IsSupported(f) && !excluded.Contains(f)).Select(f => Tuple.Create(root, f)));
        }
        var scan = new ScanProgress { Files = new List<SourceFile>(), FileCount = found.Count };
        foreach (var (root, file) in found)
        {
            try
            {
                string text = MergeParser.Read(file);
                var details = new FileDetails { Path = file, LineCount = MergeParser.Lines(text).Length, Size = (int)new FileInfo(file).Length, Depth = file.Substring(root.Length).Count(c => c == '/' || c == '\\') - 1, Hash = MergeParser.Hash(text) };
                scan.Files.Add(new SourceFile { Path = file, Name = Path.GetFileName(file), LastWriteTime = File.GetLastWriteTime(file), Details = details.ToString() });
            }
            catch (Exception)
            {
                scan.FailedCount++;
            }
            scan.ProcessedCount++;
            scanWorker.ReportProgress(scan.ProcessedCount * 100 / scan.FileCount, scan);
        }
        e.Result = scan;
    }

    private void ScanDone(object sender, RunWorkerCompletedEventArgs e)
    {
        SetThreadExecutionState(ExecutionContinuous);
        progressForm.Close();
        if (e.Error != null) { MessageBox.Show(this, e.Error.Message, AppInfo.Title); return; }
        var scan = (ScanProgress)e.Result;
        progressTracker.Report(scan.ProcessedCount, scan.FileCount, scan.FailedCount);
        lock (syncRoot)
        {
            sourceFiles = scan.Files;
            filesByName.Clear();
            foreach (var file in sourceFiles)
            {
                if (!filesByName.TryGetValue(file.Name, out var list)) filesByName[file.Name] = list = new List<SourceFile>();
                list.Add(file);
            }
        }
        sourceTreeView.Nodes.Clear();
        foreach (var pair in filesByName)
        {
            var node = sourceTreeView.Nodes.Add(pair.Key);
            node.Checked = true;
            node.Nodes.AddRange(pair.Value.Select(f => new TreeNode(f.Path) { ToolTipText = f.Details, Checked = true }).ToArray());
        }
        sourceTreeView.ExpandAll();
        StartMerge();
    }

    private void StartMerge()
    {
        if (mergeWorker.IsBusy || sourceFiles.Count == 0) return;
        SetThreadExecutionState(ExecutionContinuous | ExecutionSystemRequired);
        lock (syncRoot) mergeWorker.RunWorkerAsync(new List<SourceFile>(sourceFiles));
    }

    private void MergeDone(object sender, RunWorkerCompletedEventArgs e)
    {
        SetThreadExecutionState(ExecutionContinuous);
        if (e.Error != null) { MessageBox.Show(this, e.Error.Message, AppInfo.Title); return; }
        var report = (MergeReport)e.Result;
        StatusText = titleLabel.Text = report.Status;
        pathLabel.Text = report.SourcePath;
        countLabel.Text = $"{report.MergedFiles} of {report.TotalFiles} merged, {report.Items.Count} items, {report.ChangeCount} changes, {report.SkippedFiles} skipped, {report.DuplicateCount} duplicates";
        timeLabel.Text = report.EndTime.ToString();
        versionLabel.Text = report.Revision.ToString();
        sizeLabel.Text = report.LineCount.ToString();
        elapsedLabel.Text = $"{(report.EndTime - report.StartTime)?.TotalSeconds:0.00} s";
        targetTreeView.Nodes.Clear();
        infoFlowPanel.Controls.Clear();
        foreach (var item in report.Items)
        {
            targetTreeView.Nodes.Add(new TreeNode(item.Name) { Tag = item });
            infoFlowPanel.Controls.Add(new PropertyPanel { Caption = item.Name, Subtitle = string.Join(", ", item.Sources), Description = $"{item.Added} added, {item.Changed} changed, {item.Removed} removed", Footer = item.LastWriteTime.ToString() });
        }
        mergeProgressBar.Value = 100;
    }

    private sealed class ScanProgress
    {
        private List<SourceFile> files;
        private int fileCount;
        private int processedCount;
        private int failedCount;

        public List<SourceFile> Files { get => files; set => files = value; }
        public int FileCount { get => fileCount; set => fileCount = value; }
        public int ProcessedCount { get => processedCount; set => processedCount = value; }
        public int FailedCount { get => failedCount; set => failedCount = value; }
    }

    private sealed class FileDetails
    {
        private string path;
        private int lineCount;
        private int size;
        private int depth;
        private string hash;

        public string Path { get => path; set => path = value; }
        public int LineCount { get => lineCount; set => lineCount = value; }
        public int Size { get => size; set => size = value; }
        public int Depth { get => depth; set => depth = value; }
        public string Hash { get => hash; set => hash = value; }

        public override string ToString() => $"{Path}\nLines: {LineCount}\nSize: {Size} bytes\nDepth: {Depth}\nHash: {Hash}";
    }
}

/// <summary>
/// Static holder for a title that starts empty, and a version text that stays null until assigned.
/// </summary>
public static class AppInfo
{
    public static string Title { get; set; } = "";
    private const string ProductName = "TalbeBex ICS Merge Tool";
    private static string versionText;

    static AppInfo()
    {
        versionText = typeof(AppInfo).Assembly.GetName().Version.ToString();
        Title = ProductName + " " + versionText;
    }

    public static string Product => ProductName;
    public static string Version => versionText;
}
