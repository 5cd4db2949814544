/*
 * Echoes each input line, then runs it, until input ends or quit.
 */
using System;

public static class Program
{
	public static void Main ()
	{
		Player player = new Player ();
		string line;
		while ((line = Console.ReadLine ()) != null) {
			Console.WriteLine ("> " + line);
			if (!player.Do (line)) break;
		}
	}
}
