/*
 * A user control that shows designer-editable text through eleven string properties, each backed
 * by a field that starts empty. Caption, subtitle, description and footer labels sit inside a
 * content panel. The Category attribute groups the properties under one heading in the designer's
 * property grid. Caption, subtitle, description and footer are shown in their labels as they are
 * set, and the panel becomes the current one when it is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public class PropertyPanel : UserControl
{
    [Category("Custom Props")]
    public string Caption { get => caption; set => captionLabel.Text = caption = value; }
    [Category("Custom Props")]
    public string Subtitle { get => subtitle; set => subtitleLabel.Text = subtitle = value; }
    [Category("Custom Props")]
    public string Description { get => description; set => descriptionLabel.Text = description = value; }
    [Category("Custom Props")]
    public string Author { get => author; set => author = value; }
    [Category("Custom Props")]
    public string Version { get => version; set => version = value; }
    [Category("Custom Props")]
    public string Notes { get => notes; set => notes = value; }
    [Category("Custom Props")]
    public string Footer { get => footer; set => footerLabel.Text = footer = value; }
    [Category("Custom Props")]
    public string Prefix { get => prefix; set => prefix = value; }
    [Category("Custom Props")]
    public string Suffix { get => suffix; set => suffix = value; }
    [Category("Custom Props")]
    public string Header { get => header; set => header = value; }
    /// <summary>
    /// Declared without new, this string Tag hides Control.Tag, so code holding the panel as a
    /// Control or UserControl reads the base object Tag instead.
    /// </summary>
    [Category("Custom Props")]
    public string Tag { get => tag; set => tag = value; }
    private string caption = "";
    private string subtitle = "";
    private string description = "";
    private string author = "";
    private string version = "";
    private string notes = "";
    private string footer = "";
    private string prefix = "";
    private string suffix = "";
    private string header = "";
    private string tag = "";
    /// <summary>
    /// Static, so one reference is shared across every PropertyPanel.
    /// </summary>
    private static PropertyPanel current;
    private System.ComponentModel.IContainer components;
    private Label captionLabel;
    private Panel contentPanel;
    private Label subtitleLabel;
    private Label descriptionLabel;
    private Label footerLabel;

    public PropertyPanel()
    {
        Size = new Size(240, 90);
        BorderStyle = BorderStyle.FixedSingle;
        contentPanel = new Panel { Dock = DockStyle.Fill };
        contentPanel.Controls.AddRange(new Control[] { footerLabel = new Label { Dock = DockStyle.Bottom }, descriptionLabel = new Label { Dock = DockStyle.Top },
            subtitleLabel = new Label { Dock = DockStyle.Top, AutoEllipsis = true }, captionLabel = new Label { Dock = DockStyle.Top, Font = new Font(Font, FontStyle.Bold) } });
        Controls.Add(contentPanel);
    }

    protected override void OnLoad(EventArgs e)
    {
        current = this;
        base.OnLoad(e);
    }
}
