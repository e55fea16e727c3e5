// The start: vehicle selection, then one typed player action a line (see Host) until the input ends.
using System;

Host host = new Host();
Console.WriteLine(host.Screen());
string line;
while (!host.ended && (line = Console.ReadLine()) != null)
{
    host.Do(line.Trim());
    Console.WriteLine(host.Screen());
}
