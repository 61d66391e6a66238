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
        components = new Container();
        Text = "Report";
        ClientSize = new Size(600, 420);
        StartPosition = FormStartPosition.CenterParent;
        headerPanel = new Panel { Dock = DockStyle.Top, Height = 28 };
        headerPanel.Controls.Add(titleLabel = new Label { Dock = DockStyle.Fill, Text = "Merge report, revision " + report.Revision, Font = new Font(Font, FontStyle.Bold) });
        var lines = new[]
        {
            "Status: " + report.Status, "Source: " + report.SourcePath, "Files: " + report.TotalFiles, "Merged: " + report.MergedFiles,
            "Skipped: " + report.SkippedFiles, "Duplicates: " + report.DuplicateCount, "Changes: " + report.ChangeCount, "Lines: " + report.LineCount,
            "Errors: " + report.ErrorCount, "Warnings: " + report.WarningCount, "Started: " + report.StartTime, "Ended: " + report.EndTime, ""
        }.Concat(report.Items.Select(i => $"{i.Name}: {i.Sources.Count} sources, {i.Added} added, {i.Changed} changed, {i.Removed} removed"))
         .Concat(report.Messages.Select(m => $"{m.Severity}: {m.Path}: {m.Text}"));
        optionsTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = string.Join("\r\n", lines) };
        textPanel = new Panel { Dock = DockStyle.Fill };
        textPanel.Controls.Add(optionsTextBox);
        contentPanel = new Panel { Dock = DockStyle.Fill };
        contentPanel.Controls.Add(textPanel);
        closeButton = new Button { Dock = DockStyle.Fill, Text = "Close" };
        closeButton.Click += (s, e) => Close();
        buttonPanel = new Panel { Dock = DockStyle.Right, Width = 90 };
        buttonPanel.Controls.Add(closeButton);
        spacerPanel = new Panel { Dock = DockStyle.Fill };
        footerPanel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
        footerPanel.Controls.AddRange(new Control[] { spacerPanel, buttonPanel });
        Controls.AddRange(new Control[] { contentPanel, footerPanel, headerPanel });
        CancelButton = closeButton;
    }
}
