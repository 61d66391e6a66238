/*
 * The merge result of the files of one name.
 */
using System;
using System.Collections.Generic;

public sealed class MergeItem
{
    public string Name { get; set; }
    public List<string> Sources { get; } = new List<string>();
    public int Added { get; set; }
    public int Changed { get; set; }
    public int Removed { get; set; }
    public string Text { get; set; }
    public string Html { get; set; }
    public DateTime LastWriteTime { get; set; }
}
