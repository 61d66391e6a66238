/*
 * One scanned source file.
 */
using System;

/// <summary>
/// Holds a scanned file's path, its grouping name, its write time and details.
/// </summary>
public sealed class SourceFile
{
    public string Path { get; set; }
    public string Name { get; set; }
    public DateTime LastWriteTime { get; set; }
    public string Details { get; set; }
}
