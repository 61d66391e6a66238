/*
 * Collects the outcome of one merge run as mutable state: counts of total, merged, skipped,
 * duplicate and changed files, errors, warnings and lines, a revision number, source and target
 * paths, a status text, a completion flag and optional start and end times. Every scalar is a
 * plain settable property, so callers update them directly and in any order. The item and message
 * lists are created once and exposed by reference, so callers add to them but cannot replace them.
 */
using System;
using System.Collections.Generic;

public sealed class MergeReport
{
    private int totalFiles = 0;
    private int mergedFiles = 0;
    private int skippedFiles = 0;
    private int errorCount = 0;
    private int warningCount = 0;
    private int lineCount = 0;
    private int duplicateCount = 0;
    private int changeCount = 0;
    private int revision = 0;
    private string sourcePath = string.Empty;
    private string targetPath = string.Empty;
    private string status = string.Empty;
    private bool isCompleted = false;
    private DateTime? startTime = null;
    private DateTime? endTime = null;
    private readonly List<MergeItem> items = new List<MergeItem>();
    private readonly List<MergeMessage> messages = new List<MergeMessage>();

    public int TotalFiles { get => totalFiles; set => totalFiles = value; }
    public int MergedFiles { get => mergedFiles; set => mergedFiles = value; }
    public int SkippedFiles { get => skippedFiles; set => skippedFiles = value; }
    public int ErrorCount { get => errorCount; set => errorCount = value; }
    public int WarningCount { get => warningCount; set => warningCount = value; }
    public int LineCount { get => lineCount; set => lineCount = value; }
    public int DuplicateCount { get => duplicateCount; set => duplicateCount = value; }
    public int ChangeCount { get => changeCount; set => changeCount = value; }
    public int Revision { get => revision; set => revision = value; }
    public string SourcePath { get => sourcePath; set => sourcePath = value; }
    public string TargetPath { get => targetPath; set => targetPath = value; }
    public string Status { get => status; set => status = value; }
    public bool IsCompleted { get => isCompleted; set => isCompleted = value; }
    public DateTime? StartTime { get => startTime; set => startTime = value; }
    public DateTime? EndTime { get => endTime; set => endTime = value; }
    /// <summary>
    /// Both flags read the counters, not the Messages list, so adding an error message without
    /// raising ErrorCount leaves HasErrors false.
    /// </summary>
    public bool HasErrors => ErrorCount > 0;
    public bool HasWarnings => WarningCount > 0;
    public List<MergeItem> Items => items;
    public List<MergeMessage> Messages => messages;
}
