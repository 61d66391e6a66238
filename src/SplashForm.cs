/*
 * Holds a splash window with a logo picture and a close timer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class SplashForm : Form
{
    private IContainer components;
    private Timer closeTimer;
    private PictureBox logoPictureBox;

    public SplashForm()
    {
        components = new Container();
        FormBorderStyle = FormBorderStyle.None;
        StartPosition = FormStartPosition.CenterScreen;
        ClientSize = new Size(320, 200);
        logoPictureBox = new PictureBox { Dock = DockStyle.Fill, Image = AppResources.LogoImage, SizeMode = PictureBoxSizeMode.CenterImage };
        Controls.Add(logoPictureBox);
        closeTimer = new Timer(components) { Interval = 2000, Enabled = true };
        closeTimer.Tick += (s, e) =>
        {
            closeTimer.Stop();
            Close();
        };
    }
}
