/*
 * One scanned source file: its path, file name, last write time and the details shown as its
 * tooltip.
 */
using System;

public sealed class SourceFile
{
    public string Path { get; set; }
    public string Name { get; set; }
    public DateTime LastWriteTime { get; set; }
    public string Details { get; set; }
}
