// Plays the example scene: each line of standard input plays some frames, and one line tells what they gave.
using System;

ExampleScene scene = new ExampleScene();
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(scene.Play(line));
}
