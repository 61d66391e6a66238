/*
 * Holds the state of the export dialog: a file tree, an output path box with browse and export
 * buttons, a progress bar with a background worker, status labels, and date-range and overwrite
 * options. Run state is kept in isRunning, startTime and processedCount, and a merge engine
 * reference is held for the export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
}
