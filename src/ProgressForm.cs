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
        Text = AppInfo.Title;
        ClientSize = new Size(360, 60);
        Controls.AddRange(new Control[] { progressBar = new ProgressBar { Dock = DockStyle.Bottom }, messageLabel = new Label { Dock = DockStyle.Fill, Text = message } });
    }
}
