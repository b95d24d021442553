namespace Puzzle
{
	/* Fichier contenant la boucle Main du framework */
	static class Program
	{
		static void Main(string[] args)
		{
			// style XNA which automatically initialize all classes
			using (GamePuzzle game = new GamePuzzle())
			{
				game.Run();
			}
		}
	}
}
