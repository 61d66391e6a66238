/*
 * Holds the controls of a simple dialog that shows text in a text box, with a close button in a
 * footer panel.
 */
using System.ComponentModel;
using System.Windows.Forms;

public class OptionsForm : Form
{
    private IContainer components;
    private Panel headerPanel;
    private Label titleLabel;
    private Panel contentPanel;
    private Panel textPanel;
    private TextBox optionsTextBox;
    private Panel footerPanel;
    private Panel buttonPanel;
    private Button closeButton;
    private Panel spacerPanel;
}
