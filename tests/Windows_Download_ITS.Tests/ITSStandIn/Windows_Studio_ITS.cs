// Stands for ITS (Windows_Studio_ITS.exe): notes in started.txt beside itself that it was started.
using System;
using System.IO;

static class Windows_Studio_ITS
{
    static void Main(string[] args)
    {
        File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "started.txt"), "started " + string.Join(" ", args) + "\n");
    }
}
