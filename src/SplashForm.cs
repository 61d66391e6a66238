/*
 * Holds a splash window with a logo picture and a close timer.
 */
using System.ComponentModel;
using System.Windows.Forms;

public class SplashForm : Form
{
    private IContainer components;
    private Timer closeTimer;
    private PictureBox logoPictureBox;
}
