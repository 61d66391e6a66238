using System.ComponentModel;
using System.Windows.Forms;

public class AboutForm : Form
{
    private IContainer components;
    private Panel mainPanel;
    private Label productCaptionLabel;
    private Label productNameLabel;
    private Label versionCaptionLabel;
    private Label versionLabel;
    private Label licenseCaptionLabel;
    private Label licenseLabel;
    private Label ownerCaptionLabel;
    private Label ownerLabel;
    private Label machineCaptionLabel;
    private Label machineLabel;
    private Label expiryCaptionLabel;
    private Label expiryLabel;
    private Label copyrightCaptionLabel;
    private Label copyrightLabel;
    private Label websiteCaptionLabel;
    private Label websiteLabel;
    private Panel headerPanel;
    private Panel footerPanel;
    private Label titleLabel;
    private PictureBox logoPictureBox;
}
