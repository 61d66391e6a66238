/*
 * Holds a small window with a message label and a progress bar, which is public so other code can
 * set its value.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public class ProgressForm : Form
{
    private IContainer components;
    private Panel mainPanel;
    private Label messageLabel;
    private Panel progressPanel;
    public ProgressBar progressBar;
}
