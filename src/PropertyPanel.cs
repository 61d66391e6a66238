/*
 * A user control that shows designer-editable text through eleven string properties, each backed
 * by a field that starts empty. Caption, subtitle, description and footer labels sit inside a
 * content panel. The Category attribute groups the properties under one heading in the designer's
 * property grid. Setting a property only stores the string, and nothing here copies it to a label.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public class PropertyPanel : UserControl
{
    [Category("Custom Props")]
    public string Caption { get => caption; set => caption = value; }
    [Category("Custom Props")]
    public string Subtitle { get => subtitle; set => subtitle = value; }
    [Category("Custom Props")]
    public string Description { get => description; set => description = value; }
    [Category("Custom Props")]
    public string Author { get => author; set => author = value; }
    [Category("Custom Props")]
    public string Version { get => version; set => version = value; }
    [Category("Custom Props")]
    public string Notes { get => notes; set => notes = value; }
    [Category("Custom Props")]
    public string Footer { get => footer; set => footer = value; }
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
}
