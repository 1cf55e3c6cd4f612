namespace Host
{
    public static partial class Levels
    {
        static void BuildSandwichGame() { }
        static void BuildCheckoutGame() { }
        static void BuildPuzzleGame() { }
    }
}
