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
        components = new Container();
        Text = "About";
        ClientSize = new Size(420, 300);
        StartPosition = FormStartPosition.CenterParent;
        headerPanel = new Panel { Dock = DockStyle.Top, Height = 56 };
        headerPanel.Controls.AddRange(new Control[] { titleLabel = new Label { Dock = DockStyle.Fill, Text = AppInfo.Title, Font = new Font(Font, FontStyle.Bold), TextAlign = ContentAlignment.MiddleLeft }, logoPictureBox = new PictureBox { Dock = DockStyle.Left, Width = 56, Image = AppResources.LogoImage, SizeMode = PictureBoxSizeMode.CenterImage } });
        var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(typeof(AboutForm).Assembly, typeof(AssemblyCopyrightAttribute));
        mainPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
        Row("Website:", "-", out websiteCaptionLabel, out websiteLabel);
        Row("Copyright:", copyright?.Copyright, out copyrightCaptionLabel, out copyrightLabel);
        Row("Machine:", Environment.MachineName, out machineCaptionLabel, out machineLabel);
        Row("Expires:", "-", out expiryCaptionLabel, out expiryLabel);
        Row("Owner:", "-", out ownerCaptionLabel, out ownerLabel);
        Row("Licence:", LicenseState.IsLicensed ? "Licensed" : "Not licensed", out licenseCaptionLabel, out licenseLabel);
        Row("Version:", AppInfo.Version, out versionCaptionLabel, out versionLabel);
        Row("Product:", AppInfo.Product, out productCaptionLabel, out productNameLabel);
        var okButton = new Button { Dock = DockStyle.Right, Text = "OK", DialogResult = DialogResult.OK };
        footerPanel = new Panel { Dock = DockStyle.Bottom, Height = 28 };
        footerPanel.Controls.Add(okButton);
        Controls.AddRange(new Control[] { mainPanel, footerPanel, headerPanel });
        AcceptButton = okButton;
    }

    private void Row(string caption, string value, out Label captionLabel, out Label valueLabel)
    {
        var row = new Panel { Dock = DockStyle.Top, Height = 22 };
        row.Controls.AddRange(new Control[] { valueLabel = new Label { Dock = DockStyle.Fill, Text = value }, captionLabel = new Label { Dock = DockStyle.Left, Width = 80, Text = caption } });
        mainPanel.Controls.Add(row);
    }
}
