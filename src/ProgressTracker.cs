/*
 * The small control in MainForm's tracker panel: a bar and a line of text for the scan's progress.
 */
using System.Windows.Forms;

public class ProgressTracker : UserControl
{
    private readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
    private readonly Label label = new Label { Dock = DockStyle.Right, Width = 260, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

    public ProgressTracker()
    {
        Controls.AddRange(new Control[] { bar, label });
    }

    public void Report(int processed, int total, int failed)
    {
        bar.Maximum = System.Math.Max(total, 1);
        bar.Value = System.Math.Min(processed, bar.Maximum);
        label.Text = $"{processed} of {total} files, {failed} failed";
    }
}
