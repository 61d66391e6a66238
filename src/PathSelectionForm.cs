/*
 * Holds a dialog that offers folder or file selection by radio buttons, each with a text box and a
 * browse button. The chosen paths are exposed through public fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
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
}
