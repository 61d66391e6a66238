/*
 * Holds a dialog that offers folder or file selection by radio buttons, each with a text box and a
 * browse button. The chosen paths are exposed through public fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TreeksLicensingLibrary2.EasyIntegration;

public class PathSelectionForm : Form
{
    private IContainer components;
    public List<string> SelectedPaths;
    public string SelectedPath;
    /// <summary>
    /// Static, so one default path and filter are shared by every instance of the dialog.
    /// </summary>
    public static string DefaultPath = "";
    public static string DefaultFilter = "";
    private bool selectionConfirmed;
    private string lastPath = "";
    private Button okButton;
    private Panel mainPanel;
    private Panel folderPanel;
    private Panel folderInputPanel;
    private TextBox folderTextBox;
    private RadioButton folderRadioButton;
    private Button folderBrowseButton;
    private Label instructionLabel;
    private Panel filePanel;
    private Panel fileInputPanel;
    private Panel buttonPanel;
    private RadioButton fileRadioButton;
    private Button fileBrowseButton;
    private TextBox fileTextBox;

    public PathSelectionForm()
    {
        Text = "Open";
        ClientSize = new Size(520, 130);
        instructionLabel = new Label { Text = "Files are separated by ';'.", Width = 500 };
        mainPanel = new FlowLayoutPanel { Dock = DockStyle.Fill };
        mainPanel.Controls.AddRange(new Control[] { instructionLabel, folderRadioButton = new RadioButton { Text = "Folder", Checked = true }, folderTextBox = new TextBox { Width = 300 }, folderBrowseButton = new Button { Text = "..." },
            fileRadioButton = new RadioButton { Text = "Files" }, fileTextBox = new TextBox { Width = 300 }, fileBrowseButton = new Button { Text = "..." }, okButton = new Button { Text = "OK" } });
        Controls.Add(mainPanel);
        AcceptButton = okButton;
        folderBrowseButton.Click += (s, e) =>
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = DefaultPath })
                if (dialog.ShowDialog(this) == DialogResult.OK) folderTextBox.Text = dialog.SelectedPath;
            folderRadioButton.Checked = true;
        };
        fileBrowseButton.Click += (s, e) =>
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = DefaultFilter, InitialDirectory = DefaultPath })
                if (dialog.ShowDialog(this) == DialogResult.OK) fileTextBox.Text = string.Join(";", dialog.FileNames);
            fileRadioButton.Checked = true;
        };
        okButton.Click += (s, e) => Confirm();
    }

    private void Confirm()
    {
        bool folder = folderRadioButton.Checked;
        var paths = (folder ? new[] { folderTextBox.Text } : fileTextBox.Text.Split(';')).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        if (paths.Count == 0 || !paths.All(p => folder ? Directory.Exists(p) : File.Exists(p)))
        {
            MessageBox.Show(this, "Choose an existing path.", Text);
            return;
        }
        SelectedPaths = paths;
        SelectedPath = paths[0];
        selectionConfirmed = true;
        lastPath = SelectedPath;
        DefaultPath = folder ? SelectedPath : Path.GetDirectoryName(SelectedPath);
        DialogResult = DialogResult.OK;
    }
}
