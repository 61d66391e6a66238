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
        components = new Container();
        Text = "Open";
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        MaximizeBox = MinimizeBox = false;
        ClientSize = new Size(520, 150);
        instructionLabel = new Label { Dock = DockStyle.Top, Height = 30, Text = "Choose a folder to scan, or the files to merge (separated by ';')." };
        folderPanel = Row(folderRadioButton = new RadioButton { Text = "Folder", Checked = true }, folderTextBox = new TextBox(), folderBrowseButton = new Button(), out folderInputPanel);
        filePanel = Row(fileRadioButton = new RadioButton { Text = "Files" }, fileTextBox = new TextBox(), fileBrowseButton = new Button(), out fileInputPanel);
        mainPanel = new Panel { Dock = DockStyle.Fill, Padding = new Padding(10) };
        mainPanel.Controls.AddRange(new Control[] { filePanel, folderPanel, instructionLabel });
        okButton = new Button { Text = "OK", Dock = DockStyle.Right };
        var cancelButton = new Button { Text = "Cancel", Dock = DockStyle.Right, DialogResult = DialogResult.Cancel };
        buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 34, Padding = new Padding(10, 4, 10, 4) };
        buttonPanel.Controls.AddRange(new Control[] { okButton, cancelButton });
        Controls.AddRange(new Control[] { mainPanel, buttonPanel });
        AcceptButton = okButton;
        CancelButton = cancelButton;
        folderBrowseButton.Click += (s, e) =>
        {
            using (var dialog = new FolderBrowserDialog { SelectedPath = DefaultPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) folderTextBox.Text = dialog.SelectedPath;
            }
            folderRadioButton.Checked = true;
        };
        fileBrowseButton.Click += (s, e) =>
        {
            using (var dialog = new OpenFileDialog { Multiselect = true, Filter = DefaultFilter, InitialDirectory = DefaultPath })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK) fileTextBox.Text = string.Join(";", dialog.FileNames);
            }
            fileRadioButton.Checked = true;
        };
        okButton.Click += (s, e) => Confirm();
    }

    private static Panel Row(RadioButton radio, TextBox box, Button browse, out Panel inputPanel)
    {
        radio.Dock = DockStyle.Left;
        radio.Width = 80;
        box.Dock = DockStyle.Fill;
        browse.Text = "...";
        browse.Dock = DockStyle.Right;
        browse.Width = 32;
        inputPanel = new Panel { Dock = DockStyle.Fill };
        inputPanel.Controls.AddRange(new Control[] { box, browse });
        var row = new Panel { Dock = DockStyle.Top, Height = 30 };
        row.Controls.AddRange(new Control[] { inputPanel, radio });
        return row;
    }

    private void Confirm()
    {
        bool folder = folderRadioButton.Checked;
        var paths = (folder ? new[] { folderTextBox.Text } : fileTextBox.Text.Split(';')).Select(p => p.Trim()).Where(p => p.Length > 0).ToList();
        if (paths.Count == 0 || !paths.All(p => folder ? Directory.Exists(p) : File.Exists(p)))
        {
            MessageBox.Show(this, folder ? "Choose an existing folder." : "Choose one or more existing files.", Text);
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
