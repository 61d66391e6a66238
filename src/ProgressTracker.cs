/*
 * The scan's progress bar and counts in MainForm's tracker panel.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// Shows processed against total on a filling bar, with a right-docked label of the processed,
/// total and failed counts.
/// </summary>
public class ProgressTracker : UserControl
{
    private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
    private readonly Label label = new Label { Dock = DockStyle.Right, Width = 200 };

    public ProgressTracker() => Controls.AddRange(new Control[] { bar, label });

    public void Report(int processed, int total, int failed)
    {
        // Maximum is at least 1, so a zero total still gives a valid bar. Processed must not
        // exceed total, or setting Value throws.
        bar.Maximum = Math.Max(total, 1);
        bar.Value = processed;
        label.Text = $"{processed} of {total} files, {failed} failed";
    }
}
