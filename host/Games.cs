// The game levels that the host can build.
using UnityEngine;
using static Host.Scene;

namespace Host
{
    public static partial class Levels
    {
        static void RegisterGames()
        {
        }
    }
}
