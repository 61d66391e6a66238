/*
 * Holds the state of the main window: tab, tree, panel and label controls, two background workers,
 * a file watcher, an embedded browser and a progress bar, plus the scan bookkeeping they share.
 * Source files are kept both as a flat list and grouped by name, and a private object is kept for
 * locking. The static instance and pathPicker fields give other classes one process-wide handle on
 * the main form and the path dialog. ScanProgress carries a file list and counts, and FileDetails
 * describes one file by path, line, size, depth and hash.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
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
    /// 2147483648 is 0x80000000, the continuous flag. Combined with the system or display flag, it
    /// keeps that request in force until another call changes it.
    /// </summary>
    public const uint ExecutionContinuous = 2147483648u;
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
    private readonly int refreshInterval = 5000;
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
        private int lineNumber;
        private int size;
        private int depth;
        private string hash;

        public string Path { get => path; set => path = value; }
        public int LineNumber { get => lineNumber; set => lineNumber = value; }
        public int Size { get => size; set => size = value; }
        public int Depth { get => depth; set => depth = value; }
        public string Hash { get => hash; set => hash = value; }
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
}
