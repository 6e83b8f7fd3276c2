// The example: starts the game in the example host and reads typed commands, one a line, with a
// status line after each. Lines that are blank or start with # are passed over.
using System;
using UnityEngine;

Host.Build();
Console.WriteLine(Host.Status());
string strLine;
while (!Application.quitCalled && (strLine = Console.ReadLine()) != null)
{
    if (strLine.Trim().Length == 0 || strLine.StartsWith("#"))
    {
        continue;
    }
    Console.WriteLine("> " + strLine);
    Host.Execute(strLine);
    Console.WriteLine(Host.Status());
}
