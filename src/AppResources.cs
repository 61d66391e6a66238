using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

[DebuggerNonUserCode]
[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
internal class AppResources
{
    private static ResourceManager resourceManager;
    private static CultureInfo culture;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
        get
        {
            if (resourceManager == null)
            {
                resourceManager = new ResourceManager("WindowsFormsAppConverter.Properties.Resources", typeof(AppResources).Assembly);
            }
            return resourceManager;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
        get => culture;
        set => culture = value;
    }

    internal static Bitmap LogoImage => (Bitmap)ResourceManager.GetObject("TreksLogo_Small", culture);

    internal static Bitmap IconImage => (Bitmap)ResourceManager.GetObject("TreeksLogo_Small", culture);
}
