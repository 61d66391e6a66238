/*
 * Holds a small window with a message label and a progress bar, which is public so other code can
 * set its value.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public class ProgressForm : Form
{
    private IContainer components;
    private Panel mainPanel;
    private Label messageLabel;
    private Panel progressPanel;
    public ProgressBar progressBar;

    public ProgressForm(string message)
    {
        components = new Container();
        Text = AppInfo.Title;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        ControlBox = false;
        ShowInTaskbar = false;
        ClientSize = new Size(360, 80);
        messageLabel = new Label { Dock = DockStyle.Top, Height = 30, Text = message, TextAlign = ContentAlignment.MiddleLeft };
        progressBar = new ProgressBar { Dock = DockStyle.Fill };
        progressPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(0, 4, 0, 4) };
        progressPanel.Controls.Add(progressBar);
        mainPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10) };
        mainPanel.Controls.AddRange(new Control[] { progressPanel, messageLabel });
        Controls.Add(mainPanel);
    }
}
