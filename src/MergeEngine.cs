/*
 * Merges the files of each name, oldest first, into a new MergeReport per run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Groups the given files by Name, reads each group's files through MergeParser in ascending
/// LastWriteTime order, and merges the texts that are accepted into one MergeItem per name. A file
/// that fails to read counts as an error. A file that Check flags counts as skipped and warned. A
/// text whose hash was already seen under the same name counts as a duplicate. Each call builds a
/// fresh MergeReport whose Revision is one more than the current Report's and stores it in Report
/// only after the run finishes.
/// </summary>
public sealed class MergeEngine
{
    public MergeReport Report { get; private set; } = new MergeReport();

    public MergeReport Merge(List<SourceFile> files, string sourcePath, Action<int> progress = null)
    {
        // Revision chains off the previous run's report, so successive Merge calls number their
        // reports consecutively.
        var report = new MergeReport { Revision = Report.Revision + 1, SourcePath = sourcePath, TotalFiles = files.Count, StartTime = DateTime.Now };
        int done = 0;
        foreach (var group in files.GroupBy(f => f.Name))
        {
            var item = new MergeItem { Name = group.Key };
            var texts = new List<string>();
            var hashes = new HashSet<string>();
            foreach (var file in group.OrderBy(f => f.LastWriteTime))
            {
                // The percentage counts every file before it is read, so failed files still
                // advance it; e.g. the 3rd of 5 files reports 60. An empty list never enters the
                // loop, so there is no division by zero.
                progress?.Invoke(++done * 100 / files.Count);
                string text;
                try
                {
                    text = MergeParser.Read(file.Path);
                }
                catch (Exception ex)
                {
                    report.ErrorCount++;
                    report.Messages.Add(new MergeMessage { Severity = "Error", Path = file.Path, Text = ex.Message });
                    // A failed read adds nothing to Sources and is not counted as skipped or
                    // merged.
                    continue;
                }
                // The hash set is per name, so identical content under two different names is
                // merged twice, once for each name.
                string warning = MergeParser.Check(file.Path, text);
                if (warning != null)
                {
                    report.SkippedFiles++;
                    report.WarningCount++;
                    report.Messages.Add(new MergeMessage { Severity = "Warning", Path = file.Path, Text = warning });
                }
                else if (!hashes.Add(MergeParser.Hash(text))) report.DuplicateCount++;
                else
                {
                    texts.Add(text);
                    item.Sources.Add(file.Path);
                    // Files arrive oldest first, so this ends as the newest accepted file's time.
                    item.LastWriteTime = file.LastWriteTime;
                    report.MergedFiles++;
                }
            }
            // A name whose files were all failed, flagged or duplicated produces no item.
            if (texts.Count == 0) continue;
            MergeParser.Merge(item, texts);
            report.Items.Add(item);
            report.ChangeCount += item.Added + item.Changed + item.Removed;
            report.LineCount += MergeParser.Lines(item.Text).Length;
        }
        report.EndTime = DateTime.Now;
        report.IsCompleted = true;
        // Errors take precedence over warnings in the status text.
        report.Status = report.HasErrors ? "Completed with errors" : report.HasWarnings ? "Completed with warnings" : "Completed";
        // If MergeParser throws before this point, Report keeps the previous run's result.
        return Report = report;
    }

    /// <summary>
    /// The item's Name becomes the output file name inside folder.
    /// </summary>
    public void Write(MergeItem item, string folder) => MergeParser.Write(Path.Combine(folder, item.Name), item.Text);
}
