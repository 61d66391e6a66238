/*
 * Holds the controls of a simple dialog that shows text in a text box, with a close button in a
 * footer panel.
 */
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class OptionsForm : Form
{
    private IContainer components;
    private Panel headerPanel;
    private Label titleLabel;
    private Panel contentPanel;
    private Panel textPanel;
    private TextBox optionsTextBox;
    private Panel footerPanel;
    private Panel buttonPanel;
    private Button closeButton;
    private Panel spacerPanel;

    public OptionsForm(MergeReport report)
    {
        Text = "Report";
        ClientSize = new Size(600, 420);
        var lines = new[]
        {
            $"{report.Status}, revision {report.Revision}: {report.SourcePath}",
            $"{report.TotalFiles} files, {report.MergedFiles} merged, {report.SkippedFiles} skipped, {report.DuplicateCount} duplicates",
            $"{report.ChangeCount} changes, {report.LineCount} lines, {report.ErrorCount} errors, {report.WarningCount} warnings"
        }.Concat(report.Items.Select(i => $"{i.Name}: {i.Added} added, {i.Changed} changed, {i.Removed} removed"))
         .Concat(report.Messages.Select(m => $"{m.Severity}: {m.Path}: {m.Text}"));
        optionsTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = string.Join("\r\n", lines) };
        closeButton = new Button { Dock = DockStyle.Bottom, Text = "Close" };
        closeButton.Click += (s, e) => Close();
        Controls.AddRange(new Control[] { optionsTextBox, closeButton });
    }
}
