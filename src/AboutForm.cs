using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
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

    public AboutForm()
    {
        Text = "About";
        ClientSize = new Size(420, 300);
        mainPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
        mainPanel.Controls.Add(logoPictureBox = new PictureBox { Image = AppResources.LogoImage, Height = 50 });
        mainPanel.Controls.Add(new Label());
        Row("Product:", AppInfo.Product, out productCaptionLabel, out productNameLabel);
        Row("Version:", AppInfo.Version, out versionCaptionLabel, out versionLabel);
        Row("Licence:", LicenseState.IsLicensed ? "Licensed" : "Not licensed", out licenseCaptionLabel, out licenseLabel);
        Row("Owner:", "-", out ownerCaptionLabel, out ownerLabel);
        Row("Expires:", "-", out expiryCaptionLabel, out expiryLabel);
        Row("Machine:", Environment.MachineName, out machineCaptionLabel, out machineLabel);
        Row("Copyright:", typeof(AboutForm).Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>().Copyright, out copyrightCaptionLabel, out copyrightLabel);
        Row("Website:", "-", out websiteCaptionLabel, out websiteLabel);
        var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK };
        mainPanel.Controls.Add(okButton);
        AcceptButton = okButton;
        Controls.Add(mainPanel);
    }

    private void Row(string caption, string value, out Label captionLabel, out Label valueLabel)
    {
        mainPanel.Controls.AddRange(new Control[] { captionLabel = new Label { Text = caption }, valueLabel = new Label { Text = value, AutoSize = true } });
    }
}
