/*
 * Holds the state of the export dialog: a file tree, an output path box with browse and export
 * buttons, a progress bar with a background worker, status labels, and date-range and overwrite
 * options. Run state is kept in isRunning, startTime and processedCount, and a merge engine
 * reference is held for the export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

public class ExportOptionsForm : Form
{
    /// <summary>
    /// Has no initializer, so it is null until a caller assigns a list.
    /// </summary>
    public List<string> ExcludedFiles { get; set; }
    public string OutputPath;
    private List<string> selectedFiles;
    private MergeEngine mergeEngine;
    private bool isRunning;
    private DateTime startTime;
    private int processedCount;
    private const int RetryCount = 10;
    private const int BatchSize = 50;
    private const int RefreshInterval = 5000;
    private const string AppTitle = "TalbeBex ICS Merge Tool";

    private IContainer components;
    private Panel treePanel;
    private TreeView fileTreeView;
    private Panel outputPanel;
    private Button browseButton;
    private TextBox outputTextBox;
    private Button exportButton;
    private Panel headerPanel;
    private Label titleLabel;
    private Label subtitleLabel;
    private Panel progressPanel;
    private Panel progressBarPanel;
    private ProgressBar exportProgressBar;
    private BackgroundWorker exportWorker;
    private Panel statusPanel;
    private Label statusLabel;
    private Label countLabel;
    private Label elapsedLabel;
    private Label fileLabel;
    private Label resultLabel;
    private Panel optionsPanel;
    private Panel dateFromPanel;
    private Panel dateToPanel;
    private Label optionsLabel;
    private CheckBox dateFilterCheckBox;
    private CheckBox overwriteCheckBox;
    private Label fromLabel;
    private DateTimePicker fromDatePicker;
    private Label toLabel;
    private DateTimePicker toDatePicker;

    public ExportOptionsForm(MergeEngine engine)
    {
        mergeEngine = engine;
        Text = "Export";
        ClientSize = new Size(560, 420);
        fileTreeView = new TreeView { Dock = DockStyle.Fill, CheckBoxes = true };
        foreach (var item in engine.Report.Items) fileTreeView.Nodes.Add(new TreeNode(item.Name) { Tag = item, Checked = true });
        outputPanel = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 90 };
        outputPanel.Controls.AddRange(new Control[] { outputTextBox = new TextBox { Width = 360 }, browseButton = new Button { Text = "..." }, exportButton = new Button { Text = "Export" },
            overwriteCheckBox = new CheckBox { Text = "Overwrite" }, dateFilterCheckBox = new CheckBox { Text = "Date filter" },
            fromDatePicker = new DateTimePicker(), toDatePicker = new DateTimePicker() });
        outputTextBox.TextChanged += (s, e) => OutputPath = outputTextBox.Text;
        browseButton.Click += (s, e) =>
        {
            using (var dialog = new FolderBrowserDialog())
                if (dialog.ShowDialog(this) == DialogResult.OK) outputTextBox.Text = dialog.SelectedPath;
        };
        exportButton.Click += (s, e) => StartExport();
        statusPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 90, FlowDirection = FlowDirection.TopDown };
        statusPanel.Controls.AddRange(new Control[] { statusLabel = new Label { Text = "Ready" }, countLabel = new Label(), elapsedLabel = new Label(), fileLabel = new Label { Width = 540 }, resultLabel = new Label { Width = 540 } });
        Controls.AddRange(new Control[] { fileTreeView, outputPanel, exportProgressBar = new ProgressBar { Dock = DockStyle.Bottom }, statusPanel });
        exportWorker = new BackgroundWorker { WorkerReportsProgress = true };
        exportWorker.DoWork += ExportWork;
        exportWorker.ProgressChanged += (s, e) =>
        {
            exportProgressBar.Value = e.ProgressPercentage;
            countLabel.Text = $"{processedCount} files written";
            elapsedLabel.Text = $"Elapsed: {(DateTime.Now - startTime).TotalSeconds:0.0} s";
            fileLabel.Text = (string)e.UserState;
        };
        exportWorker.RunWorkerCompleted += (s, e) =>
        {
            isRunning = false;
            exportButton.Enabled = true;
            statusLabel.Text = e.Error == null ? "Finished" : "Failed";
            resultLabel.Text = e.Error?.Message ?? $"{processedCount} written, {e.Result} skipped to {OutputPath}";
        };
    }

    private void StartExport()
    {
        if (string.IsNullOrWhiteSpace(OutputPath))
        {
            MessageBox.Show(this, "Choose an output folder.", AppTitle);
            return;
        }
        var nodes = fileTreeView.Nodes.Cast<TreeNode>();
        ExcludedFiles = nodes.Where(n => !n.Checked).Select(n => n.Text).ToList();
        selectedFiles = nodes.Where(n => n.Checked).Select(n => n.Text).ToList();
        var items = mergeEngine.Report.Items.Where(i => selectedFiles.Contains(i.Name) && (!dateFilterCheckBox.Checked || i.LastWriteTime >= fromDatePicker.Value.Date && i.LastWriteTime < toDatePicker.Value.Date.AddDays(1))).ToList();
        isRunning = true;
        exportButton.Enabled = false;
        startTime = DateTime.Now;
        processedCount = 0;
        statusLabel.Text = "Exporting";
        exportWorker.RunWorkerAsync((items, overwriteCheckBox.Checked));
    }

    private void ExportWork(object sender, DoWorkEventArgs e)
    {
        var (items, overwrite) = ((List<MergeItem>, bool))e.Argument;
        int skipped = 0;
        Directory.CreateDirectory(OutputPath);
        for (int i = 0; i < items.Count; i++)
        {
            if (!overwrite && File.Exists(Path.Combine(OutputPath, items[i].Name))) skipped++;
            else for (int attempt = 1; ; attempt++)
            {
                try
                {
                    mergeEngine.Write(items[i], OutputPath);
                    processedCount++;
                    break;
                }
                catch (IOException) when (attempt < RetryCount)
                {
                }
            }
            if ((i + 1) % BatchSize == 0 || i == items.Count - 1) exportWorker.ReportProgress((i + 1) * 100 / items.Count, items[i].Name);
        }
        e.Result = skipped;
    }
}
